/*
 * Presents a table whose column 0 holds time, kept in ascending order by the sorting machine, and
 * can refuse duplicate times. With an initials row, row 0's time cell shows a fixed text and is
 * disabled and read-only. That row cannot be inserted at or removed, and it is not listed as
 * invalid. When duplicates are refused, a DuplicatedCellValuesHandler is consulted before each
 * time write and on restore, row removal and clearing. Its flagged rows drive the shown value, the
 * error status and the invalid-cell list. Clearing the table from elsewhere also resets the
 * handler through the RowsCleared event.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;

using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities;

namespace Persistent.Drivers.Presenters.ExtraTableDataPresenters
{
  public class TimetableDataPresenter : TableDataPresenter
  {
    private bool mHasInitialsRow = false;
    private NumericalColumnParameter<double> mTimeColumn;
    /// <summary>
    /// Null when duplicate times are allowed; every use checks for null first.
    /// </summary>
    private DuplicatedCellValuesHandler mDuplicatedTimeCellsHandler;

    #region events handlers

    /// <summary>
    /// Keeps the handler empty when the table is cleared without going through ClearRows.
    /// </summary>
    private void Table_RowsCleared(object sender, RowsClearedEventArgs e)
    {
      mDuplicatedTimeCellsHandler.ClearAll();
    }
    #endregion
    #region constructors

    public TimetableDataPresenter(TableParameter table, bool hasInitialsRow, bool allowDuplicatedTime) : base(table, null)
    {
      if (hasInitialsRow)
      {
        base.SortingMachine = new AscendingOrderTableSortingMachineWithInitialsRow(table, 0);
      }
      else
      {
        base.SortingMachine = new AscendingOrderTableSortingMachine(table, 0);
      }
      mHasInitialsRow = hasInitialsRow;
      // The time column is taken as column 0, the same column the sorting machine orders by.
      mTimeColumn = table[0] as NumericalColumnParameter<Double>;
      if(!allowDuplicatedTime)
      {
        mDuplicatedTimeCellsHandler = new DuplicatedCellValuesHandler(mTimeColumn, mHasInitialsRow);
        Table.RowsCleared += Table_RowsCleared;
      }
    }

    #endregion

    private bool IsInitalsRow(int rowIndex)
    {
      return mHasInitialsRow && rowIndex == 0;
    }

    /// <summary>
    /// For a flagged time cell, returns the refused value (formatted in the current culture)
    /// instead of the stored one, so the user still sees what was typed.
    /// </summary>
    public override String GetCellValue(int columnIndex, int rowIndex)
    {
      if(mDuplicatedTimeCellsHandler != null && columnIndex == 0 && !IsInitalsRow(rowIndex))
      {
        double tValue;
        if(mDuplicatedTimeCellsHandler.HasDuplicatedValue(rowIndex, out tValue))
        {
          return Formatting.ValueToString<double>(tValue, mTimeColumn.Precision, CultureInfo.CurrentCulture);
        }
        else
        {
          return  base.GetCellValue(columnIndex, rowIndex);
        }
      }
      if (columnIndex == 0 && IsInitalsRow(rowIndex))
      {
        return TranslatableStrings.String_Initials; 
      }
      return base.GetCellValue(columnIndex, rowIndex);
    }

    public override void GetCellStatus(int columnIndex, int rowIndex, ref bool enabled, ref bool readOnlyState)
    {
      base.GetCellStatus(columnIndex, rowIndex, ref enabled, ref readOnlyState);
      if (columnIndex == 0 && IsInitalsRow(rowIndex))
      {
        readOnlyState = true;
        enabled = false;
      }
    }

    /// <summary>
    /// Flagged time cells report the duplicate-time message; every other cell falls back to the
    /// base status.
    /// </summary>
    public override bool GetCellErrorStatus(int columnIndex, int rowIndex, out String message)
    {
      if (mDuplicatedTimeCellsHandler != null && columnIndex == 0 && !IsInitalsRow(rowIndex))
      {
        double tValue;
        bool hasDuplicatedValue = mDuplicatedTimeCellsHandler.HasDuplicatedValue(rowIndex, out tValue);
        if(hasDuplicatedValue)
        {
          message = TranslatableStrings.String_DuplicateTimeValuesAreNotAllowed;
          return hasDuplicatedValue;
        }
      }
      return base.GetCellErrorStatus(columnIndex, rowIndex, out message);
    }

    /// <summary>
    /// Clears the row's duplicate error without applying a value, whatever the column.
    /// </summary>
    public override void RestoreCell(int columnIndex, int rowIndex)
    {
      if (mDuplicatedTimeCellsHandler != null && !IsInitalsRow(rowIndex))
      {
        mDuplicatedTimeCellsHandler.ClearError(rowIndex);
      }
      base.RestoreCell(columnIndex, rowIndex);
    }

    /// <summary>
    /// A refused time is never written to the table; Refresh is raised so views redraw the flagged
    /// cell, and false is returned.
    /// </summary>
    public override bool SetCellValue(int columnIndex, int rowIndex, String value)
    {
      //column must be fisr, rows initials stored in tables without header, rows with initials row

      if (columnIndex == 0 && !IsInitalsRow(rowIndex) && mDuplicatedTimeCellsHandler != null)
      {
        // Parsed in the current culture, matching how the cell is shown.
        double tValue = Formatting.StringToValue<double>(value, CultureInfo.CurrentCulture);
        if(!(mDuplicatedTimeCellsHandler.CanSetValue(rowIndex, tValue)))
        {
          DoRefresh();
          return false;
        }
      }
      return base.SetCellValue(columnIndex, rowIndex, value);    
    }

    /// <summary>
    /// The handler runs first so it can read the row before the table shifts the later rows down.
    /// </summary>
    public override void RemoveRow(int index)
    {
      if (!IsInitalsRow(index) && mDuplicatedTimeCellsHandler != null)
      {
        mDuplicatedTimeCellsHandler.RemovingRow(index);
      }
      base.RemoveRow(index);
    }

    /// <summary>
    /// After clearing, the initials row is added back so row 0 keeps its role.
    /// </summary>
    public override void ClearRows()
    {
      if(mDuplicatedTimeCellsHandler != null)
      {
        mDuplicatedTimeCellsHandler.ClearAll();
      }
      base.ClearRows();
      if (mHasInitialsRow)
      {
        Table.AddRow();
      }
    }

    public override bool CanInsertRow(int index)
    {
      if (IsInitalsRow(index))
      {
        return false;
      }
      return base.CanInsertRow(index);
    }

    public override bool CanRemoveRow(int index)
    {
      if (IsInitalsRow(index))
      {
        return false;
      }
      return base.CanRemoveRow(index);
    }

    /// <summary>
    /// With an initials row, the table can be cleared only when it holds at least one other row.
    /// </summary>
    public override bool CanClearRows()
    {
      if (mHasInitialsRow)
      {
        return Table.RowCount > 1;
      }
      return base.CanClearRows();
    }

    /// <summary>
    /// Starts from the base list, drops the initials row's time cell, then adds the time cell of
    /// each refused row once.
    /// </summary>
    public override Collection<CellLocation> InvalidCells
    {
      get
      {
        Collection<CellLocation> cells = base.InvalidCells;
        if (mHasInitialsRow)
        {
          cells.Remove(new CellLocation(0, 0));
        }
        if (mDuplicatedTimeCellsHandler != null)
        {
          Collection<int> duplicatedCellsCollection = mDuplicatedTimeCellsHandler.DuplicatedCells;
          foreach (int rowIndex in duplicatedCellsCollection)
          {
            CellLocation tLocation = new CellLocation(0, rowIndex);
            if (!cells.Contains(tLocation))
            {
                cells.Add(tLocation);
            }
          }
        }
        return cells;
      }
    }

    protected override void Dispose(bool cleanManaged)
    {
      if(cleanManaged)
      {
        Table.RowsCleared -= Table_RowsCleared;
      }
      base.Dispose(cleanManaged);

    }

  }
}
