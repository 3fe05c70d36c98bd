/*
 * Drives the add, remove and clear-all buttons beside a table view, keeping their enabled state in
 * step with the table's rows and the current selection. Connect wires three sources: row, name and
 * description events from the data presenter's table, click events from the button view, and
 * selection changes from the table view. Every row or selection change ends in RefreshButtonState.
 * Clicks map view row indexes to table row indexes through an overridable method and then call the
 * data presenter, whose own row events refresh the buttons in turn.
 * FlowGradientTableButtonPresenter extends the add path to copy flow rates into a new row from the
 * row before it in time order.
 */
using System;
using Persistent.Drivers.Views;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Extra;

namespace Persistent.Drivers.Presenters
{
    public class TableButtonPresenter : IDisposable
    {
        #region Fields

        /// <summary>
        /// All three properties are null while disconnected; Connected tests DataPresenter alone.
        /// </summary>
        protected ITableDataPresenter DataPresenter { get; private set; }
        protected ITableButtonView ButtonView { get; private set; }
        protected ITableView TableView { get; private set; }

        #endregion

        #region Viewer/View communication

        /// <summary>
        /// Returns the lowest table row index among the selected view rows, or -1 for an empty
        /// selection. For example, view rows {5, 2, 7} mapped one to one give 2.
        /// </summary>
        protected int GetFirstSelectedRow(int[] selectedRows)
        {
            if (selectedRows.Length == 0)
            {
                return -1;
            }

            int result = ViewRowIndexToParameterRowIndex(selectedRows[0]);

            for (int i = 0; i < selectedRows.Length; i++)
            {
                int compare = ViewRowIndexToParameterRowIndex(selectedRows[i]);

                if (compare < result)
                {
                    result = compare;
                }
            }

            return result;
        }

        /// <summary>
        /// Identity by default. A subclass whose view order differs from the table's overrides
        /// this, so every button action and state check uses table indexes.
        /// </summary>
        protected virtual int ViewRowIndexToParameterRowIndex(int viewIndex)
        {
            return viewIndex;
        }

        #endregion

        #region View events
        private bool Connected
        {
            get { return DataPresenter != null; }
        }

        private void mParameter_RowsRemoved(object sender, RowsRemovedEventArgs e)
        {
            RefreshButtonState();
        }

        private void mParameter_RowsAdded(object sender, RowsAddedEventArgs e)
        {
            RefreshButtonState();
        }

        private void mParameter_RowsInserted(object sender, RowsInsertedEventArgs e)
        {
            RefreshButtonState();
        }

        private void mParameter_RowsCleared(object sender, RowsClearedEventArgs e)
        {
            RefreshButtonState();
        }

        private void mParameter_NameChanged(object sender, NameChangedEventArgs e)
        {
            ButtonView.DisplayName = e.Name;
        }

        private void mParameter_DescriptionChanged(object sender, DescriptionChangedEventArgs e)
        {
            ButtonView.SetDescription( e.Description);
        }

        #endregion

        #region TableView events

        private void mTableView_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            RefreshButtonState();
        }

        #endregion

        #region ButtonView events

        private void mButtonView_RemoveButtonClicked(object sender, EventArgs e)
        {
            int[] selectedRows = TableView.GetSelectedRows();

            if (selectedRows.Length > 0)
            {
                // Rows are removed from the highest table index to the lowest, so that removing one
                // row does not shift the indexes of entries still to be removed.
                int[] rowIndexes = new int[selectedRows.Length];
                for (int i = 0; i < selectedRows.Length; i++)
                {
                    rowIndexes[i] = ViewRowIndexToParameterRowIndex(selectedRows[i]);
                }
                // Example: selected table rows 2, 5 and 3 sort to 2, 3, 5 and are removed in the
                // order 5, 3, 2.
                Array.Sort(rowIndexes);
                for (int idx = rowIndexes.Length - 1; idx >= 0; idx--)
                {
                    RemoveRow(rowIndexes[idx]);
                }
            }
        }

        /// <summary>
        /// Clearing goes straight to the data presenter, and OnRowsCleared then lets a subclass
        /// react. The button state is refreshed by the table's RowsCleared event, not here.
        /// </summary>
        private void mButtonView_ClearAllButtonClicked(object sender, EventArgs e)
        {
            DataPresenter.ClearRows();
            OnRowsCleared();
        }

