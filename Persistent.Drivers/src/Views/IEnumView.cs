using System;
using System.Collections.Generic;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A view choosing one item among keyed items.
    /// </summary>
    public interface IEnumView : IView
    {
        /// <summary>
        /// The key of the selected item.
        /// </summary>
        int Value { get; set; }

        void SetItems(Dictionary<int, string> items);

        void DisplayError(string text);

        event EventHandler<EnumValueChangedEventArgs> EnumValueChanged;

        event EventHandler Restore;
    }
}
