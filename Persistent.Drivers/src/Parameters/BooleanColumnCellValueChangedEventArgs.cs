using Persistent.Drivers.Utilities;


namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Event arguments for value changed of a boolean cell in a column.
    /// </summary>
    public class BooleanColumnCellValueChangedEventArgs : TypedEventArgs<bool>
    {
        /// <summary>
        /// Gets the index of the column of the cell where value has changed.
        /// </summary>
        /// <value>The index of the column.</value>
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// Gets the index of the row of the cell where value has changed.
        /// </summary>
        /// <value>The index of the row.</value>
        public int RowIndex { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BooleanColumnCellValueChangedEventArgs"/> class.
        /// </summary>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="value">The value.</param>
        public BooleanColumnCellValueChangedEventArgs(int columnIndex, int rowIndex, bool value) : base(value)
        {
            // The indexes are stored as given, without a range check; the new value comes from the
            // base class.
            ColumnIndex = columnIndex;
            RowIndex = rowIndex;
        }
    }
}
