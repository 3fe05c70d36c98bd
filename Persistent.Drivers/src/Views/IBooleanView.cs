/*
 * Declares what a presenter needs from a view of a true/false value: the value itself, its
 * captions, error display and change events.
 */
using System;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A view showing a true/false value.
    /// </summary>
    public interface IBooleanView : IView
    {
        bool Value { get; set; }

        void SetTrueString(string value);

        void SetFalseString(string value);

        void DisplayError(string text);

        event EventHandler<BooleanValueChangedEventArgs> ValueChanged;

        event EventHandler Restore;
    }
}
