using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Class that represents an error on a Cell.
    /// </summary>
    class CellErrorInfo
    {
        #region Constructors
        /// <summary>
        /// Keeps the rejected text next to the message, so the cell can still show what was typed.
        /// </summary>
        public CellErrorInfo(String message, String cellValue) : base()
        {
            Message = message;
            CellValue = cellValue;
        }
        #endregion

        #region Properties

        public String Message
        {
            get;
            private set;
        }

        public String CellValue
        {
            get;
            private set;
        }
        #endregion
    }
    /// <summary>
    /// Stores the errors in the table cells.
    /// </summary>
    class TablePresenterCellsErrors : ITablePresenterCellsErrors
    {
        #region Constructors
        public TablePresenterCellsErrors() : base()
        {
            mErrors = new Dictionary<Int64, CellErrorInfo>();
        }
        #endregion
        #region Setters and getters Interface methods
        /// <summary>
        /// Set an error message in the cell with the specified coordinates.
        /// </summary>
        public void SetError(int columnIndex, int rowIndex, String message, String value)
        {
            // Setting an error on a cell that already has one replaces both its message and its
            // value.
            if (mErrors.ContainsKey(getKey(columnIndex, rowIndex)))
            {
                mErrors[getKey(columnIndex, rowIndex)] = new CellErrorInfo(message, value);
            }
            else
            {
                mErrors.Add(getKey(columnIndex, rowIndex), new CellErrorInfo(message, value));
            }
        }

        /// <summary>
        /// Clears the error message of the cell with the specified coordinates.
        /// </summary>
        /// <param name="columnIndex">The column index of the cell (0-based).</param>
        /// <param name="rowIndex">The row index of the cell (0-based).</param>
        public void Clear(int columnIndex, int rowIndex)
        {
            // Clearing a cell without an error does nothing.
            mErrors.Remove(getKey(columnIndex, rowIndex));
        }

        /// <summary>
        /// Updates the underlying collection when rows are removed and
        /// allow them to be linked to cells (for example the cells statuses)
        /// </summary>
        /// <param name="rowStartIndex">The first row that has been removed.</param>
        /// <param name="count">The amount of rows that have been removed from the collection.</param>
        public void RowsRemoved(int rowStartIndex, int count)
        {
            // Temporarily store the old collection of errors.
            Dictionary<Int64, CellErrorInfo> oldErrors = mErrors;
            // Create a new errors collection to refill it.
            mErrors = new Dictionary<Int64, CellErrorInfo>();

            // Add the non-deleted rows to the errors
            // collection.
            foreach(KeyValuePair<Int64, CellErrorInfo> kvp in oldErrors)
            {
                // Best approach: Go over the cells only once, and don't
                // try to scan the areas where the rows are deleted.

                // Get the row of the error cell.
                int rowIndex = extractRowFromKey(kvp.Key);
                
                // With rowStartIndex 3 and count 2, errors on rows 3 and 4 are dropped and an
                // error on row 6 moves to row 4. A count of 0 keeps every entry in place.
                if(rowIndex < rowStartIndex)
                {
                    // Keep it, because it's above the deleted rows.
                    mErrors.Add(kvp.Key, kvp.Value);
                }
                else if(rowIndex > rowStartIndex + count - 1)
                {
                    // This row is below the deleted rows (and isn't itself a deleted one).
                    // We have to shift this cell up by the number of deleted rows.
                    mErrors.Add(getKey(extractColumnFromKey(kvp.Key), rowIndex - count), kvp.Value);
                }
            }
        }
        

        /// <summary>
        /// Indicates if the cell with the specified coordinates is set or not.
        /// </summary>
        /// <param name="columnIndex">The column index of the cell (0-based).</param>
        /// <param name="rowIndex">The row index of the cell (0-based).</param>
        /// <param name="message">The error message in the specified cell. Null if is unset.</param>
        /// <param name="value">The string value in the cell.</param>
        /// <returns>True if the cell has an error, false otherwise.</returns>
        public Boolean IsSet(int columnIndex, int rowIndex, out String message, out String value)
        {
            Int64 key = getKey(columnIndex, rowIndex);
            // When no error is set, both out values are null.
            if(mErrors.ContainsKey(key))
            {
                message = mErrors[key].Message;
                value = mErrors[key].CellValue;
                return true;
            }
            else
            {
                message = null;
                value = null;
                return false;
            }           
        }

        /// <summary>
        /// Clears the error status of all the cells in the collection.
        /// </summary>
        public void ClearAll()
        {
            mErrors.Clear();
        }

        /// <summary>
        /// Gets the amount of cells that have an error.
        /// </summary>
        public int ErrorCount
        {
            get
            {
                return mErrors.Count;
            }
        }
        #endregion

        #region Internal methods

        public void GetCellsInErrorOrEmpty(ref Collection<CellLocation> collection)
        {
            // Appends to the caller's collection without clearing it. The collection must not be
            // null, and the order of the added cells is not defined.
            Dictionary<Int64, CellErrorInfo>.KeyCollection keyColl = mErrors.Keys;

            // Iterate through the keys collection and find the position of the cells in error.
            foreach (Int64 key in keyColl)
            {
                collection.Add(new CellLocation(extractColumnFromKey(key), extractRowFromKey(key)));
            }
        }

        /// <summary>
        /// Gets the row number contained in an Int64.
        /// </summary>
        /// <param name="key">The Int64 that contains the column and row index encoded.</param>
        /// <returns>The row index contained in an Int64.</returns>
        static int extractRowFromKey(Int64 key)
        {
            // The row is the low 32 bits of the key.
            return (int)(key & 0xFFFFFFFF);
        }

        /// <summary>
        /// Gets the column number contained in an Int64.
        /// </summary>
        /// <param name="key">The Int64 that contains the column and row index encoded.</param>
        /// <returns>The column index contained in an Int64.</returns>
        static int extractColumnFromKey(Int64 key)
        {
            // The column is the high 32 bits of the key.
            return (int)((key >> 32) & 0xFFFFFFFF);
        }

        /// <summary>
        /// Gets the Int64 that contains the column and row indexes encoded.
        /// </summary>
        /// <param name="columnIndex">The 0-based column index.</param>
        /// <param name="rowIndex">The 0-based row index.</param>
        /// <returns>The Int64 that contains the column and row index encoded.</returns>
        static Int64 getKey(int columnIndex, int rowIndex)
        {
            // Indexes are 0-based and non-negative. Column 2, row 5 gives (2 << 32) + 5 =
            // 8589934597.
            return ((Int64)columnIndex << 32) + rowIndex;    
        }
        #endregion

        #region Data

        /// <summary>
        /// Stores the cell errors. The key is the collection is an Int64 that contains the encoded column and row index of the cell.
        /// The value of each entry is a possible error string in this cell.
        /// </summary>
        Dictionary<Int64, CellErrorInfo> mErrors;

        #endregion
    }
}
