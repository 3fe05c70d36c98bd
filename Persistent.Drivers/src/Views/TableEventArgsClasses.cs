using System;
using System.Collections.ObjectModel;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// Holds the caller's array itself, not a copy. Every handler and the sender see the same
    /// array.
    /// </summary>
    public class CellListEventArgs : EventArgs
    {
        private CellEventArgs[] mCellList;
        #region Constructors

        #region ListContructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cellList">The list of cells.</param>
        public CellListEventArgs(CellEventArgs[] cellList)
        {
            // A null array is accepted and later returned as null.
            mCellList = cellList;
        }

        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Gets the list of cells.
        /// </summary>
        /// <returns>The list of cells.</returns>
        public CellEventArgs[] GetCellList()
        {
            return mCellList;
        }
        #endregion

    }

    /// <summary>
    /// Event arguments with information about a table cell.
    /// </summary>
    public class CellEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="columnIndex">The column index of the cell in the table's view.</param>
        /// <param name="rowIndex">The row index of the cell in the table's view.</param>
        public CellEventArgs(int columnIndex, int rowIndex)
        {
            // All cell argument constructors take the column before the row. The indexes are view
            // coordinates, not parameter coordinates.
            this.ColumnIndex = columnIndex;
            this.RowIndex = rowIndex;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the column index of the cell in the table's view.
        /// </summary>
        public int ColumnIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the row index of the cell in the table's view.
        /// </summary>
        public int RowIndex
        {
            get;
            private set;
        }

        #endregion
    }

    /// <summary>
    /// Event arguments for the request of a cell's value.
    /// </summary>
    public class CellValueNeededEventArgs : CellEventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="columnIndex">The column index of the cell in the table's view.</param>
        /// <param name="rowIndex">The row index of the cell in the table's view.</param>
        public CellValueNeededEventArgs(int columnIndex, int rowIndex)
            : base(columnIndex, rowIndex)
        {
            // Value stays null unless a handler sets it. The sender must treat null as "no value
            // supplied".
            this.Value = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value that will occupy the cell.
        /// </summary>
        public string Value
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Event arguments for the request of a cell's state.
    /// </summary>
    public class CellErrorStatusNeededEventArgs : CellEventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="columnIndex">The column index of the cell in the table's view.</param>
        /// <param name="rowIndex">The row index of the cell in the table's view.</param>
        public CellErrorStatusNeededEventArgs(int columnIndex, int rowIndex)
            : base(columnIndex, rowIndex)
        {
            // The defaults mean "no error". A handler only sets these when it has an error to
            // report.
            this.Error = false;
            this.ErrorMessage = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the cell's error status.
        /// </summary>
        public bool Error
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the cell's error message.
        /// </summary>
        public string ErrorMessage
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Event arguments for the request of a cell's state.
    /// </summary>
    public class CellStatusNeededEventArgs : CellEventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="columnIndex">The column index of the cell in the table's view.</param>
        /// <param name="rowIndex">The row index of the cell in the table's view.</param>
        public CellStatusNeededEventArgs(int columnIndex, int rowIndex)
            : base(columnIndex, rowIndex)
        {
            // The defaults are enabled and editable. Handlers only need to set the states that
            // differ.
            this.Enabled = true;
            this.ReadOnly = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the cell's enabled state.
        /// </summary>
        public bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the cell's read-nly state.
        /// </summary>
        public bool ReadOnly
        {
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    /// Event arguments for the change of a cell's value.
    /// </summary>
    public class CellValueChangedEventArgs : CellEventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="columnIndex">The column index of the cell in the table's view.</param>
        /// <param name="rowIndex">The row index of the cell in the table's view.</param>
        /// <param name="value">The value of the cell.</param>
        public CellValueChangedEventArgs(int columnIndex, int rowIndex, String value)
            : base(columnIndex, rowIndex)
        {
            // Value has a private setter, so handlers can read the edited text but can't replace
            // it.
            this.Value = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value of the changed cell.
        /// </summary>
        public String Value
        {
            get;
            private set;
        }
        #endregion
    }

    /// <summary>
    /// Event arguments for a Restore method invokation on a cell.
    /// </summary>
    public class RestoreCellEventArgs : CellEventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="columnIndex">The column index of the cell.</param>
        /// <param name="rowIndex">The row index of the cell.</param>
        public RestoreCellEventArgs(int columnIndex, int rowIndex)
            : base(columnIndex, rowIndex)
        {
        }

        #endregion
    }

    /// <summary>
    /// Event arguments indicating if there are errors or empty cells
    /// in a table.
    /// </summary>
    public class HasErrorsOrEmptyCellsEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// The count and the collection are separate. Whoever fills these args must set both,
        /// because ErrorOrEmptyCount is never derived from the collection.
        /// </summary>
        public HasErrorsOrEmptyCellsEventArgs() : base() 
        {
            ErrorOrEmptyCount = 0;
            mCellsInErrorOrEmpty = new Collection<CellEventArgs>();
        }
        #endregion
        #region Properties (Read/Write)

        /// <summary>
        /// Gets or sets the number of cells in error or empty.
        /// </summary>
        public int ErrorOrEmptyCount
        {
            get;
            set;
        }
        /// <summary>
        /// Sets the collection of cells in error or without value.
        /// </summary>
        public void SetCellsInErrorOrEmptyCollection(Collection<CellEventArgs> cellsInErrorOrEmpty)
        {
            // Stores the reference, so later changes to the passed collection show through
            // CellsInErrorOrEmpty. A null here makes that getter throw ArgumentNullException.
            mCellsInErrorOrEmpty = cellsInErrorOrEmpty;
        }
        /// <summary>
        /// Gets a collection of cells in error or without value.
        /// </summary>
        public ReadOnlyCollection<CellEventArgs> CellsInErrorOrEmpty
        {
            get
            {
                // Each read builds a new read-only wrapper over the live collection. It reflects
                // later changes but can't be used to modify it.
                return new ReadOnlyCollection<CellEventArgs>(mCellsInErrorOrEmpty);
            }
        }
        #endregion
        #region Internal data
        private Collection<CellEventArgs> mCellsInErrorOrEmpty;
        #endregion
    }
    /// <summary>
    /// Event arguments for a change in the selected rows of the table's widget.
    /// </summary>
    public class RowSelectionChangedEventArgs : EventArgs
    {
        #region Internal data
        private int[] mRowSelection;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public RowSelectionChangedEventArgs()
        {
            // Starts as an empty array rather than null, so GetRowSelection can be iterated at
            // once.
            mRowSelection = new int[0];
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the array of row selections.
        /// </summary>
        /// <returns>An array of row selections.</returns>
        public int[] GetRowSelection()
        {
            // Returns the stored array itself, so a caller's changes affect every later reader.
            return this.mRowSelection;
        }

        /// <summary>
        /// Sets the row selection.
        /// </summary>
        /// <param name="rowSelection">An array of row selections.</param>
        public void SetRowSelection(int[] rowSelection)
        {
            this.mRowSelection = rowSelection;
        }

        #endregion
    }
}