        /// <summary>
        /// Hook run after a row is added or inserted, given that row's table index; the base does
        /// nothing.
        /// </summary>
        protected virtual void OnRowAdded(int rowIndex)
        {
        }

        protected virtual void OnRowsCleared()
        {
        }

        /// <summary>
        /// With a selection, the new row is inserted at the lowest selected table index, pushing
        /// the selected rows down. With no selection, it is appended and its index is taken as
        /// RowCount - 1 after the append.
        /// </summary>
        private void mButtonView_AddButtonClicked(object sender, EventArgs e)
        {
            int[] selectedRows = TableView.GetSelectedRows();

            int positionInParameter;

            if (selectedRows.Length > 0)
            {
                positionInParameter = GetFirstSelectedRow(selectedRows);
                InsertRow(positionInParameter);
            }
            else
            {
                AddRow();
                positionInParameter = DataPresenter.Table.RowCount - 1;
            }

            OnRowAdded(positionInParameter);
        }

        #endregion

        #region Parameter modifications

        private void AddRow()
        {
            DataPresenter.AddRow();
        }

        private void InsertRow(int idx_insert_position)
        {
            DataPresenter.InsertRow(idx_insert_position);
        }

        private void RemoveRow(int rowIndex)
        {
            DataPresenter.RemoveRow(rowIndex);
        }

        #endregion

        #region Status management

        /// <summary>
        /// The add button checks insertion before the first selected row when there is a selection,
        /// and appending otherwise, matching what a click would do.
        /// </summary>
        private void RefreshAddButtonState(int[] selectedRows)
        {
            int index = GetFirstSelectedRow(selectedRows);

            if (index >= 0)
            {
                ButtonView.SetAddButtonState(DataPresenter.CanInsertRow(index));
            }
            else
            {
                ButtonView.SetAddButtonState(DataPresenter.CanAddRow());
            }
        }

        /// <summary>
        /// Enabled only when something is selected and every selected row may be removed. Once a
        /// check fails, &amp;&amp; short-circuits, so CanRemoveRow is not called for the remaining
        /// rows.
        /// </summary>
        private void RefreshRemoveButtonState(int[] selectedRows)
        {
            bool enabled = false;

            if (selectedRows.Length > 0)
            {
                enabled = true;

                for (int i = selectedRows.Length - 1; i >= 0; i--)
                {
                    enabled = enabled && DataPresenter.CanRemoveRow(ViewRowIndexToParameterRowIndex(selectedRows[i]));
                }
            }

            ButtonView.SetRemoveButtonState(enabled);
        }

        private void RefreshClearButtonState()
        {
            ButtonView.SetClearAllButtonState(DataPresenter.CanClearRows());
        }

        /// <summary>
        /// Reads the selection once, so all three button states come from the same snapshot.
        /// Overridable by subclasses.
        /// </summary>
        protected virtual void RefreshButtonState()
        {
            int[] selectedRows = TableView.GetSelectedRows();

            RefreshAddButtonState(selectedRows);
            RefreshRemoveButtonState(selectedRows);
            RefreshClearButtonState();
        }

        #endregion

        #region Constructors

        public TableButtonPresenter()
        {
        }

        #endregion

        #region Destructor

        /// <summary>
        /// The finalizer passes false, which does no work; handlers are only unhooked through
        /// Dispose or Disconnect.
        /// </summary>
        ~TableButtonPresenter()
        {
            Dispose(false);
        }

        #endregion

        #region Connect-Disconnect

        /// <summary>
        /// Calls Disconnect first, so connecting again unhooks the previous table and views before
        /// the new ones are wired. The view's maximum row count is copied from the table. Name,
        /// description and button states are pushed once at the end, so the buttons are correct
        /// before any event arrives.
        /// </summary>
        public void Connect(ITableDataPresenter tableDataPresenter, ITableButtonView buttonView, ITableView tableView)
        {
            Disconnect();

            DataPresenter = tableDataPresenter;
            ButtonView = buttonView;
            TableView = tableView;
            tableView.ForTestMaximumRows = tableDataPresenter.Table.MaximumRows;

            DataPresenter.Table.RowsAdded += mParameter_RowsAdded;
            DataPresenter.Table.RowsRemoved += mParameter_RowsRemoved;
            DataPresenter.Table.RowsInserted += mParameter_RowsInserted;
            DataPresenter.Table.RowsCleared += mParameter_RowsCleared;
            DataPresenter.Table.DescriptionChanged += mParameter_DescriptionChanged;
            DataPresenter.Table.NameChanged += mParameter_NameChanged;

            ButtonView.AddButtonClicked += mButtonView_AddButtonClicked;
            ButtonView.ClearAllButtonClicked += mButtonView_ClearAllButtonClicked;
            ButtonView.RemoveButtonClicked += mButtonView_RemoveButtonClicked;

            TableView.RowSelectionChanged += mTableView_RowSelectionChanged;

            ButtonView.SetDescription( DataPresenter.Table.Description);
            ButtonView.DisplayName = DataPresenter.Table.Name;

            RefreshButtonState();
        }

