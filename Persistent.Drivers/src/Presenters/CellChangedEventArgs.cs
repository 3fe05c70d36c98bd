using System;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Event arguments for a change in table widget's cell.
    /// </summary>
    public class CellChangedEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="rowIndex">The row index.</param>
        public CellChangedEventArgs(int columnIndex, int rowIndex)
        {
            // The parameters come column first, then row. Both are stored as given, with no range
            // check.
            this.RowIndex = rowIndex;
            this.ColumnIndex = columnIndex;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the row index of the cell that has been changed.
        /// </summary>
        public int RowIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the column index of the cell that has been changed.
        /// </summary>
        public int ColumnIndex
        {
            get;
            private set;
        }
        #endregion
    }
}
