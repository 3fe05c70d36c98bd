/*
 * Shows a hover tooltip over grid cells once the pointer rests for two seconds: each change of
 * pointer position hides the tip and restarts a 2000 ms timer. On tick a fresh ToolTip shows the
 * table description for column indexes of 0 or less, and the column's ColumnTag description
 * otherwise. The title and error icon come from listeners of CellErrorStatusNeeded, and each shown
 * tip is reported through ToolTipDisplayed. Positions are in the grid parent's coordinates, since
 * the tip is shown on the parent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// Read-only record of one displayed tooltip: title, text, icon and the parent-relative point
    /// it was shown at.
    /// </summary>
    public class ToolTipDisplayedEventArgs : EventArgs
    {
        public ToolTipDisplayedEventArgs(string title, string text, ToolTipIcon icon, Point location)
        {
            this.Title = title;
            this.Text = text;
            this.Icon = icon;
            this.Location = location;
        }

        public string Title { get; private set; }
        public string Text { get; private set; }
        public ToolTipIcon Icon { get; private set; }
        public Point Location { get; private set; }
    }

    internal class TableViewToolTip : IDisposable
    {
        public string TableDescription { get; set; }

        private DataGridView mGrid;
        /// <summary>
        /// Last tooltip anchor; a mouse move that gives the same point leaves the pending timer
        /// running.
        /// </summary>
        private Point mLastPosition = new Point(0, 0);

        private ToolTip mToolTip;
        /// <summary>
        /// Cell under the last anchor; -1 stands for a header row or column.
        /// </summary>
        private Int32 mLastColumnIndex = -1;
        private Int32 mLastRowIndex = -1;
        private Timer mTimer;

        public event EventHandler<CellErrorStatusNeededEventArgs> CellErrorStatusNeeded;

        public event EventHandler<ToolTipDisplayedEventArgs> ToolTipDisplayed;

        private void mGrid_MouseLeave(object sender, EventArgs e)
        {
            // Stopping the timer keeps a pending tip from appearing after the pointer has left.
            mToolTip.Hide(mGrid.Parent);
            mTimer.Stop();
        }

        private void mGridView_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            Point cellLocationOffset = GetCellLocation(e.ColumnIndex, e.RowIndex);
            cellLocationOffset.X += e.X;
            // The anchor is the pointer position in parent coordinates, moved 20 pixels down so
            // the tip sits below the cursor.
            cellLocationOffset.Y += e.Y + 20;

            if (mLastPosition != cellLocationOffset)
            {
                mLastPosition = cellLocationOffset;
                mLastColumnIndex = e.ColumnIndex;
                mLastRowIndex = e.RowIndex;

                // Hide Toolip
                mToolTip.Hide(mGrid.Parent);
                // BackUp timer
                mTimer.Stop();
                // Restart Backup Timer
                mTimer.Start();
            }
        }

        /// <summary>
        /// Sums header width and visible column widths, and header height plus row heights, less
        /// scrolled-off content and relative to the grid's parent; e.g. unscrolled at the parent's
        /// origin, headers 40, columns 100 and 80 put column 2 at x 220.
        /// </summary>
        private Point GetCellLocation(Int32 columnIndex, Int32 rowIndex)
        {
            Int32 xLocation = 0;
            Int32 yLocation = 0;

            if (columnIndex >= 0)
            {
                if (mGrid.RowHeadersVisible)
                {
                    xLocation += mGrid.RowHeadersWidth;
                }

                for (Int32 i = 0; i < columnIndex; i++)
                {
                    if (mGrid.Columns[i].Visible)
                    {
                        xLocation += mGrid.Columns[i].Width;
                    }
                }
                xLocation -= mGrid.HorizontalScrollingOffset;
            }

            if (rowIndex >= 0)
            {
                yLocation += mGrid.ColumnHeadersHeight;

                // Rows scrolled off the top are not summed; e.g. with first displayed row 5, row 7
                // adds the heights of rows 5 and 6. Math.Max guards against -1 when no row is
                // displayed, and a row above the first displayed one gets just the header height.
                for (Int32 i = Math.Max(0, mGrid.FirstDisplayedScrollingRowIndex); i < rowIndex; i++)
                {
                    yLocation += mGrid.Rows[i].Height;
                }
            }

            return new Point(xLocation + mGrid.Left, yLocation + mGrid.Top);
        }

        private void mToolTipTimer_Tick(object sender, EventArgs e)
        {
            // Need to stop the timer and pop up Tool Tip
            mTimer.Stop();
            // Replaced rather than reused so the title and icon of the last tip do not carry over;
            // the new instance is not added to the components container.
            mToolTip.Dispose();
            mToolTip = new ToolTip();
            mToolTip.InitialDelay = 2000;


            // Negative indexes pass this check, so header cells still get a tip.
            if ((mLastColumnIndex < mGrid.Columns.Count) && (mLastRowIndex < mGrid.Rows.Count))
            {
                string ToolTipText;
                if (mLastColumnIndex <= 0) // This includes the index column
                {
                    ToolTipText = this.TableDescription;
                }
                else
                {
                    DataGridViewColumn column = mGrid.Columns[mLastColumnIndex];
                    // Every column after index 0 must carry a ColumnTag in its Tag.
                    ToolTipText = (column.Tag as ColumnTag).Description;
                }

                // Set ToolTip parameters
                mToolTip.ToolTipTitle = GetErrorIfAny(mLastColumnIndex, mLastRowIndex);
                if (!string.IsNullOrEmpty(mToolTip.ToolTipTitle))
                {
                    mToolTip.ToolTipIcon = ToolTipIcon.Error; //!!! Don't forget, it has to be set after the ToolTipTitle set (!!!)
                }

                // Display Set-up ToolTop
                mToolTip.Show(ToolTipText, mGrid.Parent, mLastPosition, 5000);

                // Reports the values actually shown, including the icon, which stays at its
                // default when there is no error.
                EmitToolTipDisplayed(mToolTip.ToolTipTitle, ToolTipText, mToolTip.ToolTipIcon, mLastPosition);
            }
        }

        /// <summary>
        /// Asks listeners for the cell's error; returns null when nobody listens or the cell has no
        /// error, which leaves the tip without a title.
        /// </summary>
        private string GetErrorIfAny(Int32 columnIndex, Int32 rowIndex)
        {
            if (CellErrorStatusNeeded != null)
            {
                CellErrorStatusNeededEventArgs args = new CellErrorStatusNeededEventArgs(columnIndex, rowIndex);
                CellErrorStatusNeeded(this, args);
                if (args.Error)
                {
                    return args.ErrorMessage;
                }
            }
            return null;
        }

        private void EmitToolTipDisplayed(string Title, string Text, ToolTipIcon icon, Point location)
        {
            if (ToolTipDisplayed != null)
            {
                ToolTipDisplayed(this, new ToolTipDisplayedEventArgs(Title, Text, icon, location));
            }
        }

        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        public TableViewToolTip(DataGridView grid, IContainer components)
        {
            mGrid = grid;
            mToolTip = new ToolTip(components);
            mToolTip.InitialDelay = 2000;
            mTimer = new Timer();
            mTimer.Interval = 2000;
            mTimer.Tick += new EventHandler(mToolTipTimer_Tick);
            mGrid.CellMouseMove += new DataGridViewCellMouseEventHandler(mGridView_CellMouseMove);
            mGrid.MouseLeave += new EventHandler(mGrid_MouseLeave);
        }

        #region Dispose
        ~TableViewToolTip()
        {
            Dispose(false);
        }

        /// <summary>
        /// Shows a tip for a cell at once: the simulated move at offset 0,0 sets the anchor and
        /// indexes, then the direct tick stops the timer it started and displays with no two-second
        /// wait.
        /// </summary>
        public void DisplayToolTip(Int32 columnIndex, Int32 rowIndex)
        {
            mGridView_CellMouseMove(mGrid, new DataGridViewCellMouseEventArgs(columnIndex, rowIndex, 0, 0, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0)));
            mToolTipTimer_Tick(this, new EventArgs());
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed path unhooks grid events and disposes the timer and tooltip; the
        /// finalizer's false call does nothing.
        /// </summary>
        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                mGrid.CellMouseMove -= new DataGridViewCellMouseEventHandler(mGridView_CellMouseMove);
                mGrid.MouseLeave -= new EventHandler(mGrid_MouseLeave);
                if (mTimer != null)
                {
                    mTimer.Dispose();
                }
                if (mToolTip != null)
                {
                    mToolTip.Dispose();
                }
            }
        }
        #endregion
    }
}
