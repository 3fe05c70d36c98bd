namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// A cell of a table column.
    /// </summary>
    public interface ICell
    {
        /// <summary>
        /// True while no value has been assigned to the cell.
        /// </summary>
        bool IsEmpty { get; }
    }
}
