/*
 * Binds a table parameter to a table view through an ITableDataPresenter. The view pulls what it
 * shows: cell text, error state, enabled and read-only status are each supplied by an event
 * handler when the view asks. An edit goes through OnCellValueChanged, which first raises
 * AboutToSetParameterCellValue so subscribers can change, cancel or reject the value, and only
 * then writes to the data presenter. Rejected text is kept per cell in Errors, so the view keeps
 * showing what was typed, with its message, until the cell is edited again or restored. Row,
 * column, name and description events from the parameter, and visibility, cell and refresh events
 * from the data presenter, are mirrored into the view. Handlers are attached only between Connect
 * and Disconnect.
 */
using System;
using System.Linq;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Views;
using System.Collections.ObjectModel;

namespace Persistent.Drivers.Presenters
{
    public class TablePresenter : IDisposable
    {
        #region Fields

        /// <summary>
        /// The three fields are set together in Connect and cleared together in Disconnect;
        /// mParameter is the data presenter's table.
        /// </summary>
        private TableParameter mParameter;
        private ITableView mView;
        private ITableDataPresenter mTableDataPresenter;

        #endregion

        #region View events

        private bool Connected
        {
            get { return mParameter != null; }
        }

        /// <summary>
        /// Starts from the data presenter's invalid cells and passes that collection by ref, so the
        /// stored errors and empty cells can be merged in or the collection replaced. Each location
        /// is then converted to a CellEventArgs, and the count is reported.
        /// </summary>
        private void mView_HasErrorsOrEmptyCells(object sender, HasErrorsOrEmptyCellsEventArgs e)
        {
            Collection<CellLocation> errorCells = mTableDataPresenter.InvalidCells;

            // Errores y celdas vacías.
            Errors.GetCellsInErrorOrEmpty(ref errorCells);

            Collection<CellEventArgs> cells = new Collection<CellEventArgs>();

            foreach (CellLocation loc in errorCells)
            {
                cells.Add(new CellEventArgs(loc.ColumnIndex, loc.RowIndex));
            }

            e.ErrorOrEmptyCount = cells.Count;
            e.SetCellsInErrorOrEmptyCollection(cells);
        }

        /// <summary>
        /// When the cell holds a rejected edit, restoring only drops that error, so the cell falls
        /// back to the parameter's value. Only a cell without a stored error is restored through
        /// the data presenter.
        /// </summary>
        private void mView_RestoreCell(object sender, RestoreCellEventArgs e)
        {
            string message, errorStateValue;

            if (Errors.IsSet(e.ColumnIndex, e.RowIndex, out message, out errorStateValue))
            {
                Errors.Clear(e.ColumnIndex, e.RowIndex);
                return;
            }

            mTableDataPresenter.RestoreCell(e.ColumnIndex, e.RowIndex);
        }

        private void mView_CellValueNeeded(object sender, CellValueNeededEventArgs e)
        {
            string value;
            OnCellValueNeeded(e.ColumnIndex, e.RowIndex, out value);
            e.Value = value;
        }

        /// <summary>
        /// A null value from the view is treated as an empty string. A DriversException raised
        /// while applying the edit, by a subscriber or by the data presenter, is stored as the
        /// cell's error with the typed text and then displayed. Other exceptions are not caught
        /// here.
        /// </summary>
        private void mView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            int rowIndex = e.RowIndex;

            string value = string.Empty;

            try
            {
                if (e.Value != null)
                {
                    value = e.Value;
                }

                OnCellValueChanged(e.ColumnIndex, e.RowIndex, value);
            }
            catch (Utilities.DriversException exc)
            {
                Errors.SetError(e.ColumnIndex, rowIndex, exc.Message, value);
                mView.DisplayError(e.ColumnIndex, e.RowIndex);
            }
        }

        /// <summary>
        /// Rows at or past RowCount are skipped and get no error. Otherwise the first match wins:
        /// the data presenter's own error, then an error stored here, then an empty cell. If none
        /// apply, the event args are left as the view set them.
        /// </summary>
        private void mView_CellErrorStatusNeeded(object sender, CellErrorStatusNeededEventArgs e)
        {
            int rowIndex = e.RowIndex;

            if (rowIndex < mParameter.RowCount)
            {
                string errorMessage;

                if (mTableDataPresenter.GetCellErrorStatus(e.ColumnIndex, rowIndex, out errorMessage))
                {
                    e.Error = true;
                    e.ErrorMessage = errorMessage;
                }
                else
                {
                    string value;

                    if (Errors.IsSet(e.ColumnIndex, rowIndex, out errorMessage, out value))
                    {
                        e.Error = true;
                        e.ErrorMessage = errorMessage;
                    }
                    else
                    {
                        if (mParameter[e.ColumnIndex].IsEmpty(rowIndex))
	                    {
                            e.Error = true;
                            e.ErrorMessage = TranslatableStrings.String_TheCellIsEmptyPleaseAssignAValue;
	                    }
                    }
                }
            }
        }

