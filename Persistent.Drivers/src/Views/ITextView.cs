using System;
using System.Drawing;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A view showing a value as text with its unit; the user's entry comes back through
    /// ValueChanged, a request to put back the stored value through Restore.
    /// </summary>
    public interface ITextView : IView
    {
        string Value { get; set; }

        event EventHandler<TextValueChangedEventArgs> ValueChanged;

        event EventHandler Restore;

        void SetUnit(string unit);

        void SetNumericalPadDecimalSeparatorReplacement(bool enabled);

        void DisplayError(string text);

        void ForceValidation();

        void SetTextColor(Color color);
    }
}
