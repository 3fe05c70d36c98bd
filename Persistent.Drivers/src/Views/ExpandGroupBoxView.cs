/*
 * A group box that collapses to its caption strip and expands again. The state toggles on a click
 * or double-click of the plus/minus icon, or on a click or double-click in the top 10 pixels of
 * the group. Each toggle hides or shows the working-area panel, swaps the icon, shrinks the
 * control to 28 pixels high while remembering its size, and raises ExpandChanged. The Expand
 * property runs the same toggle from code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Persistent.Drivers.Views
{
    [ToolboxBitmapAttribute(typeof(GroupBox))]
    [Designer(typeof(ExpandGroupBoxDesigner))]
    public partial class ExpandGroupBoxView : UserControl
    {
        /// <summary>
        /// Scaled once to 11x11 and shared by every instance.
        /// </summary>
        private static Bitmap PlusImage = new Bitmap(new Bitmap(IconsResources.Plus), 11, 11);
        private static Bitmap MinusImage = new Bitmap(new Bitmap(IconsResources.Minus), 11, 11);

        private bool mExpanded;
        private Size mPreviousSize;

        public ExpandGroupBoxView()
        {
            InitializeComponent();
            mToolTip.SetToolTip(mExpandIcon, TranslatableStringsResources.Expand + " / "+TranslatableStringsResources.Collapse);
            // Starts expanded, matching the minus icon set up by the designer.
            mExpanded = true;
            mExpandGroup.MouseClick += new MouseEventHandler(mExpandGroup_MouseClick);
            mExpandGroup.MouseDoubleClick += new MouseEventHandler(mExpandGroup_MouseDoubleClick);
        }

        [System.ComponentModel.Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel WorkingArea
        {
            get
            {
                return mExpandArea;
            }
        }

        [Localizable(true)]
        public string Title
        {
            get
            {
                return mExpandGroup.Text;
            }
            set
            {
                // Spaces are put in front of the trimmed value, and the getter returns the padded
                // text; for example, " Motor " is stored and read back as "    Motor".
                mExpandGroup.Text = string.Format(CultureInfo.CurrentCulture, "    {0}", value.Trim());
            }
        }

        [Browsable(false)]
        public bool Expand
        {
            get { return mExpanded; }
            set
            {
                if (mExpanded != value)
                {
                    // Reuses the click handler to toggle the state; the handler reads neither of
                    // its arguments.
                    mExpandIcon_MouseClick(value, null);
                }
            }
        }

        public event EventHandler<ExpandChangedEventArgs> ExpandChanged;

        private void EmitExpandChanged()
        {
            if (this.ExpandChanged != null)
            {
                this.ExpandChanged(this, new ExpandChangedEventArgs(mExpanded));
            }
        }

        private void mExpandIcon_MouseClick(object sender, MouseEventArgs e)
        {
            mExpanded = !mExpanded;
            mExpandArea.Visible = mExpanded;
            mExpandIcon.Image = mExpanded ? MinusImage : PlusImage;
            if (!mExpanded)
            {
                // The full size is saved before collapsing and restored when expanding; because
                // the control starts expanded, the first toggle is always a collapse, so the saved
                // size is set before it is used.
                mPreviousSize = Size;
                Size = new Size(mPreviousSize.Width, 28);
            }
            else
            {
                Size = new Size(mPreviousSize.Width, mPreviousSize.Height);
            }
            EmitExpandChanged();
        }

        private void mExpandIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            mExpandIcon_MouseClick(sender, e);
        }

        private void mExpandGroup_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only clicks in the top 10 pixels, the caption strip, toggle the state; clicks lower
            // in the group do nothing.
            if (e.Y < 10)
            {
                mExpandIcon_MouseClick(sender, e);
            }
        }

        private void mExpandGroup_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Y < 10)
            {
                mExpandIcon_MouseClick(sender, e);
            }
        }
    }
}