        #endregion

        #region Parameter events

        /// <summary>
        /// Stored errors are dropped with the rows, since their row indexes no longer point at any
        /// row.
        /// </summary>
        private void mParameter_RowsCleared(object sender, RowsClearedEventArgs e)
        {
            mView.ClearRows();
            Errors.ClearAll();
        }

        private void mParameter_RowsAdded(object sender, RowsAddedEventArgs e)
        {
            mView.AddRows(e.AddedRowCount);
        }

        /// <summary>
        /// Example: after 2 rows are inserted at index 3 and the table now has 10 rows, the loop
        /// walks old rows 7 down to 3 and moves their errors to rows 9 down to 5. Walking downward
        /// means no error is overwritten before it has been moved.
        /// </summary>
        private void mParameter_RowsInserted(object sender, RowsInsertedEventArgs e)
        {
            mView.InsertRows(e.RowIndex, e.InsertedRowCount);

            // Stored errors at or below the insertion point move down with their rows.
            for (int row = mParameter.RowCount - e.InsertedRowCount - 1; row >= e.RowIndex; row--)
            {
                foreach (ColumnParameter column in mParameter)
                {
                    string message, errorStateValue;

                    if (Errors.IsSet(column.ColumnIndex, row, out message, out errorStateValue))
                    {
                        Errors.Clear(column.ColumnIndex, row);
                        Errors.SetError(column.ColumnIndex, row + e.InsertedRowCount, message, errorStateValue);
                    }
                }
            }
        }

        private void mParameter_RowsRemoved(object sender, RowsRemovedEventArgs e)
        {
            int realIndex = e.RowIndex;
            mView.RemoveRows(realIndex, e.RemovedRowCount);
            // Shifting or dropping stored errors for the removed range is left to
            // Errors.RowsRemoved.
            Errors.RowsRemoved(e.RowIndex, e.RemovedRowCount);
        }

        /// <summary>
        /// Shows the data presenter's display name rather than the name carried by the event,
        /// matching what Connect shows.
        /// </summary>
        private void mParameter_NameChanged(object sender, NameChangedEventArgs e)
        {
            mView.DisplayName = mTableDataPresenter.TableDisplayName;
        }

        private void mParameter_DescriptionChanged(object sender, DescriptionChangedEventArgs e)
        {
            mView.SetDescription(e.Description);
        }

        private void mParameter_ColumnsCleared(object sender, ColumnsClearedEventArgs e)
        {
            mView.ClearColumns();
        }

        private void mParameter_CellValueChanged(object sender, CellValueAsStringChangedEventArgs e)
        {
            mView.RefreshCell(e.ColumnIndex, e.RowIndex);
        }

        #endregion

        #region Column specific configuration

        /// <summary>
        /// The column object is looked up only to re-run its column-specific view configuration
        /// after the new name and description are applied.
        /// </summary>
        private void ApplyColumnSettingsChanges(int columnIndex, string name, string description)
        {
            ColumnParameter column = mParameter[columnIndex];
            mView.SetColumnName(columnIndex, name);
            mView.SetColumnDescription(columnIndex, description);
            ColumnSpecificConfiguration.DoViewConfiguration(column, mView);
        }

        #endregion

        #region Status

        /// <summary>
        /// The view's current flags go in by ref as defaults, so the data presenter changes only
        /// what it needs to.
        /// </summary>
        private void mView_CellStatusNeeded(object sender, CellStatusNeededEventArgs e)
        {
            bool enabled = e.Enabled;
            bool readOnly = e.ReadOnly;

            mTableDataPresenter.GetCellStatus(e.ColumnIndex, e.RowIndex, ref enabled, ref readOnly);

            e.Enabled = enabled;
            e.ReadOnly = readOnly;
        }

        /// <summary>
        /// Sets visibility on every column, so columns no longer in the hidden list are shown
        /// again.
        /// </summary>
        private void mTableDataPresenter_HiddenColumnsChanged(object sender, EventArgs e)
        {
            Collection<int> hiddenColumns = mTableDataPresenter.HiddenColumns;

            foreach (ColumnParameter column in mParameter)
	        {
                if (hiddenColumns.Contains(column.ColumnIndex))
                {
                    mView.SetColumnVisibility(column.ColumnIndex, false);
                }
                else
                {
                    mView.SetColumnVisibility(column.ColumnIndex, true);
                }
	        }
        }

