/*
 * Drives a table sorting machine for a grid and keeps the current cell on the same data row across
 * re-sorts. TriggerTimedRefresh starts a one-shot 200 ms timer. On tick, a dirty machine is
 * updated and the grid redrawn only while no mouse button is held and no combo drop-down is open;
 * otherwise the timer restarts and retries. The index methods translate between the sorted order
 * shown and the original data order, and return the index unchanged when no machine is set.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Persistent.Drivers.Presenters;

namespace Persistent.Drivers.Views
{
    internal class TableViewSortingMachineController : IDisposable
    {
        // View
        private DataGridView mGridView;

        // SortingMachine
        private ITableSortingMachine mSortingMachine;

        // SortingMachineUpdate
        private Timer mTimer;

        private void mTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first means each start yields at most one tick.
            mTimer.Stop();

            // Only perform update if SortingMachine is dirty
            if ((mSortingMachine != null) && (mSortingMachine.IsDirty()))
            {
                // If CanBeRefreshed : OK
                if (CanBeRefreshedNow())
                {
                    // The cell is saved as an original row index before Update and mapped back to
                    // a sorted index after. E.g. original row 7 shown at sorted row 3 that
                    // re-sorts to sorted row 1 is current again at row 1.
                    int currentRow = 0;
                    int currentColumn = 0;

                    // Store <CurrentCell>
                    StoreCurrentCell(out currentRow, out currentColumn);

                    // CanBeRefreshed : Call SortingMachine.Update()
                    mSortingMachine.Update();

                    // Update Grid to reflet Update
                    mGridView.Refresh();

                    // Restore <CurrentCell> : Sure (it will work)
                    RestoreCurrentCell(currentRow, currentColumn);
                }
                else // If CanBeRefreshed : No => Wait
                {
                    // Retrigger Timer
                    mTimer.Start();
                }
            }
        }

        private bool CanBeRefreshedNow()
        {
            DataGridViewComboBoxEditingControl control = mGridView.EditingControl as DataGridViewComboBoxEditingControl;

            // A held button or open drop-down means the user is mid-interaction, so re-sorting
            // rows under them is put off.
            return ((Control.MouseButtons == MouseButtons.None) && ((control == null) || (control.DroppedDown == false)));
        }

        private void RestoreCurrentCell(Int32 currentRow, Int32 currentColumn)
        {
            // -1 means no cell was current, so nothing is restored.
            if (currentRow >= 0)
            {
                mGridView.CurrentCell = mGridView.Rows[OriginalToSortedRowIndex(currentRow)].Cells[currentColumn];
            }
        }

        private void StoreCurrentCell(out Int32 currentRow, out Int32 currentColumn)
        {
            DataGridViewCell cell = mGridView.CurrentCell;
            currentRow = -1;
            currentColumn = -1;

            if (cell != null)
            {
                currentRow = SortedToOriginalRowIndex(cell.RowIndex);
                currentColumn = cell.ColumnIndex;
            }
        }

        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        internal TableViewSortingMachineController(DataGridView gridView, ITableSortingMachine sortingMachine)
        {
            // View
            mGridView = gridView;

            // SortingMachine
            mSortingMachine = sortingMachine;

            // SortingMachineUpdate
            mTimer = new Timer();
            mTimer.Interval = 200; // Note: We need a quick update timer, otherwise the switching of the cell focus is not good enough
            // Hooked before the direct tick call below, so if that first run finds the grid busy,
            // its retry start reaches this handler.
            mTimer.Tick += new EventHandler(mTimer_Tick);

            // Start the SortingMachine (triggers a grid refresh)
            mTimer_Tick(this, null);
        }

        internal void TriggerTimedRefresh()
        {
            if (mSortingMachine != null)
            {
                mTimer.Start();
            }
        }

        internal void Update()
        {
            if (mSortingMachine != null)
            {
                // Unlike the timed path, this updates at once, with no busy check, redraw or
                // current-cell restore.
                mSortingMachine.Update();
            }
        }

        internal Int32 SortedToOriginalRowIndex(Int32 rowIndex)
        {
            if (mSortingMachine != null)
            {
                return (mSortingMachine.SortedRowIndexesToOriginalIndexes(rowIndex));
            }
            return rowIndex;
        }

        internal Int32 OriginalToSortedRowIndex(Int32 rowIndex)
        {
            if (mSortingMachine != null)
            {
                return mSortingMachine.OriginalRowIndexToSortedIndex(rowIndex);
            }
            return rowIndex;
        }

        internal Boolean IsSortedColumn(Int32 columnIndex)
        {
            return ((mSortingMachine != null) && (mSortingMachine.IsSortedColumn(columnIndex)));
        }

        public void Dispose()
        {
            mGridView = null;
            // Unhooks and disposes the timer and disposes the sorting machine, which this
            // controller therefore owns.
            mTimer.Tick -= new EventHandler(mTimer_Tick);
            mTimer.Dispose();
            if (mSortingMachine != null)
            {
                mSortingMachine.Dispose();
            }
            GC.SuppressFinalize(this);
        }
    }
}
