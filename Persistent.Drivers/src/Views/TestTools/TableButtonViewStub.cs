/*
 * Test stub for a table button view. It stores whatever the code under test sets (visibility,
 * enabled state, description and each button's enabled flag) in read-only properties that a test
 * can check, and its Emit methods let a test raise the three button-click events by hand. It
 * starts visible and enabled.
 */
using System;

namespace Persistent.Drivers.Views.TestTools
{
    public class TableButtonViewStub : ITableButtonView
    {
        /// <summary>
        /// These change only through SetVisibility, SetEnabled and SetDescription, so a test reads
        /// back the last value passed.
        /// </summary>
        public bool Visible { get; private set; }
        public bool Enabled { get; private set; }
        public string Description { get; private set; }

        /// <summary>
        /// Each flag stays false, the bool default, until its Set...ButtonState method is called.
        /// </summary>
        public bool AddButtonEnabled { get; private set; }
        public bool RemoveButtonEnabled { get; private set; }
        public bool ClearAllButtonEnabled { get; private set; }

        public void EmitAddButtonClicked()
        {
            // The null check skips the raise when no handler is subscribed, so emitting before
            // anything connects does nothing.
            if (AddButtonClicked != null)
            {
                AddButtonClicked(this, new EventArgs());
            }
        }

        public void EmitRemoveButtonClicked()
        {
            if (RemoveButtonClicked != null)
            {
                RemoveButtonClicked(this, new EventArgs());
            }
        }

        public void EmitClearAllButtonClicked()
        {
            if (ClearAllButtonClicked != null)
            {
                ClearAllButtonClicked(this, new EventArgs());
            }
        }

        public TableButtonViewStub()
        {
            Visible = true;
            Enabled = true;
        }

        public void SetAddButtonState(bool enabled)
        {
            AddButtonEnabled = enabled;
        }

        public void SetRemoveButtonState(bool enabled)
        {
            RemoveButtonEnabled = enabled;
        }

        public void SetClearAllButtonState(bool enabled)
        {
            ClearAllButtonEnabled = enabled;
        }

        public event EventHandler AddButtonClicked;
        public event EventHandler RemoveButtonClicked;
        public event EventHandler ClearAllButtonClicked;

        #region IDisplayable

        public string DisplayName { get; set; }

        public void SetDescription(string description)
        {
            Description = description;
        }

        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;

        }

        public void SetVisibility(bool visibility)
        {
            Visible = visibility;
        }

        #endregion IDisplayable

        #region IReadOnly

        /// <summary>
        /// Get or set the read-only state of the view.
        /// </summary>
        public bool ReadOnlyState { get; set; }

        #endregion IReadOnly

        #region IDataChecking

        /// <summary>
        /// Always reports valid with an empty message.
        /// </summary>
        public bool IsValid(out string message)
        {

            message = string.Empty;

            return true;
        }

        #endregion

    }
}
