/*
 * Declares what a grid-facing table presenter needs from the data behind it. This covers change
 * events, column texts and units, cell status, value and error queries, and row add, insert,
 * remove and clear actions. Each row action has a matching Can query.
 */
using System;
using System.Collections.ObjectModel;

using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Presenters
{
  /// <summary>
  /// What a table presenter asks of the data behind a grid: texts, cell states, row actions and
  /// change events.
  /// </summary>
  public interface ITableDataPresenter
  {
    event EventHandler HiddenColumnsChanged;
    event EventHandler<CellChangedEventArgs> CellChanged;
    event EventHandler<ColumnSettingsChangedEventArgs> ColumnSettingsChanged;
    event EventHandler Refresh;

    Collection<int> HiddenColumns { get; }
    TableParameter Table { get; }
    Collection<CellLocation> InvalidCells { get; }
    ITableSortingMachine SortingMachine { get; }
    String TableDisplayName { get; }

    String GetColumnDescription(int columnIndex);
    String GetColumnName(int columnIndex);
    Unit GetColumnUnit(int columnIndex);
    /// <summary>
    /// Both flags are passed by ref, so an implementation may leave either one as the caller set
    /// it.
    /// </summary>
    void GetCellStatus(int columnIndex, int rowIndex, ref bool enabled, ref bool readOnlyState);
    /// <summary>
    /// The message is an out parameter, so it is assigned on every return, whatever the bool
    /// result.
    /// </summary>
    bool GetCellErrorStatus(int columnIndex, int rowIndex, out String message);
    void RestoreCell(int columnIndex, int rowIndex);
    String GetCellValue(int columnIndex, int rowIndex);
    bool SetCellValue(int columnIndex, int rowIndex, String value);

    void AddRow();
    void InsertRow(int index);
    void RemoveRow(int index);
    void ClearRows();

    /// <summary>
    /// These Can queries pair one-to-one with the row actions above and take the same index.
    /// </summary>
    bool CanAddRow();
    bool CanInsertRow(int index);
    bool CanRemoveRow(int index);
    bool CanClearRows();

    /// <summary>
    /// Pairs with SortingMachine, whose row mapping is rebuilt by Update once IsDirty reports it
    /// stale.
    /// </summary>
    void UpdateSortingMachineIfNecessary();
  }
}
