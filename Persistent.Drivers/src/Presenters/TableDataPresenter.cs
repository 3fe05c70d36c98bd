/*
 * Adapts a TableParameter to ITableDataPresenter for display and editing, and serves as the base
 * that the specialised presenters override. Cells are read and written as strings in the current
 * culture, with empty cells shown as null. Row actions and their Can checks go straight to the
 * table, within its row limit. Column settings changes of each column kind are relayed as one
 * ColumnSettingsChanged event carrying the column's name and description. Hidden columns are kept
 * out of the invalid-cell list, and a sorting machine is always set, falling back to a
 * NullTableSortingMachine. Dispose detaches the table handlers and disposes the sorting machine.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;

using Persistent.Drivers.Utilities.Units;

using Persistent.Drivers.Parameters;
using System.Linq;

namespace Persistent.Drivers.Presenters
{
  public class TableDataPresenter: ITableDataPresenter, IDisposable
  {
    /// <summary>
    /// Raised through DoHiddenColumnsChanged, which FlowGradientTableDataPresenter calls after
    /// changing HiddenColumns.
    /// </summary>
    public event EventHandler HiddenColumnsChanged;
    public event EventHandler<CellChangedEventArgs> CellChanged;
    /// <summary>
    /// Raised to ask views to redraw, for example after TimetableDataPresenter refuses an edit.
    /// </summary>
    public event EventHandler Refresh;
    public event EventHandler<ColumnSettingsChangedEventArgs> ColumnSettingsChanged;

    #region events handlers

    private void table_StringColumnSettingsChanged(object sender, StringColumnSettingsChangedEventArgs e)
    {
      DoColumnSettingsChanged(e.ColumnIndex);
    }

    private void table_NumericalColumnSettingsChanged(object sender, NumericalColumnSettingsChangedEventArgs e)
    {
      DoColumnSettingsChanged(e.ColumnIndex);
    }

    private void table_EnumColumnSettingsChanged(object sender, EnumColumnSettingsChangedEventArgs e)
    {
      DoColumnSettingsChanged(e.ColumnIndex);
    }

    private void table_BooleanColumnSettingsChanged(object sender, BooleanColumnSettingsChangedEventArgs e)
    {
      DoColumnSettingsChanged(e.ColumnIndex);
    }

    #endregion

    /// <summary>
    /// Each Do method raises its event only when a handler is attached.
    /// </summary>
    protected void DoHiddenColumnsChanged()
    {
      if (HiddenColumnsChanged != null)
        HiddenColumnsChanged(this, new EventArgs());
    }

    protected void DoCellChanged(int columnIndex, int rowIndex)
    {
      if (CellChanged != null)
        CellChanged(this, new CellChangedEventArgs(columnIndex, rowIndex));
    }

    protected void DoRefresh()
    {
      if (Refresh != null)
        Refresh(this, new EventArgs());
    }

    /// <summary>
    /// Name and description are built when the event is raised, so listeners get the column's new
    /// settings.
    /// </summary>
    protected void DoColumnSettingsChanged(int columnIndex)
    {
      if (ColumnSettingsChanged != null)
        ColumnSettingsChanged(this, new ColumnSettingsChangedEventArgs(columnIndex, GetColumnName(columnIndex), GetColumnDescription(columnIndex)));
    }

    #region properties

    /// <summary>
    /// Indexes of columns that are not shown; a collection passed to the constructor is used as
    /// given, so the caller's later changes appear here.
    /// </summary>
    public Collection<int> HiddenColumns
    {
      get;
      private set;
    }

    /// <summary>
    /// Tabla de datos.
    /// </summary>
    public TableParameter Table { get; private set; }

    /// <summary>
    /// Lists the table's empty cells, minus those in hidden columns; overrides add or drop cells.
    /// </summary>
    public virtual Collection<CellLocation> InvalidCells
    {
      get
      {
        Collection<CellLocation> cells = new Collection<CellLocation>();
        Table.GetEmptyCells(ref cells);
        cells = new Collection<CellLocation>( cells.Where(x => !HiddenColumns.Contains(x.ColumnIndex)).ToList() ); // quitar las celdas de las columns ocultas
        return cells;
      }
    }

    public ITableSortingMachine SortingMachine { get; protected set; }

    #endregion

    #region constructors

    public TableDataPresenter(TableParameter table)
      : this(table, null)
    {
    }

    public TableDataPresenter(TableParameter table, ITableSortingMachine sortingMachine)
      : this(table, sortingMachine, null)
    {
    }

    /// <summary>
    /// Null arguments are replaced with a NullTableSortingMachine and an empty hidden-column
    /// collection. The handlers attached here are removed in Dispose(true).
    /// </summary>
    public TableDataPresenter(TableParameter table, ITableSortingMachine sortingMachine, Collection<int> hiddenColumns)
    {
      Table = table;
      if (sortingMachine != null)
      {
        SortingMachine = sortingMachine;
      }
      else
      {
        SortingMachine = new NullTableSortingMachine();
      }
      if (hiddenColumns != null)
      {
        HiddenColumns = hiddenColumns;
      }
      else
      {
        HiddenColumns = new Collection<int>();
      }
      Table.BooleanColumnSettingsChanged += new EventHandler<BooleanColumnSettingsChangedEventArgs>(table_BooleanColumnSettingsChanged);
      Table.EnumColumnSettingsChanged += new EventHandler<EnumColumnSettingsChangedEventArgs>(table_EnumColumnSettingsChanged);
      Table.NumericalColumnSettingsChanged += new EventHandler<NumericalColumnSettingsChangedEventArgs>(table_NumericalColumnSettingsChanged);
      Table.StringColumnSettingsChanged += new EventHandler<StringColumnSettingsChangedEventArgs>(table_StringColumnSettingsChanged);
    }

    #endregion

    #region info getters

    public virtual String TableDisplayName
    {
      get { return Table.Name; }
    }

    public virtual String GetColumnDescription(int columnIndex)
    {
      ColumnParameter column = Table[columnIndex];
      return BuildColumnDescription.GetDescription(column);
    }

    public virtual String GetColumnName(int columnIndex)
    {
      ColumnParameter column = Table[columnIndex];
      return BuildColumnName.GetName(column);
    }

    public virtual Unit GetColumnUnit(int columnIndex)
    {
      ColumnParameter column = Table[columnIndex];
      return BuildColumnName.GetUnit(column);
    }

    /// <summary>
    /// Leaves both flags as the caller set them; overrides adjust them.
    /// </summary>
    public virtual void GetCellStatus(int columnIndex, int rowIndex, ref bool enabled, ref bool readOnlyState)
    { }

    /// <summary>
    /// By default no cell has an error, and message is empty.
    /// </summary>
    public virtual bool GetCellErrorStatus(int columnIndex, int rowIndex, out String message)
    {
      message = String.Empty;
      return false;
    }

    public virtual void RestoreCell(int columnIndex, int rowIndex)
    {
    }

    public virtual String GetCellValue(int columnIndex, int rowIndex)
    {
      if (Table[columnIndex].IsEmpty(rowIndex))
      {
        return null;
      }
      else
      {
        return Table[columnIndex].ValueToString(rowIndex, CultureInfo.CurrentCulture);
      }
    }

    /// <summary>
    /// Parsing and storing are left to the column; this always returns true, while overrides may
    /// return false to refuse a value.
    /// </summary>
    public virtual bool SetCellValue(int columnIndex, int rowIndex, String value)
    {
      Table[columnIndex].StringToValue(rowIndex, value, CultureInfo.CurrentCulture);
      return true;
    }

    #endregion

    #region actions

    public virtual void AddRow()
    {
      Table.AddRow();
    }

    public virtual void InsertRow(int index)
    {
      Table.InsertRow(index);
    }

    public virtual void RemoveRow(int index)
    {
      Table.RemoveRow(index);
    }

    public virtual void ClearRows()
    {
      Table.ClearRows();
    }

    #endregion

    #region cases

    public virtual bool CanAddRow()
    {
      return Table.RowCount < Table.MaximumRows;
    }

    /// <summary>
    /// Insertion needs an existing row at index and room for one more row.
    /// </summary>
    public virtual bool CanInsertRow(int index)
    {
      return index >= 0 && index < Table.RowCount && Table.RowCount < Table.MaximumRows;
    }

    public virtual bool CanRemoveRow(int index)
    {
      return index >= 0 && index < Table.RowCount;
    }

    public virtual bool CanClearRows()
    {
      return Table.RowCount > 0;
    }

    /// <summary>
    /// Re-sorts only when the machine reports that it is dirty.
    /// </summary>
    public void UpdateSortingMachineIfNecessary()
    {
      if (SortingMachine != null && SortingMachine.IsDirty())
      {
        SortingMachine.Update();
      }
    }

    #endregion

    #region dispose

    /// <summary>
    /// The finalizer passes false, so the handlers and the sorting machine are released only
    /// through Dispose().
    /// </summary>
    ~TableDataPresenter()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The overrides in these presenters detach their own handlers first and then call this.
    /// </summary>
    protected virtual void Dispose(bool cleanManaged)
    {
      if (cleanManaged)
      {
        Table.BooleanColumnSettingsChanged -= new EventHandler<BooleanColumnSettingsChangedEventArgs>(table_BooleanColumnSettingsChanged);
        Table.EnumColumnSettingsChanged -= new EventHandler<EnumColumnSettingsChangedEventArgs>(table_EnumColumnSettingsChanged);
        Table.NumericalColumnSettingsChanged -= new EventHandler<NumericalColumnSettingsChangedEventArgs>(table_NumericalColumnSettingsChanged);
        Table.StringColumnSettingsChanged -= new EventHandler<StringColumnSettingsChangedEventArgs>(table_StringColumnSettingsChanged);
        SortingMachine.Dispose();
      }
    }

    #endregion
  }

}
