using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

using Persistent.Drivers.Parameters.resources;

namespace Persistent.Drivers.Parameters
{
  /// <summary>
  /// Class used to represent a table having differents columns.
  /// </summary>
  public class TableParameter : BaseParameter, IEnumerable<ColumnParameter>
  {
    #region Attributes: Members

    /// <summary>
    /// Wires each added column's events back to this table; every column must pass through
    /// AddColumn to be connected.
    /// </summary>
    private ColumnEventsVisitor mColumnEventsVisitor;

    #endregion

    #region Constructors

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="identifier">The TableParameter's identifier.</param>
    /// <param name="name">The TableParameter's name.</param>
    /// <param name="maximumRows">The TableParameter's maximum number of rows.</param>
    public TableParameter(string identifier, string name, int maximumRows)
      : base(identifier, name)
    {
      this.Columns = new Collection<ColumnParameter>();
      this.MaximumRows = maximumRows;
      this.mColumnEventsVisitor = new ColumnEventsVisitor(this);
    }

    #endregion

    #region Properties: Public Get/Set

    /// <summary>
    /// Gets or sets the max row count.
    /// </summary>
    public int MaximumRows { get; set; }

    /// <summary>
    /// Gets the row count.
    /// </summary>
    public int RowCount
    {
      get
      {
        // With no columns there is nowhere to hold rows, so the count is 0; otherwise the first
        // column is taken as the count for all columns, which holds only while every row operation
        // goes through this table.
        if (this.Columns.Count == 0)
          return 0;
        return this.Columns[0].RowCount;
      }
    }

    /// <summary>
    /// Gets the column count.
    /// </summary>
    public int ColumnCount
    {
      get
      {
        return this.Columns.Count;
      }
    }

    /// <summary>
    /// Access the indexed Column.
    /// </summary>
    /// <param name="index">The zero based column index.</param>
    /// <returns>The Column for this row/column index.</returns>
    public ColumnParameter this[int index]
    {
      get { return this.Columns[index]; }
    }

    /// <summary>
    /// Access the indexed Column.
    /// </summary>
    /// <param name="columnIdentifier">The column unique identifier.</param>
    /// <returns>The Column with the given column unique identifier.</returns>
    public ColumnParameter this[string columnIdentifier]
    {
      get
      {
        // Linear search; returns the first match, and null when no column has the identifier.
        foreach (ColumnParameter column in this.Columns)
        {
          if (column.Identifier == columnIdentifier)
            return column;
        }

        return null;
      }
    }

    #endregion

    #region Public and Protected Functions

    /// <summary>
    /// Get a column. Will return null if the Column type is different from the asked type.
    /// </summary>
    /// <typeparam name="T"> Type of the column wanted. </typeparam>
    /// <param name="index"> Column Index in the collection. </param>
    /// <returns> A column of the given type. </returns>
    public T GetColumn<T>(int index) where T : ColumnParameter
    {
      // Returns null on a type mismatch rather than throwing, but an index out of range still
      // throws.
      return this.Columns[index] as T;
    }

    /// <summary>
    /// Find a column parameter by its name. Not recommend.
    /// </summary>
    /// <param name="columnName">The name of the column.</param>
    /// <returns>The column parameter. Null if not found.</returns>
    public ColumnParameter GetColumnByName(string columnName)
    {
      // Name is a display text and may repeat; the first column with the name wins.
      foreach (ColumnParameter column in this.Columns)
      {
        if (column.Name == columnName)
          return column;
      }

      return null;
    }

    /// <summary>
    /// Add a column.
    /// Ownership of the column goes to the table, and must not be deleted
    /// by the user, or changed in any manner.
    /// </summary>
    /// <param name="columnParameter">Column added to the table.</param>
    public void AddColumn(ColumnParameter columnParameter)
    {
      // Parent and index are set before connecting, so events raised by the column can already
      // find the table and their position.
      columnParameter.ParentTable = this;
      this.Columns.Add(columnParameter);
      // The index is the position just appended; columns are never removed one at a time, so these
      // indexes stay dense.
      columnParameter.ColumnIndex = this.Columns.Count - 1;

      this.mColumnEventsVisitor.Connect(columnParameter);
    }

    /// <summary>
    /// Add a row to the table parameter.
    /// Using this method will notify listeners that a row have been added.
    /// </summary>
    public void AddRow()
    {
      // Checked before any column changes, so a limit failure leaves all columns the same length.
      this.CheckMaximumRowCount(1);

      foreach (ColumnParameter column in this.Columns)
      {
        column.AddRow();
      }

      // Listeners are told only after every column has the new row.
      this.OnRowsAdded(1);
    }

