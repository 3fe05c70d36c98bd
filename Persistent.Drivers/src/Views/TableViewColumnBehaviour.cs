/*
 * Base for per-column-type grid behaviours: holds the grid they hook and provides the deferred
 * move of the current cell after a navigation key. It fixes the dispose pattern so subclasses only
 * implement Dispose(bool) to unhook their events. The finalizer passes false, so subclasses unhook
 * nothing on that path.
 */
using System;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    internal abstract class TableViewColumnBehaviour : IDisposable
    {
        protected DataGridView mGrid;

        public TableViewColumnBehaviour(DataGridView grid)
        {
            mGrid = grid;
        }

        /// <summary>
        /// Escape on any row but the last moves down one row; on the last of several rows the cell
        /// wraps to row 0 of the same column; with a single row it moves right to the next visible
        /// column. Each move is posted with BeginInvoke so it runs after the grid finishes handling
        /// the key.
        /// </summary>
        protected void MoveToNextCellAfterKeyPress(Keys keyCode)
        {
            if ((mGrid.CurrentCell.RowIndex < (mGrid.RowCount - 1)) && (keyCode == Keys.Escape))
            {
                mGrid.BeginInvoke(new MoveCurrentCell(() => { mGrid.CurrentCell = mGrid.Rows[GetBottomCellIndex()].Cells[mGrid.CurrentCell.ColumnIndex]; }));
            }
            else if ((mGrid.CurrentCell.RowIndex == (mGrid.RowCount - 1)) && (mGrid.RowCount > 1))
            {
                mGrid.BeginInvoke(new MoveCurrentCell(() => { mGrid.CurrentCell = mGrid.Rows[0].Cells[mGrid.CurrentCell.ColumnIndex]; }));
            }
            else if (mGrid.RowCount == 1)
            {
                mGrid.BeginInvoke(new MoveCurrentCell(() => { mGrid.CurrentCell = mGrid.Rows[0].Cells[GetRightCellIndex()]; }));
            }
        }

        private Int32 GetRightCellIndex()
        {
            int retIndex = mGrid.CurrentCell.ColumnIndex + 1;

            while ((retIndex < mGrid.ColumnCount) && (mGrid.Columns[retIndex].Visible == false))
            {
                retIndex++;
            }

            // Past the last column the index wraps to 1, so a wrap never lands on column 0; e.g. 4
            // columns, current 2, column 3 hidden: 3, then 4, then 1.
            if (retIndex >= mGrid.ColumnCount)
            {
                retIndex = 1;
            }
            return retIndex;
        }

        private Int32 GetBottomCellIndex()
        {
            if (mGrid.CurrentCell.RowIndex >= (mGrid.RowCount - 1))
            {
                return 0;
            }
            return mGrid.CurrentCell.RowIndex + 1;
        }

        #region Dispose
        ~TableViewColumnBehaviour()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected abstract void Dispose(bool cleanManaged);
        #endregion
        private delegate void MoveCurrentCell();
    }
}
