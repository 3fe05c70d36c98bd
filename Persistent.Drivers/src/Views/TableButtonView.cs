/*
 * Puts the add, remove and clear-all buttons of a table behind ITableButtonView. The designer
 * starts all three disabled, so a caller must turn each one on through its Set...State method
 * before it can be clicked. Each button's Click handler raises the matching event with this view
 * as sender, not the inner button. The view keeps no entries of its own, so IsValid always reports
 * valid with an empty message.
 */
using System;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// The add, remove and clear-all buttons of a table. The buttons run along the bar: in a row
    /// when docked top or bottom, in a column when docked left or right.
    /// </summary>
    public partial class TableButtonView : UserControl, ITableButtonView
    {
        public TableButtonView()
        {
            InitializeComponent();
        }

        public void SetAddButtonState(bool enabled)
        {
            mAddButton.Enabled = enabled;
        }

        public void SetRemoveButtonState(bool enabled)
        {
            mRemoveButton.Enabled = enabled;
        }

        public void SetClearAllButtonState(bool enabled)
        {
            mClearAllButton.Enabled = enabled;
        }

        public event EventHandler AddButtonClicked;
        public event EventHandler RemoveButtonClicked;
        public event EventHandler ClearAllButtonClicked;

        /// <summary>
        /// Only stored; no control on this view shows it.
        /// </summary>
        public string DisplayName { get; set; }

        public void SetDescription(string description)
        {
            mToolTip.SetToolTip(mAddButton, description);
            mToolTip.SetToolTip(mRemoveButton, description);
            mToolTip.SetToolTip(mClearAllButton, description);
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
        /// Only stored; it does not disable the buttons, which SetEnabled does.
        /// </summary>
        public bool ReadOnlyState { get; set; }

        public bool IsValid(out string message)
        {
            message = string.Empty;
            return true;
        }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            // Fill and None also give a row, since only Left and Right switch to TopDown.
            mButtonsPanel.FlowDirection = (Dock == DockStyle.Left || Dock == DockStyle.Right) ? FlowDirection.TopDown : FlowDirection.LeftToRight;
        }

        private void mAddButton_Click(object sender, EventArgs e)
        {
            // Skips raising when nobody has subscribed; invoking a null delegate would throw.
            if (AddButtonClicked != null)
            {
                AddButtonClicked(this, new EventArgs());
            }
        }

        private void mRemoveButton_Click(object sender, EventArgs e)
        {
            if (RemoveButtonClicked != null)
            {
                RemoveButtonClicked(this, new EventArgs());
            }
        }

        private void mClearAllButton_Click(object sender, EventArgs e)
        {
            if (ClearAllButtonClicked != null)
            {
                ClearAllButtonClicked(this, new EventArgs());
            }
        }
    }
}
