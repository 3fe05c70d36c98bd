/*
 * Declares a grid that holds no cell data of its own: it raises CellValueNeeded, CellStatusNeeded
 * and CellErrorStatusNeeded to ask its owner for each cell, and reports edits, restore requests,
 * selection changes and error checks back through events. Columns are configured by index after
 * they are added. Rows are added, inserted and removed by count, and the selection can be read
 * back as rows or as cells.
 */
using System;
using Persistent.Drivers.Presenters;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A grid that asks its owner for every cell through events. Row indexes are original rows;
    /// the sorting machine maps them to displayed rows.
    /// </summary>
    public interface ITableView : IView
    {
        event EventHandler<CellValueNeededEventArgs> CellValueNeeded;
        event EventHandler<CellErrorStatusNeededEventArgs> CellErrorStatusNeeded;
        event EventHandler<CellStatusNeededEventArgs> CellStatusNeeded;
        event EventHandler<CellValueChangedEventArgs> CellValueChanged;
        event EventHandler<RestoreCellEventArgs> RestoreCell;
        event EventHandler<HasErrorsOrEmptyCellsEventArgs> HasErrorsOrEmptyCells;
        event EventHandler<RowSelectionChangedEventArgs> RowSelectionChanged;
        event EventHandler<CellListEventArgs> CellSelectionChanged;

        bool RemoveSelectionOnGridLeave { get; set; }
        bool ShowRowHeaderColumn { get; set; }
        int ForTestMaximumRows { get; set; }

        /// <summary>
        /// AddColumn takes no index; the columnIndex of the setters below names a column that has
        /// already been added.
        /// </summary>
        void AddColumn(string name, string description, TableViewColumnType columnType);
        void SetColumnName(int columnIndex, string name);
        void SetColumnDescription(int columnIndex, string description);
        void SetColumnEnabled(int columnIndex, bool enabled);
        void SetColumnVisibility(int columnIndex, bool visible);
        void SetColumnReadOnly(int columnIndex, bool isReadOnly);
        void SetEnumerationColumnItems(int columnIndex, string[] items);
        void SetBooleanStringValues(int columnIndex, string trueValue, string falseValue);
        void SetNumericalPadDecimalSeparatorReplacement(int columnIndex, bool enabled);
        void SetSortingMachine(ITableSortingMachine sortingMachine);

        void ClearColumns();
        void AddRows(int count);
        void InsertRows(int rowIndex, int count);
        void RemoveRows(int rowIndex, int count);
        void ClearRows();

        int[] GetSelectedRows();
        CellEventArgs[] GetSelectedCells();

        void RefreshCell(int columnIndex, int rowIndex);
        void Refresh();
        /// <summary>
        /// Only the cell's position is passed; unlike DisplayError on the single-value views, no
        /// message text goes with it.
        /// </summary>
        void DisplayError(int columnIndex, int rowIndex);
        void UpdateSortingMachine();
    }
}
