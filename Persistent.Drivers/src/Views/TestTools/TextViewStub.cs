/*
 * Stands in for a single text input. Tests call EmitValueChanged to simulate typing, which stores
 * the value and then notifies subscribers. A presenter that answers with DisplayError sets
 * ErrorDisplayed, and IsValid reports on that error. Assigning Value by any route clears a shown
 * error, so an error applies only to the value it was raised for.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Persistent.Drivers.Presenters;

namespace Persistent.Drivers.Views.TestTools
{
    public class TextViewStub : ITextView
    {
        public event EventHandler<TextValueChangedEventArgs> ValueChanged;
        public event EventHandler Restore;

        private string mValue;

        public bool Visibility
        {
            get;
            private set;
        }

        public string ErrorDisplayed { get; private set; }

        public string DisplayName { get; set; }

        public string Description { get; private set; }

        public bool Enabled { get; private set; }

        public string Unit { get; private set; }

        /// <summary>
        /// The value is stored before the event is raised, which clears the old error first and
        /// lets a handler read the new text. An error the handler displays during the event is
        /// therefore kept afterwards.
        /// </summary>
        public void EmitValueChanged(string value)
        {
            Value = value;
            if (ValueChanged != null)
            {
                ValueChanged(this, new TextValueChangedEventArgs(value));
            }
        }

        public void EmitRestore()
        {
            if (Restore != null)
            {
                Restore(this, new EventArgs());
            }
        }

        /// <summary>
        /// Starts enabled and visible; Value and ErrorDisplayed start null.
        /// </summary>
        public TextViewStub()
        {
            Enabled = true;
            Visibility = true;
        }

        public string Value 
        {
            get
            {
                return mValue;
            }
            // Clearing ErrorDisplayed here means an error shown for an older value does not
            // outlive it.
            set
            {
                ErrorDisplayed = null;
                mValue = value;
            }
        }

        public void SetDescription(string description)
        {
            Description = description;
        }

        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        public void SetUnit(string unit)
        {
            Unit = unit;
        }

        public void SetNumericalPadDecimalSeparatorReplacement(bool enabled)
        {
        }

        public void DisplayError(string text)
        {
            ErrorDisplayed = text;
        }

        /// <summary>
        /// Re-sends the current value through EmitValueChanged, which clears any error and lets
        /// subscribers validate it again.
        /// </summary>
        public void ForceValidation()
        {
            EmitValueChanged(Value);
        }

        public void SetVisibility(bool visibility)
        {
            Visibility = visibility;
        }

        public void SetTextColor(Color color)
        {
        }

        public bool ReadOnlyState { get; set; }

        /// <summary>
        /// Valid when no error text is held (null or empty). The message receives that text, which
        /// is null if no error was displayed since the last value change.
        /// </summary>
        public bool IsValid(out string message)
        {
            message = ErrorDisplayed;
            return string.IsNullOrEmpty(ErrorDisplayed);
        }
    }
}