    /// <summary>
    /// Add rows to the table parameter.
    /// Using this method will notify listeners that rows have been added.
    /// </summary>
    /// <param name="rowCount">The number of rows.</param>
    public void AddRows(int rowCount)
    {
      // No check for negative or zero rowCount here; with zero the columns get no rows but
      // listeners are still notified.
      this.CheckMaximumRowCount(rowCount);

      foreach (ColumnParameter column in this.Columns)
      {
        column.AddRows(rowCount);
      }

      this.OnRowsAdded(rowCount);
    }

    /// <summary>
    /// Insert a row to the table parameter at the given index.
    /// Using this method will notify listeners that a row have been inserted.
    /// </summary>
    /// <param name="index">The position where the row will be inserted.</param>
    public void InsertRow(int index)
    {
      // Only the limit is checked; index range is left to each column, and a failure in a later
      // column would leave earlier ones already changed.
      this.CheckMaximumRowCount(1);

      foreach (ColumnParameter column in this.Columns)
      {
        column.InsertRow(index);
      }

      this.OnRowsInserted(index, 1);
    }

    /// <summary>
    /// Insert rows to the table parameter at the given index.
    /// Using this method will notify listeners that rows have been inserted.
    /// </summary>
    /// <param name="index">The position where the rows will be inserted.</param>
    /// <param name="rowCount">The number of rows.</param>
    public void InsertRows(int index, int rowCount)
    {
      this.CheckMaximumRowCount(rowCount);

      foreach (ColumnParameter column in this.Columns)
      {
        column.InsertRows(index, rowCount);
      }

      this.OnRowsInserted(index, rowCount);
    }

    /// <summary>
    /// Remove a row from the table parameter at the given index.
    /// Using this method will notify listeners that a row have been removed.
    /// </summary>
    /// <param name="index">The position where the row will be removed.</param>
    public void RemoveRow(int index)
    {
      this.RemoveRows(index, 1);
    }

    /// <summary>
    /// Remove rows from the table parameter at the given index.
    /// Using this method will notify listeners that rows have been removed.
    /// </summary>
    /// <param name="index">The position where the rows will be removed.</param>
    /// <param name="rowCount">The number of rows.</param>
    public void RemoveRows(int index, int rowCount)
    {
      // Removal has no lower-bound check; range errors come from the columns themselves.
      foreach (ColumnParameter column in this.Columns)
      {
        column.RemoveRows(index, rowCount);
      }

      this.OnRowsRemoved(index, rowCount);
    }

    /// <summary>
    /// Remove all columns from the table.
    /// Using this method will notify listeners that all columns have been removed.
    /// </summary>
    public void ClearColumns()
    {
      // Clearing does not reset the columns' ParentTable, and RowCount becomes 0 because no column
      // is left.
      this.Columns.Clear();

      this.OnColumnsCleared();
    }

    /// <summary>
    /// Remove all rows from the table.
    /// Using this method will notify listeners that all rows have been removed.
    /// </summary>
    public void ClearRows()
    {
      foreach (ColumnParameter column in this.Columns)
      {
        column.ClearRows();
      }

      this.OnRowsCleared();
    }

