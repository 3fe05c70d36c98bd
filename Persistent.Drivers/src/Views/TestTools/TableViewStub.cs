/*
 * Stands in for a table view so that a presenter can be driven without a real grid. Tests call the
 * Emit methods to raise the view's events and read back what handlers wrote into the event
 * arguments, getting neutral defaults when nobody is subscribed. Calls the presenter makes on the
 * view are either recorded in plain state for tests to inspect, or accepted without effect. That
 * state covers per-column visibility, read-only and enable flags, the row and cell selections, the
 * sorting machine, and the description, enabled and visible flags. Setting a selection stores it
 * first and then raises the matching selection event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Persistent.Drivers.Presenters;

namespace Persistent.Drivers.Views.TestTools
{
    public class TableViewStub : ITableView
    {
        public event EventHandler<CellValueNeededEventArgs> CellValueNeeded;
        public event EventHandler<CellErrorStatusNeededEventArgs> CellErrorStatusNeeded;
        public event EventHandler<CellStatusNeededEventArgs> CellStatusNeeded;
        public event EventHandler<CellValueChangedEventArgs> CellValueChanged;
        public event EventHandler<RestoreCellEventArgs> RestoreCell;
        public event EventHandler<HasErrorsOrEmptyCellsEventArgs> HasErrorsOrEmptyCells;
        public event EventHandler<RowSelectionChangedEventArgs> RowSelectionChanged;
        public event EventHandler<CellListEventArgs> CellSelectionChanged;

        public bool RemoveSelectionOnGridLeave { get; set; }

        public bool ShowRowHeaderColumn { get; set; }

        public int ForTestMaximumRows { get; set; }

        /// <summary>
        /// Keeps a column index in at most one of the two lists by taking it out of HiddenColumns
        /// and adding it to VisibleColumns only if absent, so repeated calls add no duplicates.
        /// </summary>
        private void AddVisibleColumn(int columnIndex)
        {
            if (HiddenColumns.Contains(columnIndex))
            {
                HiddenColumns.Remove(columnIndex);
            }

            if (!VisibleColumns.Contains(columnIndex))
            {
                VisibleColumns.Add(columnIndex);
            }
        }

        /// <summary>
        /// Mirror of AddVisibleColumn. For example, making column 3 visible and then hidden leaves
        /// VisibleColumns empty and HiddenColumns holding just 3.
        /// </summary>
        private void AddHiddenColumn(int columnIndex)
        {
            if (VisibleColumns.Contains(columnIndex))
            {
                VisibleColumns.Remove(columnIndex);
            }

            if (!HiddenColumns.Contains(columnIndex))
            {
                HiddenColumns.Add(columnIndex);
            }
        }

        public string DisplayName { get; set; }

        public string Description { get; private set; }

        public bool Enabled { get; private set; }

        public bool Visible { get; private set; }

        public ITableSortingMachine SortingMachine { get; private set; }

        /// <summary>
        /// Filled only through SetColumnVisibility, so a column that was never set is in neither
        /// collection.
        /// </summary>
        public Collection<int> HiddenColumns { get; private set; }

        public Collection<int> VisibleColumns { get; private set; }

        /// <summary>
        /// Last value given per column to SetColumnReadOnly and SetColumnEnabled; a missing key
        /// means the column was never set.
        /// </summary>
        private Dictionary<int, bool> mColumnCurrentReadOnlyState = new Dictionary<int, bool>();
        private Dictionary<int, bool> mColumnCurrentEnableState = new Dictionary<int, bool>();

        /// <summary>
        /// Gives false for a column never passed to SetColumnReadOnly, otherwise the last value
        /// stored for it.
        /// </summary>
        public bool GetColumnCurrentReadOnlyState(int columnIndex)
        {
            return mColumnCurrentReadOnlyState.ContainsKey(columnIndex)
                && mColumnCurrentReadOnlyState[columnIndex];
        }

        /// <summary>
        /// A column never passed to SetColumnEnabled reads as not enabled here, unlike
        /// EmitCellStatusNeeded, which defaults enabled to true.
        /// </summary>
        public bool GetColumnCurrentEnableState(int columnIndex)
        {
            return mColumnCurrentEnableState.ContainsKey(columnIndex)
                && mColumnCurrentEnableState[columnIndex];
        }

        /// <summary>
        /// The view starts visible and enabled, with no column in either visibility list.
        /// </summary>
        public TableViewStub()
        {
            VisibleColumns = new Collection<int>();
            HiddenColumns = new Collection<int>();
            Visible = true;
            Enabled = true;
        }

        /// <summary>
        /// Empty arrays rather than null, so the getters give an empty selection before any
        /// SetSelected call.
        /// </summary>
        private int[] mSelectedRows = new int[0];
        private CellEventArgs[] mSelectedCells = new CellEventArgs[0];

        /// <summary>
        /// Asks subscribers for a cell's text. A handler fills Value on the event args, which is
        /// read back after the call; with no subscriber the value is null.
        /// </summary>
        public void EmitCellValueNeeded(int columnIndex, int rowIndex, out string value)
        {
            value = null;
            if (CellValueNeeded != null)
            {
                var e = new CellValueNeededEventArgs(columnIndex, rowIndex);
                CellValueNeeded(this, e);
                value = e.Value;
            }
        }

        /// <summary>
        /// With no subscriber this reports no error and a null message. With several handlers they
        /// share one args object, so the last write wins.
        /// </summary>
        public void EmitCellErrorStatusNeeded(int columnIndex, int rowIndex, out bool error, out string errorMessage)
        {
            error = false;
            errorMessage = null;
            if (CellErrorStatusNeeded != null)
            {
                var e = new CellErrorStatusNeededEventArgs(columnIndex, rowIndex);
                CellErrorStatusNeeded(this, e);
                error = e.Error;
                errorMessage = e.ErrorMessage;
            }
        }

        /// <summary>
        /// When no handler answers, the defaults describe an editable cell: enabled and not
        /// read-only.
        /// </summary>
        public void EmitCellStatusNeeded(int columnIndex, int rowIndex, out bool enabled, out bool readOnly)
        {
            enabled = true;
            readOnly = false;
            if (CellStatusNeeded != null)
            {
                var e = new CellStatusNeededEventArgs(columnIndex, rowIndex);
                CellStatusNeeded(this, e);
                enabled = e.Enabled;
                readOnly = e.ReadOnly;
            }
        }

        /// <summary>
        /// Pushes an edited value to subscribers, as a user typing into the cell would.
        /// </summary>
        public void EmitCellValueChanged(int columnIndex, int rowIndex, string value)
        {
            if (CellValueChanged != null)
            {
                CellValueChanged(this, new CellValueChangedEventArgs(columnIndex, rowIndex, value));
            }
        }

        public void EmitRestoreCell(int columnIndex, int rowIndex)
        {
            if (RestoreCell != null)
            {
                RestoreCell(this, new RestoreCellEventArgs(columnIndex, rowIndex));
            }
        }

        /// <summary>
        /// errorCount stays 0 without subscribers; otherwise it is ErrorOrEmptyCount as the
        /// handlers left it.
        /// </summary>
        public void EmitHasErrorsOrEmptyCells(out int errorCount)
        {
            errorCount = 0;
            if (HasErrorsOrEmptyCells != null)
            {
                HasErrorsOrEmptyCellsEventArgs e = new HasErrorsOrEmptyCellsEventArgs();
                HasErrorsOrEmptyCells(this, e);
                errorCount = e.ErrorOrEmptyCount;
            }
        }

        /// <summary>
        /// Only raises the event and leaves the stored selection unchanged. SetSelectedRows stores
        /// the rows and then calls this.
        /// </summary>
        public void EmitRowSelectionChanged(int[] rows)
        {
            if (RowSelectionChanged != null)
            {
                RowSelectionChangedEventArgs e = new RowSelectionChangedEventArgs();
                e.SetRowSelection(rows);
                RowSelectionChanged(this, e);
            }
        }

        public void EmitCellSelectionChanged(CellEventArgs[] cellList)
        {
            if (CellSelectionChanged != null)
            {
                CellSelectionChanged(this, new CellListEventArgs(cellList));
            }
        }

        public void AddColumn(string name, string description, TableViewColumnType columnType)
        {
        }

        public void SetColumnName(int columnIndex, string name)
        { 
        }

        public void SetColumnDescription(int columnIndex, string description)
        {
        }

        /// <summary>
        /// Adds or overwrites the entry, so the latest call decides what
        /// GetColumnCurrentEnableState returns.
        /// </summary>
        public void SetColumnEnabled(int columnIndex, bool enabled)
        {
            if (!mColumnCurrentEnableState.ContainsKey(columnIndex))
            {
                mColumnCurrentEnableState.Add(columnIndex, enabled);
            }
            else
            {
                mColumnCurrentEnableState[columnIndex] = enabled;
            }
        }

        /// <summary>
        /// For example, calling this with (2, false) and then (2, true) leaves 2 only in
        /// VisibleColumns.
        /// </summary>
        public void SetColumnVisibility(int columnIndex, bool visible)
        {
            if (visible)
            {
                AddVisibleColumn(columnIndex);
            }
            else
            {
                AddHiddenColumn(columnIndex);
            }
        }

        /// <summary>
        /// Adds or overwrites the entry, so the latest call decides what
        /// GetColumnCurrentReadOnlyState returns.
        /// </summary>
        public void SetColumnReadOnly(int columnIndex, bool isReadOnly)
        {
            if (!mColumnCurrentReadOnlyState.ContainsKey(columnIndex))
            {
                mColumnCurrentReadOnlyState.Add(columnIndex, isReadOnly);
            }
            else
            {
                mColumnCurrentReadOnlyState[columnIndex] = isReadOnly;
            }
        }

        public void SetEnumerationColumnItems(int columnIndex, string[] items)
        {
        }

        public void SetBooleanStringValues(int columnIndex, string trueValue, string falseValue)
        { 
        }

        public void SetNumericalPadDecimalSeparatorReplacement(int columnIndex, bool enabled)
        {
        }

        /// <summary>
        /// Kept and exposed through the SortingMachine property.
        /// </summary>
        public void SetSortingMachine(ITableSortingMachine sortingMachine)
        {
            SortingMachine = sortingMachine;
        }

        public void ClearColumns()
        {
        }

        public void AddRows(int count)
        {
        }

        public void InsertRows(int rowIndex, int count)
        {
        }

        public void RemoveRows(int rowIndex, int count)
        {
        }

        public void ClearRows()
        {
        }

        /// <summary>
        /// Returns the stored array itself, so a caller that changes its elements changes the
        /// stub's selection.
        /// </summary>
        public int[] GetSelectedRows()
        {
            return mSelectedRows;
        }

        public CellEventArgs[] GetSelectedCells()
        {
            return mSelectedCells;
        }

        /// <summary>
        /// Stores before raising RowSelectionChanged, so a handler calling GetSelectedRows already
        /// sees the new rows. Called with no arguments, params passes an empty array.
        /// </summary>
        public void SetSelectedRows(params int[] rows)
        {
            mSelectedRows = rows;

            EmitRowSelectionChanged(rows);
        }

        /// <summary>
        /// Same order as SetSelectedRows: store first, so GetSelectedCells inside a handler returns
        /// the new cells.
        /// </summary>
        public void SetSelectedCells(CellEventArgs[] cells)
        {
            mSelectedCells = cells;
            EmitCellSelectionChanged(cells);
        }

        public void RefreshCell(int columnIndex, int rowIndex)
        {
        }

        public void Refresh()
        {
        }

        public void DisplayError(int columnIndex, int rowIndex)
        {
        }

        public void UpdateSortingMachine()
        {
        }

        public void SetDescription(string description)
        {
            Description = description;
        }

        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        public void SetVisibility(bool visibility)
        {
            Visible = visibility;
        }

        public bool ReadOnlyState { get; set; }

        /// <summary>
        /// Always reports valid, with an empty message.
        /// </summary>
        public bool IsValid(out string message)
        {
            message = string.Empty;
            return true;
        }
    }
}
