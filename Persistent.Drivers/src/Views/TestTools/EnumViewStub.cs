using System;
using System.Collections.Generic;

namespace Persistent.Drivers.Views.TestTools
{
    /// <summary>
    /// Minimalist enumeration view IView implementation for testing purpose.
    /// </summary>
    public class EnumViewStub : IEnumView
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public EnumViewStub()
        {
            // Starts enabled and visible, matching the other view stubs.
            Enabled = true;

            Visibility = true;
        }

        #endregion Constructor

        // *********************************************************************

        #region Properties

        /// <summary>
        /// The set of items passed as parameter to the view.
        /// </summary>
        public Dictionary<int, string> Items { get; private set; }

        #endregion Properties

        // *********************************************************************

        #region IView

        /// <summary>
        /// Snapshot of the visibility of the IView.
        /// </summary>
        public bool Visibility { get; private set; }

        /// <summary>
        /// Snapshot of the enabled state of the IView.
        /// </summary>
        public bool Enabled { get; private set; }

        /// <summary>
        /// Snapshot of the description of the IView.
        /// </summary>
        public string Description { get; private set; }

        #endregion IView

        // *********************************************************************

        #region Implementation of IEnumView interface

        /// <summary>
        /// Emit the value changed signal for test purpose.
        /// </summary>
        public void EmitEnumValueChanged(int value)
        {
            if (EnumValueChanged != null)
            {
                // Raised only when a handler is attached, so emitting before a presenter
                // subscribes does nothing.
                EnumValueChanged(this, new EnumValueChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Emit the restore value signal for test purpose.
        /// </summary>
        public void EmitRestore()
        {
            if (Restore != null)
            {
                // Lets a test simulate a restore request on the enumeration view.
                Restore(this, new EventArgs());
            }
        }

        /// <summary>
        /// See <see cref="IEnumView.Value"/>
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// See <see cref="IEnumView.SetItems"/>
        /// </summary>
        /// <param name="items"></param>
        public void SetItems(Dictionary<int, string> items)
        {
            // The dictionary is stored as given, so a test sees exactly what the presenter passed.
            Items = items;
        }

        /// <summary>
        /// See <see cref="IEnumView.DisplayError"/>
        /// </summary>
        public void DisplayError(string text)
        {
            // Keeps only the latest error text; null means no error was ever displayed.
            ErrorDisplayed = text;
        }

        /// <summary>
        /// Text of the Error displayed by the stub.
        /// </summary>
        public string ErrorDisplayed { get; private set; }

        /// <summary>
        /// Event that is triggered when the value changed.
        /// </summary>
        public event EventHandler<EnumValueChangedEventArgs> EnumValueChanged;

        /// <summary>
        /// <see cref="IEnumView.Restore"/>
        /// </summary>
        public event EventHandler Restore;

        #endregion Implementation of IEnumView interface

        // *********************************************************************

        #region IDisplayable

        /// <summary>
        /// <see cref="IDisplayable.DisplayName" />
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Snapshot of the description of the IView.
        /// </summary>
        public void SetDescription(string description)
        {
            // Recorded for the test to inspect.
            Description = description;
        }

        /// <summary>
        /// Snapshot of the enabled state of the IView.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            // Recorded for the test to inspect.
            Enabled = enabled;
        }

        /// <summary>
        /// Snapshot of the visibility of the IView.
        /// </summary>
        public void SetVisibility(bool visibility)
        {
            // Recorded for the test to inspect.
            Visibility = visibility;
        }

        #endregion IDisplayable

        // *********************************************************************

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
