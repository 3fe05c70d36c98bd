using System;
using System.Drawing;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A read-only text view: a name label and a value label. The user cannot edit it, so
    /// ValueChanged and Restore are never raised.
    /// </summary>
    [ToolboxBitmap(typeof(Label))]
    public partial class LabelView : UserControl, ITextView
    {
        /// <summary>
        /// Raw value without unit; the unit is only appended to the displayed text.
        /// </summary>
        private string mValue;
        private string mUnit;
        /// <summary>
        /// Non-null means the control is in error; cleared by a Value assignment.
        /// </summary>
        private string mErrorMessage;
        private string mDescription;

        public LabelView()
        {
            InitializeComponent();
        }

        public ContentAlignment ValueAlignment
        {
            get { return mValueLabel.TextAlign; }
            set { mValueLabel.TextAlign = value; }
        }

        public int ValueLabelWidth
        {
            get { return mValueLabel.Width; }
            set { mValueLabel.Width = value; }
        }

        public string Value
        {
            get { return mValue; }
            set
            {
                mErrorMessage = null;
                mValueLabel.BackColor = Color.Transparent;
                mValue = value;
                UpdateText();
                UpdateToolTip();
            }
        }

        public event EventHandler<TextValueChangedEventArgs> ValueChanged;
        public event EventHandler Restore;

        public void SetUnit(string unit)
        {
            mUnit = unit;
            UpdateText();
        }

        /// <summary>
        /// Nothing is typed into a label.
        /// </summary>
        public void SetNumericalPadDecimalSeparatorReplacement(bool enabled)
        {
        }

        public void DisplayError(string text)
        {
            mErrorMessage = text;
            mValueLabel.BackColor = Color.Yellow;
            UpdateToolTip();
        }

        /// <summary>
        /// Nothing is entered in a label, so there is nothing to validate.
        /// </summary>
        public void ForceValidation()
        {
        }

        public void SetTextColor(Color color)
        {
            mValueLabel.ForeColor = color;
        }

        public string DisplayName
        {
            get { return mLabel.Text; }
            set { mLabel.Text = value; }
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

        public bool ReadOnlyState { get; set; }

        public bool IsValid(out string message)
        {
            message = mErrorMessage;
            return mErrorMessage == null;
        }

        private void UpdateText()
        {
            // For example, value "12.5" with unit "mm" shows "12.5 mm".
            mValueLabel.Text = string.IsNullOrEmpty(mUnit) ? mValue : mValue + " " + mUnit;
        }

        private void UpdateToolTip()
        {
            // The error, if any, is the title above the description.
            mToolTip.ToolTipIcon = mErrorMessage == null ? ToolTipIcon.None : ToolTipIcon.Error;
            mToolTip.ToolTipTitle = mErrorMessage ?? string.Empty;
            mToolTip.SetToolTip(mLabel, mDescription ?? string.Empty);
            mToolTip.SetToolTip(mValueLabel, mDescription ?? string.Empty);
        }
    }
}
