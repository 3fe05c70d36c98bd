using System;

namespace Persistent.Drivers.Views.TestTools
{
    /// <summary>
    /// Minimalist boolean view IView implementation for testing purpose.
    /// </summary>
    public class BooleanViewStub: IBooleanView
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public BooleanViewStub()
        {
            // A stub starts visible and enabled, so tests can detect a presenter hiding or
            // disabling it.
            Visible = true;

            Enabled = true;
        }

        #endregion Constructor

        // *********************************************************************

        #region Event Emitters

        /// <summary>
        /// Emit the value changed signal for test purpose.
        /// </summary>
        public void EmitValueChanged(bool value)
        {
            if (ValueChanged != null)
            {
                // Raises the event only when a handler is attached, so tests can emit before any
                // presenter connects without an exception.
                ValueChanged(this, new BooleanValueChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Emit the restore value signal for test purpose.
        /// </summary>
        public void EmitRestore()
        {
            if (Restore != null)
            {
                // Lets a test simulate the user asking to restore the value.
                Restore(this, new EventArgs());
            }
        }

        #endregion Event Emitters

        // *********************************************************************

        #region IView

        /// <summary>
        /// Snapshop of the visibility of the IView.
        /// </summary>
        public bool Visible { get; private set; }

        /// <summary>
        /// Snapshop of the enabled state of the IView.
        /// </summary>
        public bool Enabled { get; private set; }

        /// <summary>
        /// Snapshot of the description of the IView.
        /// </summary>
        public string Description { get; private set; }

        #endregion IView

        // *********************************************************************

        #region IBooleanView

        /// <summary>
        /// <see cref="IBooleanView.Value" />
        /// </summary>
        public bool Value { get; set; }

        /// <summary>
        /// <see cref="IBooleanView.SetTrueString"/>
        /// </summary>
        public void SetTrueString(string value)
        {
            // At  the moment, nothing to store that ain't already there.
        }

        /// <summary>
        /// <see cref="IBooleanView.SetFalseString" />
        /// </summary>
        public void SetFalseString(string value)
        {
            // At the moment, nothing to store that ain't already there.
        }

        /// <summary>
        /// <see cref="IBooleanView.DisplayError" />
        /// </summary>
        public void DisplayError(string text)
        {
            // At  the moment, nothing to store that ain't already there.
        }

        /// <summary>
        /// <see cref="IBooleanView.ValueChanged" />
        /// </summary>
        public event EventHandler<BooleanValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// <see cref="IBooleanView.Restore"/>
        /// </summary>
        public event EventHandler Restore;

        #endregion IBooleanView

        // *********************************************************************

        #region IDisplayable

        /// <summary>
        /// <see cref="IDisplayable.DisplayName" />
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Overrides this function to record the change in state so that the test
        /// can verify this function were called and with proper values.
        /// </summary>
        /// <param name="description">The description to be set.</param>
        public void SetDescription(string description)
        {
            // Recorded so a test can check which description the presenter set.
            Description = description;
        }

        /// <summary>
        /// Overrides this function to record the change in state so that the test
        /// can verify this function were called and with proper values.
        /// </summary>
        /// <param name="enabled">The enable state to be set.</param>
        public void SetEnabled(bool enabled)
        {
            // Recorded so a test can check the enabled state pushed by the presenter.
            Enabled = enabled;
        }

        /// <summary>
        /// Overrides this function to record the change in state so that the test
        /// can verify this function were called and with proper values.
        /// </summary>
        /// <param name="visibility">The visibility to be set.</param>
        public void SetVisibility(bool visibility)
        {
            // Recorded so a test can check the visibility pushed by the presenter.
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
        /// Always valid with an empty message, so validation never blocks a test.
        /// </summary>
        public bool IsValid(out string message)
        {
            // At the moment, nothing to check
            message = string.Empty;

            return true;
        }
        #endregion
    }
}