    /// <summary>
    /// Parse a string and set the corresponding value to the column indicated by
    /// the given index.
    /// </summary>
    /// <param name="columnIndex">The index of the column to set.</param>
    /// <param name="rowIndex">The index of the row to set.</param>
    /// <param name="value">The string representing the value.</param>
    public void StringToValue(int columnIndex, int rowIndex, string value)
    {
      // Parsing uses the current UI culture, so "1,5" and "1.5" read differently per machine.
      this.Columns[columnIndex].StringToValue(rowIndex, value, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Convert a value to its string representation. The value is fetched
    /// from the column indicated by the given index.
    /// </summary>
    /// <param name="columnIndex">The column index from which to fetch the value.</param>
    /// <param name="rowIndex">The row index from which to fetch the value.</param>
    /// <returns>The string representing the value.</returns>
    public string ValueToString(int columnIndex, int rowIndex)
    {
      return this.ValueToString(columnIndex, rowIndex, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Convert a value to its string representation depending of the culture.
    /// The value is fetched from the column indicated by the given index.
    /// </summary>
    /// <param name="columnIndex">The column index from which to fetch the value.</param>
    /// <param name="rowIndex">The row index from which to fetch the value.</param>
    /// <param name="culture">The culture to use for stringification.</param>
    /// <returns>The string representing the value.</returns>
    public string ValueToString(int columnIndex, int rowIndex, IFormatProvider culture)
    {
      return this.Columns[columnIndex].ValueToString(rowIndex, culture);
    }

    /// <summary>
    /// Checks whether a column with the given identifier already exists.
    /// </summary>
    /// <param name="identifier">Identifier to look for.</param>
    /// <returns>True if a column already has this identifier, false otherwise.</returns>
    public bool ColumnIdentifierAlreadyExist(string identifier)
    {
      foreach (ColumnParameter column in this.Columns)
      {
        if (column.Identifier == identifier)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Find all the cells that are empty or have an out of bounds value.
    /// </summary>
    /// <param name="collection">
    /// The collection of empty or out of bounds cells. It is a ref parameter to
    /// optimize the speed. In most cases the table will have no empty cells and
    /// by using a ref parameter, thus avoiding the instantiation of a new
    /// collection,we reduce the amount of garbage the garbage collection must collect.
    /// </param>
    public void GetEmptyCells(ref Collection<CellLocation> collection)
    {
      // The collection is filled in column order; it is not cleared first, so entries from the
      // caller are kept.
      for (int index = 0; index < this.Columns.Count; index++)
      {
        ColumnParameter column = this.Columns[index];
        column.GetEmptyCells(ref collection);
      }
    }

    /// <summary>
    /// Checks if the maximum number of rows has been reached.
    /// </summary>
    /// <param name="rowCount"> The number of rows added. </param>
    private void CheckMaximumRowCount(int rowCount)
    {
      // Example: with 8 rows and a maximum of 10, adding 3 gives 11 and throws; adding 2 is
      // allowed.
      if (this.RowCount + rowCount > this.MaximumRows)
      {
        throw new ArgumentOutOfRangeException(
          this.Name,
          string.Format(CultureInfo.CurrentCulture, ExceptionsResources.TableParameterImpossibleToAddRows, rowCount, this.MaximumRows));
      }
    }

    /// <summary>
    /// Accepts a visitor.
    /// </summary>
    /// <param name="visitor">Visitor to accept.</param>
    public override void Accept(IParameterVisitor visitor)
    {
      visitor.Visit(this);
    }

    #endregion

    #region Event Raisers

    /// <summary>
    /// Raises the RowsAdded event.
    /// </summary>
    /// <param name="rowCount">The number of rows added.</param>
    protected virtual void OnRowsAdded(int rowCount)
    {
      if (this.RowsAdded != null)
      {
        this.RowsAdded(this, new RowsAddedEventArgs(rowCount));
      }

      if (this.RowCountChanged != null)
      {
        // RowCountChanged carries the number of rows added, not the new total.
        this.RowCountChanged(this, new RowCountChangedEventArgs(rowCount));
      }
    }

    /// <summary>
    /// Raises the RowsInserted event.
    /// </summary>
    /// <param name="rowIndex">The index at which the rows were inserted.</param>
    /// <param name="rowCount">The number of rows inserted.</param>
    protected virtual void OnRowsInserted(int rowIndex, int rowCount)
    {
      if (this.RowsInserted != null)
      {
        this.RowsInserted(this, new RowsInsertedEventArgs(rowIndex, rowCount));
      }

      if (this.RowCountChanged != null)
      {
        this.RowCountChanged(this, new RowCountChangedEventArgs(rowCount));
      }
    }

    /// <summary>
    /// Raises the RowsRemoved event.
    /// </summary>
    /// <param name="rowIndex">The index at which the rows were removed.</param>
    /// <param name="rowCount">The number of rows removed.</param>
    protected virtual void OnRowsRemoved(int rowIndex, int rowCount)
    {
      if (this.RowsRemoved != null)
      {
        this.RowsRemoved(this, new RowsRemovedEventArgs(rowIndex, rowCount));
      }

      if (this.RowCountChanged != null)
      {
        // Here too the argument is the number removed, not the remaining count.
        this.RowCountChanged(this, new RowCountChangedEventArgs(rowCount));
      }
    }

    /// <summary>
    /// Raises the RowsCleared event.
    /// </summary>
    protected virtual void OnRowsCleared()
    {
      if (this.RowsCleared != null)
      {
        this.RowsCleared(this, new RowsClearedEventArgs());
      }

      if (this.RowCountChanged != null)
      {
        // After a clear, this sends the table's current row count, unlike the other raisers which
        // send a delta.
        this.RowCountChanged(this, new RowCountChangedEventArgs(this.RowCount));
      }
    }

    /// <summary>
    /// Raises the ColumnsCleared event.
    /// </summary>
    protected virtual void OnColumnsCleared()
    {
      if (this.ColumnsCleared != null)
      {
        this.ColumnsCleared(this, new ColumnsClearedEventArgs());
      }
    }

    /// <summary>
    /// Called when a numerical column settings changed.
    /// </summary>
    /// <param name="e"> Event arguments. </param>
    internal void OnNumericalColumnSettingsChanged(NumericalColumnSettingsChangedEventArgs e)
    {
      if (this.NumericalColumnSettingsChanged != null)
      {
        this.NumericalColumnSettingsChanged(this, e);
      }
    }

    /// <summary>
    /// Called when a Boolean column settings changed.
    /// </summary>
    /// <param name="e"> Event arguments. </param>
    internal void OnBooleanColumnSettingsChanged(BooleanColumnSettingsChangedEventArgs e)
    {
      if (this.BooleanColumnSettingsChanged != null)
      {
        this.BooleanColumnSettingsChanged(this, e);
      }
    }

    /// <summary>
    /// Called when a string column settings changed.
    /// </summary>
    /// <param name="e"> Event arguments. </param>
    internal void OnStringColumnSettingsChanged(StringColumnSettingsChangedEventArgs e)
    {
      if (this.StringColumnSettingsChanged != null)
      {
        this.StringColumnSettingsChanged(this, e);
      }
    }

    /// <summary>
    /// Called when a Enum column settings changed.
    /// </summary>
    /// <param name="e"> Event arguments. </param>
    internal void OnEnumColumnSettingsChanged(EnumColumnSettingsChangedEventArgs e)
    {
      if (this.EnumColumnSettingsChanged != null)
      {
        this.EnumColumnSettingsChanged(this, e);
      }
    }

    /// <summary>
    /// Called when a Cell value changed.
    /// </summary>
    /// <param name="e"> Event arguments. </param>
    internal void OnCellValueChanged(CellValueAsStringChangedEventArgs e)
    {
      if (this.CellValueChanged != null)
      {
        this.CellValueChanged(this, e);
      }
    }

    #endregion

    #region Event Definition

    /// <summary>
    /// Event raised when rows are added.
    /// </summary>
    public event EventHandler<RowsAddedEventArgs> RowsAdded;

    /// <summary>
    /// Event raised when Rows are inserted.
    /// </summary>
    public event EventHandler<RowsInsertedEventArgs> RowsInserted;

    /// <summary>
    /// Event raised when Rows are removed.
    /// </summary>
    public event EventHandler<RowsRemovedEventArgs> RowsRemoved;

    /// <summary>
    /// Event raised when Rows are cleared.
    /// </summary>
    public event EventHandler<RowsClearedEventArgs> RowsCleared;

    /// <summary>
    /// Event raised when the row count is changed.
    /// </summary>
    public event EventHandler<RowCountChangedEventArgs> RowCountChanged;

    /// <summary>
    /// Event raised when columns are cleared.
    /// </summary>
    public event EventHandler<ColumnsClearedEventArgs> ColumnsCleared;

    /// <summary>
    /// Event raised when numerical column settings changed.
    /// </summary>
    public event EventHandler<NumericalColumnSettingsChangedEventArgs> NumericalColumnSettingsChanged;

    /// <summary>
    /// Event raised when boolean column settings changed.
    /// </summary>
    public event EventHandler<BooleanColumnSettingsChangedEventArgs> BooleanColumnSettingsChanged;

    /// <summary>
    /// Event raised when string column settings changed.
    /// </summary>
    public event EventHandler<StringColumnSettingsChangedEventArgs> StringColumnSettingsChanged;

    /// <summary>
    /// Event raised when Enum column settings changed.
    /// </summary>
    public event EventHandler<EnumColumnSettingsChangedEventArgs> EnumColumnSettingsChanged;

    /// <summary>
    /// Event raised when cell value changed.
    /// </summary>
    public event EventHandler<CellValueAsStringChangedEventArgs> CellValueChanged;

    #endregion

    /// <summary>
    /// Get column collection.
    /// </summary>
    protected Collection<ColumnParameter> Columns { get; private set; }

    #region IEnumerable<Column> name members

    /// <summary>
    /// Gets the Enumerator for this Object.
    /// </summary>
    /// <returns> The Enumerator for this Object </returns>
    public IEnumerator<ColumnParameter> GetEnumerator()
    {
      return this.Columns.GetEnumerator();
    }

    /// <summary>
    /// Gets the Enumerator for this Object.
    /// </summary>
    /// <returns> The Enumerator for this Object </returns>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.Columns.GetEnumerator();
    }

    #endregion
  }
}
