using System;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// The add, remove and clear-all buttons of a table.
    /// </summary>
    public interface ITableButtonView : IView
    {
        void SetAddButtonState(bool enabled);

        void SetRemoveButtonState(bool enabled);

        void SetClearAllButtonState(bool enabled);

        event EventHandler AddButtonClicked;

        event EventHandler RemoveButtonClicked;

        event EventHandler ClearAllButtonClicked;
    }
}
