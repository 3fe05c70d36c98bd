/*
 * A group box whose caption is a check box that switches the whole contents of the box on or off.
 * The value, display name, description, error display, true/false strings and the Restore and
 * ValueChanged events are all passed on to the embedded CheckBoxView. The WorkingArea group box is
 * exposed so the forms designer can place child controls inside it.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System;

namespace Persistent.Drivers.Views
{
    [ToolboxBitmapAttribute(typeof(GroupBox))]
    [Designer(typeof(ComponentEnableGroupBoxDesigner))] 
    public partial class EnableGroupBox : UserControl, IBooleanView
    {
        public EnableGroupBox()
        {
            InitializeComponent();
            // The check box, drawn over the top border, serves as the caption, so the group box's
            // own text is cleared.
            mGroupBoxView.Text = string.Empty;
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
            this.mEnableCheckBoxView.DisplayError(text);
        }

        public event EventHandler Restore
        {
            add { this.mEnableCheckBoxView.Restore += value; }
            remove { this.mEnableCheckBoxView.Restore -= value; }
        }

        public void SetFalseString(string value)
        {
            this.mEnableCheckBoxView.SetFalseString(value);
        }

        public void SetTrueString(string value)
        {
            this.mEnableCheckBoxView.SetTrueString(value);
        }

        public bool Value
        {
            get
            {
                return this.mEnableCheckBoxView.Value;
            }
            set
            {
                this.mEnableCheckBoxView.Value = value;
                // Setting Value also enables or disables every control inside the working area, so
                // false greys out the whole contents.
                mGroupBoxView.Enabled = value;
            }
        }

        public event EventHandler<BooleanValueChangedEventArgs> ValueChanged
        {
            add { this.mEnableCheckBoxView.ValueChanged += value; }
            remove { this.mEnableCheckBoxView.ValueChanged -= value; }
        }

        public string DisplayName
        {
            get
            {
                return mEnableCheckBoxView.DisplayName;
            }
            set
            {
                mEnableCheckBoxView.DisplayName = value;
            }
        }

        public bool IsValid(out string message)
        {
            List<string> invalidView = new List<string>();
            // Collects the invalid views found under this control into the list, which is also
            // formatted into the message; the box is valid only when the list stays empty.
            Helpers.FindInvalidParameters(invalidView, this, false);

            message = Helpers.FormatInvalidParametersToText(invalidView);

            return (invalidView.Count == 0);
        }

        public bool ReadOnlyState { get; set; }

        public void SetDescription(string description)
        {
            mEnableCheckBoxView.SetDescription(description);
        }

        public void SetEnabled(bool enabled)
        {
            this.Enabled = enabled;
        }

        public void SetVisibility(bool visibility)
        {
            this.Visible = visibility;
        }
    }
}