        private void mTableDataPresenter_CellChanged(object sender, CellChangedEventArgs e)
        {
            mView.RefreshCell(e.ColumnIndex, e.RowIndex);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Replaced by a fresh store on each Connect, so stored errors do not carry over to another
        /// table; null after Disconnect.
        /// </summary>
        protected ITablePresenterCellsErrors Errors { get; private set; }
        protected ITableView View { get { return mView; } }
        protected TableParameter Parameter { get { return mParameter; } }

        #endregion

        #region Virtual

        /// <summary>
        /// Rows at or past RowCount yield null. A cell with a stored error shows the rejected text
        /// instead of the parameter's value.
        /// </summary>
        protected virtual void OnCellValueNeeded(int columnIndex, int rowIndex, out string value)
        {
            value = null;

            int parameterIndex = rowIndex;

            if (parameterIndex < mParameter.RowCount)
            {
                string errorMessage, errorStateValue;

                if (Errors.IsSet(columnIndex, parameterIndex, out errorMessage, out errorStateValue))
                {
                    value = errorStateValue;
                }
                else
                {
                    value = mTableDataPresenter.GetCellValue(columnIndex, parameterIndex);
                }
            }
        }

        /// <summary>
        /// Subscribers run before anything is written and may replace e.Value, set e.Cancel or set
        /// e.Error. With an error, the possibly replaced value is stored as the cell's rejected
        /// text and the error is displayed. With no error and no cancel, that value is written and
        /// the cell's stored error cleared. A cancelled edit writes nothing and keeps any earlier
        /// error.
        /// </summary>
        protected virtual void OnCellValueChanged(int columnIndex, int rowIndex, string value)
        {
            int index = rowIndex;
            string valueString = string.Empty;

            if (value != null)
            {
                valueString = value;
            }

            AboutToSetParameterCellValueEventArgs e = new AboutToSetParameterCellValueEventArgs(columnIndex, index, valueString);
            RaiseAboutToSetParameterCellValue(e);

            if (string.IsNullOrEmpty(e.Error))
            {
                if (e.Cancel == false)
                {
                    mTableDataPresenter.SetCellValue(columnIndex, index, e.Value);
                    Errors.Clear(columnIndex, index);
                }
            }
            else
            {
                Errors.SetError(columnIndex, index, e.Error, e.Value);
                mView.DisplayError(columnIndex, rowIndex);
            }
        }

        #endregion

        #region Constructors

        public TablePresenter(TableParameter parameter, ITableView view)
        {
            Connect(parameter, view);
        }

        /// <summary>
        /// Takes the view first and the data presenter second, the reverse of Connect's order.
        /// </summary>
        public TablePresenter(ITableView view, ITableDataPresenter tableDataPresenter)
        {
            Connect(tableDataPresenter, view);
        }

        public TablePresenter()
        {
        }

        #endregion

        #region Destructor

        /// <summary>
        /// The finalizer passes false, which does no work; handlers are only unhooked through
        /// Dispose or Disconnect.
        /// </summary>
        ~TablePresenter()
        {
            Dispose(false);
        }

        #endregion

        #region Connect-Disconnect

        /// <summary>
        /// Disconnects first, so the presenter can be moved to another table. Columns are added in
        /// the parameter's order and configured by column index, and existing rows are added in one
        /// call. Handlers are attached only after the view already holds the columns and rows.
        /// </summary>
        public void Connect(ITableDataPresenter tableDataPresenter, ITableView view)
        {
            Disconnect();

            mTableDataPresenter = tableDataPresenter;
            Errors = new TablePresenterCellsErrors();

            mParameter = tableDataPresenter.Table;
            mView = view;

            mView.SetSortingMachine(mTableDataPresenter.SortingMachine);
            mView.DisplayName = mTableDataPresenter.TableDisplayName;
            mView.SetDescription(mParameter.Description);

            Collection<int> hiddenColumns = mTableDataPresenter.HiddenColumns;

            // Añadir y configurar las columnas.
            foreach (ColumnParameter column in mParameter)
            {
                mView.AddColumn(tableDataPresenter.GetColumnName(column.ColumnIndex), tableDataPresenter.GetColumnDescription(column.ColumnIndex), ConvertColumnTypeToViewColumnType.GetViewColumnType(column));
                ColumnSpecificConfiguration.DoViewConfiguration(column, mView);

                if (hiddenColumns.Contains(column.ColumnIndex))
                {
                    mView.SetColumnVisibility(column.ColumnIndex, false);
                }
            }

            if (mParameter.RowCount > 0)
            {
                mView.AddRows(mParameter.RowCount);
            }

            mView.CellErrorStatusNeeded += mView_CellErrorStatusNeeded;
            mView.CellValueChanged += mView_CellValueChanged;
            mView.CellValueNeeded += mView_CellValueNeeded;
            mView.RestoreCell += mView_RestoreCell;
            mView.HasErrorsOrEmptyCells += mView_HasErrorsOrEmptyCells;
            mView.CellStatusNeeded += mView_CellStatusNeeded;

            mParameter.CellValueChanged += mParameter_CellValueChanged;
            mParameter.ColumnsCleared += mParameter_ColumnsCleared;
            mParameter.DescriptionChanged += mParameter_DescriptionChanged;
            mParameter.NameChanged += mParameter_NameChanged;
            mParameter.RowsAdded += mParameter_RowsAdded;
            mParameter.RowsInserted += mParameter_RowsInserted;
            mParameter.RowsRemoved += mParameter_RowsRemoved;
            mParameter.RowsCleared += mParameter_RowsCleared;

            mTableDataPresenter.HiddenColumnsChanged += mTableDataPresenter_HiddenColumnsChanged;
            mTableDataPresenter.CellChanged += mTableDataPresenter_CellChanged;
            mTableDataPresenter.ColumnSettingsChanged += mTableDataPresenter_ColumnSettingsChanged;
            mTableDataPresenter.Refresh += mTableDataPresenter_Refresh;
        }

        private void mTableDataPresenter_Refresh(object sender, EventArgs e)
        {
            mView.Refresh();
        }

        private void mTableDataPresenter_ColumnSettingsChanged(object sender, ColumnSettingsChangedEventArgs e)
        {
            ApplyColumnSettingsChanges(e.ColumnIndex, e.Name, e.Description);
        }

        /// <summary>
        /// Wraps the bare parameter in a new TableDataPresenter.
        /// </summary>
        public void Connect(TableParameter parameter, ITableView view)
        {
            Connect(new TableDataPresenter(parameter), view);
        }

        /// <summary>
        /// Does nothing when not connected. Otherwise it unhooks every handler, blanks the view's
        /// name and description, removes its columns, then clears all references including Errors.
        /// </summary>
        public void Disconnect()
        {
            if (Connected == false)
            {
                return;
            }

            mView.CellErrorStatusNeeded -= mView_CellErrorStatusNeeded;
            mView.CellValueChanged -= mView_CellValueChanged;
            mView.CellValueNeeded -= mView_CellValueNeeded;
            mView.RestoreCell -= mView_RestoreCell;
            mView.HasErrorsOrEmptyCells -= mView_HasErrorsOrEmptyCells;
            mView.CellStatusNeeded -= mView_CellStatusNeeded;

            mParameter.CellValueChanged -= mParameter_CellValueChanged;
            mParameter.ColumnsCleared -= mParameter_ColumnsCleared;
            mParameter.DescriptionChanged -= mParameter_DescriptionChanged;
            mParameter.NameChanged -= mParameter_NameChanged;
            mParameter.RowsAdded -= mParameter_RowsAdded;
            mParameter.RowsInserted -= mParameter_RowsInserted;
            mParameter.RowsRemoved -= mParameter_RowsRemoved;
            mParameter.RowsCleared -= mParameter_RowsCleared;

            mTableDataPresenter.HiddenColumnsChanged -= mTableDataPresenter_HiddenColumnsChanged;
            mTableDataPresenter.CellChanged -= mTableDataPresenter_CellChanged;
            mTableDataPresenter.ColumnSettingsChanged -= mTableDataPresenter_ColumnSettingsChanged;
            mTableDataPresenter.Refresh -= mTableDataPresenter_Refresh;

            mView.DisplayName = "";
            mView.SetDescription("");
            mView.ClearColumns();
            mParameter = null;
            mView = null;
            mTableDataPresenter = null;
            Errors = null;
        }

        #endregion

        #region Events

        public event EventHandler<AboutToSetParameterCellValueEventArgs> AboutToSetParameterCellValue;
        /// <summary>
        /// Copies the delegate to a local before the null check, so an unsubscribe between check
        /// and call cannot lead to invoking null.
        /// </summary>
        private void RaiseAboutToSetParameterCellValue(AboutToSetParameterCellValueEventArgs e)
        {
            var eh = AboutToSetParameterCellValue;
            if (eh != null)
            {
                eh(this, e);
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                Disconnect();
            }
        }

        #endregion
    }
}
