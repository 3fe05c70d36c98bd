using System;
using System.Drawing;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    [ToolboxBitmap(typeof(CheckBox))]
    public partial class CheckBoxView : UserControl, IBooleanView
    {
        /// <summary>
        /// Non-null means the control is in error; cleared by a click or a Value assignment.
        /// </summary>
        private string mErrorMessage;
        private string mDescription;
        private bool mReadOnly;

        public CheckBoxView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting the value does not raise ValueChanged; only a click by the user does.
        /// </summary>
        public bool Value
        {
            get { return mCheckBox.Checked; }
            set
            {
                mCheckBox.CheckedChanged -= mCheckBox_CheckedChanged;
                try
                {
                    ResetError();
                    mCheckBox.Checked = value;
                }
                finally
                {
                    mCheckBox.CheckedChanged += mCheckBox_CheckedChanged;
                }
            }
        }

        public event EventHandler<BooleanValueChangedEventArgs> ValueChanged;
        public event EventHandler Restore;

        /// <summary>
        /// The check mark shows the state, so the true and false strings are not shown.
        /// </summary>
        public void SetTrueString(string value)
        {
        }

        public void SetFalseString(string value)
        {
        }

        public void DisplayError(string text)
        {
            mErrorMessage = text;
            mCheckBox.BackColor = Color.Yellow;
            UpdateToolTip();
        }

        public string DisplayName
        {
            get { return mCheckBox.Text; }
            set { mCheckBox.Text = value; }
        }

        public void SetDescription(string description)
        {
            mDescription = description;
            UpdateToolTip();
        }

        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        public void SetVisibility(bool visibility)
        {
            Visible = visibility;
        }

        /// <summary>
        /// A read-only check box keeps its mark when clicked.
        /// </summary>
        public bool ReadOnlyState
        {
            get { return mReadOnly; }
            set
            {
                mReadOnly = value;
                mCheckBox.AutoCheck = !value;
            }
        }

        public bool IsValid(out string message)
        {
            message = mErrorMessage;
            return mErrorMessage == null;
        }

        private void mCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ResetError();
            if (ValueChanged != null)
            {
                ValueChanged(this, new BooleanValueChangedEventArgs(mCheckBox.Checked));
            }
        }

        private void ResetError()
        {
            mErrorMessage = null;
            mCheckBox.BackColor = Color.Transparent;
            UpdateToolTip();
        }

        private void UpdateToolTip()
        {
            // The error, if any, is the title above the description.
            mToolTip.ToolTipIcon = mErrorMessage == null ? ToolTipIcon.None : ToolTipIcon.Error;
            mToolTip.ToolTipTitle = mErrorMessage ?? string.Empty;
            mToolTip.SetToolTip(mCheckBox, mDescription ?? string.Empty);
        }
    }
}
