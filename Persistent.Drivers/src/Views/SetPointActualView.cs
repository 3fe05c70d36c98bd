using System;
using System.Drawing;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A read-only row: name, set point value, actual value and the unit of both.
    /// </summary>
    public partial class SetPointActualView : UserControl, ISetPointActualView
    {
        /// <summary>
        /// Kept apart from the label's Visible, which reads false while the form is not shown.
        /// </summary>
        private bool mSetPointLabelVisible = true;

        public SetPointActualView()
        {
            InitializeComponent();
        }

        public bool SetPointLabelVisible
        {
            get { return mSetPointLabelVisible; }
            set
            {
                mSetPointLabelVisible = value;
                mSetPointLabel.Visible = value;
            }
        }

        public int SetPointWidth
        {
            get { return mSetPointLabel.Width; }
            set { mSetPointLabel.Width = value; }
        }

        public string SetPointValue
        {
            get { return mSetPointLabel.Text; }
            set { mSetPointLabel.Text = value; }
        }

        public string ActualValue
        {
            get { return mActualLabel.Text; }
            set { mActualLabel.Text = value; }
        }

        public string Unit
        {
            get { return mUnitLabel.Text; }
            set { mUnitLabel.Text = value; }
        }

        public void HighlightActualValue(Color color)
        {
            mActualLabel.BackColor = color;
        }

        public string DisplayName
        {
            get { return mNameLabel.Text; }
            set { mNameLabel.Text = value; }
        }

        public void SetDescription(string description)
        {
            mToolTip.SetToolTip(mNameLabel, description);
            mToolTip.SetToolTip(mSetPointLabel, description);
            mToolTip.SetToolTip(mActualLabel, description);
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

        /// <summary>
        /// Nothing is entered here, so the view is always valid.
        /// </summary>
        public bool IsValid(out string message)
        {
            message = string.Empty;
            return true;
        }
    }
}
