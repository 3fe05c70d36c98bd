namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A table view together with its buttons.
    /// </summary>
    public interface ITableWithButtonView : IView
    {
        ITableView TableView { get; }

        ITableButtonView TableButtonView { get; }
    }
}
