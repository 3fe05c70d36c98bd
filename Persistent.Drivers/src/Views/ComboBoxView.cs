using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    [ToolboxBitmap(typeof(ComboBox))]
    public partial class ComboBoxView : UserControl, IEnumView
    {
        /// <summary>
        /// Position i of the combo box shows the item of key mIndexToKey[i], in the order the items
        /// were given.
        /// </summary>
        private List<int> mIndexToKey = new List<int>();
        /// <summary>
        /// Key last assigned through Value; -1 means no selection.
        /// </summary>
        private int mValue = -1;
        /// <summary>
        /// Non-null means the control is in error; cleared by a selection or a Value assignment.
        /// </summary>
        private string mErrorMessage;
        private string mDescription;
        private bool mReadOnly;

        public ComboBoxView()
        {
            InitializeComponent();
        }

        public int ComboBoxWidth
        {
            get { return mComboBox.Width; }
            set { mComboBox.Width = value; }
        }

        /// <summary>
        /// Replaces the items and selects the current key again, if it is still among them.
        /// </summary>
        public void SetItems(Dictionary<int, string> items)
        {
            mComboBox.SelectedIndexChanged -= mComboBox_SelectedIndexChanged;
            try
            {
                mComboBox.Items.Clear();
                mIndexToKey.Clear();
                foreach (KeyValuePair<int, string> pair in items)
                {
                    mIndexToKey.Add(pair.Key);
                    mComboBox.Items.Add(pair.Value);
                }
            }
            finally
            {
                mComboBox.SelectedIndexChanged += mComboBox_SelectedIndexChanged;
            }
            Value = mValue;
        }

        /// <summary>
        /// Setting the value does not raise EnumValueChanged; only a selection by the user does.
        /// A key that is not among the items clears the selection.
        /// </summary>
        public int Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                mComboBox.SelectedIndexChanged -= mComboBox_SelectedIndexChanged;
                try
                {
                    ResetError();
                    mComboBox.SelectedIndex = mIndexToKey.IndexOf(value);
                }
                finally
                {
                    mComboBox.SelectedIndexChanged += mComboBox_SelectedIndexChanged;
                }
            }
        }

        public event EventHandler<EnumValueChangedEventArgs> EnumValueChanged;
        public event EventHandler Restore;

        public void DisplayError(string text)
        {
            mErrorMessage = text;
            mComboBox.BackColor = Color.Yellow;
            UpdateToolTip();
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

        /// <summary>
        /// A read-only combo box cannot be opened.
        /// </summary>
        public bool ReadOnlyState
        {
            get { return mReadOnly; }
            set
            {
                mReadOnly = value;
                mComboBox.Enabled = !value;
            }
        }

        public bool IsValid(out string message)
        {
            message = mErrorMessage;
            return mErrorMessage == null;
        }

        private void mComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ResetError();
            if (mComboBox.SelectedIndex < 0)
            {
                return;
            }
            mValue = mIndexToKey[mComboBox.SelectedIndex];
            if (EnumValueChanged != null)
            {
                EnumValueChanged(this, new EnumValueChangedEventArgs(mValue));
            }
        }

        private void ResetError()
        {
            mErrorMessage = null;
            mComboBox.BackColor = SystemColors.Window;
            UpdateToolTip();
        }

        private void UpdateToolTip()
        {
            // The error, if any, is the title above the description.
            mToolTip.ToolTipIcon = mErrorMessage == null ? ToolTipIcon.None : ToolTipIcon.Error;
            mToolTip.ToolTipTitle = mErrorMessage ?? string.Empty;
            mToolTip.SetToolTip(mLabel, mDescription ?? string.Empty);
            mToolTip.SetToolTip(mComboBox, mDescription ?? string.Empty);
        }
    }
}
