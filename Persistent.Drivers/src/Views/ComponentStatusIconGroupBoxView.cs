using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A group box whose caption is a ComponentStatusIconView drawn over the top edge of the
    /// WorkingArea, as the check box of EnableGroupBox is.
    /// </summary>
    [ToolboxBitmapAttribute(typeof(GroupBox))]
    public partial class ComponentStatusIconGroupBoxView : UserControl, IEnumView
    {
        public ComponentStatusIconGroupBoxView()
        {
            InitializeComponent();
            // The caption is cleared because the status icon drawn over its top edge serves as
            // the title.
            mGroupBoxView.Text = string.Empty;
        }

        /// <summary>
        /// The images of the caption icon, picked by the position of the current key.
        /// </summary>
        public ImageList ImageList
        {
            get { return mStatusIconView.ImageList; }
        }

        [System.ComponentModel.Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GroupBox WorkingArea
        {
            get
            {
                return mGroupBoxView;
            }
        }

        public void DisplayError(string text)
        {
            mStatusIconView.DisplayError(text);
        }

        /// <summary>
        /// EnumValueChanged and Restore are passed through to the status icon, so handlers are
        /// attached to it directly.
        /// </summary>
        public event EventHandler<EnumValueChangedEventArgs> EnumValueChanged
        {
            add { mStatusIconView.EnumValueChanged += value; }
            remove { mStatusIconView.EnumValueChanged -= value; }
        }

        public event EventHandler Restore
        {
            add { mStatusIconView.Restore += value; }
            remove { mStatusIconView.Restore -= value; }
        }

        public void SetItems(Dictionary<int, string> items)
        {
            mStatusIconView.SetItems(items);
        }

        public int Value
        {
            get { return mStatusIconView.Value; }
            set { mStatusIconView.Value = value; }
        }

        public string DisplayName
        {
            get { return mStatusIconView.DisplayName; }
            set { mStatusIconView.DisplayName = value; }
        }

        /// <summary>
        /// Collects the names of invalid child views; the result is valid only when none are
        /// found, and the message lists them.
        /// </summary>
        public bool IsValid(out string message)
        {
            List<string> invalidView = new List<string>();
            Helpers.FindInvalidParameters(invalidView, this, false);

            message = Helpers.FormatInvalidParametersToText(invalidView);

            return (invalidView.Count == 0);
        }

        public bool ReadOnlyState { get; set; }

        public void SetDescription(string description)
        {
            mStatusIconView.SetDescription(description);
        }

        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        public void SetVisibility(bool visibility)
        {
            Visible = visibility;
        }
    }
}
