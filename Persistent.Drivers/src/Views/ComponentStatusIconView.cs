using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    public partial class ComponentStatusIconView : UserControl, IEnumView
    {
        /// <summary>
        /// Holds the key last assigned through Value, and is also used as the dictionary key when
        /// the tooltip text is looked up.
        /// </summary>
        private int mCurrentItemIndex;
        private Dictionary<int, string> mItems;
        /// <summary>
        /// Position i holds the item key shown by image i, so keys map to images by enumeration
        /// order, not by their own value.
        /// </summary>
        private List<int> mIconIndexToItemIndex;
        private string mDescription;

        public ComponentStatusIconView()
        {
            InitializeComponent();

            if (this.components == null)
            {
                this.components = new System.ComponentModel.Container();
            }
            // The ToolTip is added to components so that it is disposed with the control.
            mToolTip = new ToolTip(this.components);
            mToolTip.InitialDelay = 2000;

            ImageList = new ImageList();
            ImageList.ColorDepth = ColorDepth.Depth32Bit;                       // set ImageList content quality
            ImageList.ImageSize = new Size(24, 24);                     // set default Image size for all within this ImageList

            // The image order must match the order of keys passed to SetItems, because Value picks
            // an image by position in that order.
            ImageList.Images.Add(IconsResources.offline_24);                         // first image with index 0
            ImageList.Images.Add(IconsResources.ready_24);                           // second image with index 1
            ImageList.Images.Add(IconsResources.notready_24);                        // third image with index 2
            ImageList.Images.Add(IconsResources.error_24);                           // fourth image with index 3

            mIcon.Image = ImageList.Images[0];
        }

        public ImageList ImageList { get; set; }

        public override bool AutoSize
        {
            get { return mLabel.AutoSize; }
            set { mLabel.AutoSize = value; }
        }

        public void DisplayError(string text)
        {
            // has no sense for this type of component
        }

        public event EventHandler<EnumValueChangedEventArgs> EnumValueChanged;
        public event EventHandler Restore;

        /// <summary>
        /// dictionary of items, where key=icon index and value=tooltip text of icon
        /// </summary>
        /// <param name="items"></param>
        public void SetItems(Dictionary<int, string> items)      // { 0,"Offline" }, { 1,"Ready" }, { 2,"Not Ready" }, { 3,"Error" }
        {
            this.mItems = items;
            this.mIconIndexToItemIndex = new List<int>(this.mItems.Count);
            foreach (KeyValuePair<int, string> pair in this.mItems)
            {
                this.mIconIndexToItemIndex.Add(pair.Key);
            }

            UpdateToolTip();
        }

        public int Value
        {
            get
            {
                return mCurrentItemIndex;
            }
            set
            {
                // The key is stored even when no entry matches it, in which case the icon keeps
                // its previous image.
                mCurrentItemIndex = value;
                if (mIconIndexToItemIndex != null)
                {
                    for (int i = 0; i < this.mIconIndexToItemIndex.Count; i++)
                    {
                        if (mCurrentItemIndex == mIconIndexToItemIndex[i])
                        {
                            mIcon.Image = ImageList.Images[i];
                            break;
                        }
                    }
                }

                // If the key is missing from the items, UpdateToolTip keeps the previous tooltip
                // text.
                UpdateToolTip();
            }
        }

        public string DisplayName
        {
            get
            {
                return mLabel.Text;
            }
            set
            {
                mLabel.Text = value;
            }
        }

        public bool IsValid(out string message)
        {
            message = string.Empty;
            return true;
        }

        public bool ReadOnlyState
        {
            get { return true; }
            set { /* no need for setting any read-only state for this view */ }
        }

        public void SetDescription(string description)
        {
            mDescription = description;
            UpdateToolTip();
        }

        public void SetEnabled(bool enabled)
        {
            this.Enabled = enabled;
        }

        public void SetVisibility(bool visibility)
        {
            this.Visible = visibility;
        }

        /// <summary>
        /// ONLY for tests
        /// </summary>
        /// <returns></returns>
        internal PictureBox ForTestGetIcon()
        {
            return this.mIcon;
        }

        /// <summary>
        /// ONLY for tests
        /// </summary>
        /// <returns></returns>
        internal Label ForTestGetLabel()
        {
            return this.mLabel;
        }

        /// <summary>
        /// ONLY for tests
        /// </summary>
        /// <returns></returns>
        internal ToolTip ForTestGetToolTip()
        {
            return this.mToolTip;
        }

        protected void EmitRestore()
        {
            if (Restore!=null)
            {
                Restore(this, new EventArgs());
            }
        }

        protected void EmitEnumValueChanged()
        {
            if (EnumValueChanged != null)
            {
                EnumValueChanged(this, null);
            }
        }

        private void mLabel_Resize(object sender, EventArgs e)
        {
            if (AutoSize)
            {
                // The 2 pixels leave a gap between icon and label; the width is only resized while
                // AutoSize is on.
                this.Width = mIcon.Width + mLabel.Width + 2;
            }
        }

        private void UpdateToolTip()
        {
            // Until both a description and at least one item exist, no tooltip text can be built
            // and the old one is kept.
            if (mDescription == null || mItems == null || mItems.Count == 0 || !mItems.ContainsKey(mCurrentItemIndex))
            {
                return; // nothing to do at this point
            }

            // The ToolTip is rebuilt instead of just reassigned; the new one joins components so
            // it is still disposed with the control.
            mToolTip.Dispose();
            mToolTip = new ToolTip(this.components);
            mToolTip.InitialDelay = 2000; // needs to be set after recreating mToolTip

            // With description "State" and the item "Ready" selected, the text reads "State:
            // Ready".
            string tipText = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", mDescription, mItems[mCurrentItemIndex]);
            mToolTip.SetToolTip(this.mLabel, tipText);
            mToolTip.SetToolTip(this.mIcon, tipText);
        }
    } // class   
} // name space