        /// <summary>
        /// Wraps the bare parameter in a new TableDataPresenter.
        /// </summary>
        public void Connect(TableParameter parameter, ITableButtonView buttonView, ITableView tableView)
        {
            Connect(new TableDataPresenter(parameter), buttonView, tableView);
        }

        /// <summary>
        /// Does nothing when not connected, so it can be called any number of times, including from
        /// Connect. Otherwise it unhooks every handler Connect added and nulls the three
        /// references.
        /// </summary>
        public void Disconnect()
        {
            if (Connected == false)
            {
                return;
            }

            TableView.RowSelectionChanged -= mTableView_RowSelectionChanged;

            ButtonView.AddButtonClicked -= mButtonView_AddButtonClicked;
            ButtonView.ClearAllButtonClicked -= mButtonView_ClearAllButtonClicked;
            ButtonView.RemoveButtonClicked -= mButtonView_RemoveButtonClicked;

            DataPresenter.Table.RowsAdded -= mParameter_RowsAdded;
            DataPresenter.Table.RowsRemoved -= mParameter_RowsRemoved;
            DataPresenter.Table.RowsInserted -= mParameter_RowsInserted;
            DataPresenter.Table.RowsCleared -= mParameter_RowsCleared;
            DataPresenter.Table.DescriptionChanged -= mParameter_DescriptionChanged;
            DataPresenter.Table.NameChanged -= mParameter_NameChanged;

            DataPresenter = null;
            ButtonView = null;
            TableView = null;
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

    /// <summary>
    /// Button presenter for flow gradient tables; its data presenter's table is expected to be a
    /// FlowGradientTableParameter.
    /// </summary>
    internal class FlowGradientTableButtonPresenter : TableButtonPresenter
    {
        #region Virtual methods

        /// <summary>
        /// Sorts rows by the time column to find the row just before the new one in time order,
        /// then copies every pump's flow rate from it. A new row that sorts first keeps its own
        /// values. The sorting machine lives only for this call and is disposed by the using block.
        /// </summary>
        protected override void  OnRowAdded(int rowIndex)
        {
            FlowGradientTableParameter parameter = DataPresenter.Table as FlowGradientTableParameter;

            using (AscendingOrderTableSortingMachine timeMachine = new AscendingOrderTableSortingMachine(parameter, parameter.TimeColumn.ColumnIndex))
            {
                // Copiar el valor de la fila insertada o añadida, a partir de la fila anterior.
                int previousIndex = timeMachine.OriginalRowIndexToSortedIndex(rowIndex) - 1;
                if (previousIndex < 0)
                {
                    return;
                }
                // Maps the sorted neighbour back to its table index before its values are read.
                int previous = timeMachine.SortedRowIndexesToOriginalIndexes(previousIndex);

                parameter.GetFlowRateColumn(0).SetValue(rowIndex, parameter.GetFlowRateColumn(0).GetValue(previous));

                // Runs up to MaximumNumberOfPumps rather than the configured pump count. Together
                // with pump 0 above, this copies the columns for every possible pump.
                for (int i = 1; i < FlowGradientTableParameter.MaximumNumberOfPumps; i++)
                {
                    parameter.GetFlowRateColumn(i).SetValue(rowIndex, parameter.GetFlowRateColumn(i).GetValue(previous));
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Connects at construction, so the buttons respond as soon as the object exists.
        /// </summary>
        public FlowGradientTableButtonPresenter(FlowGradientTableDataPresenter dataPresenter, ITableButtonView buttonView, ITableView tableView)
        {
            Connect(dataPresenter, buttonView, tableView);
        }

        #endregion
    }
}
