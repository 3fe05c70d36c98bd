using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;


namespace Persistent.Drivers.Views
{
    //*********************************************************
    /// <summary>
    /// It is the class which inherits DataGridView. 
    /// It has the extended function to be testable.
    /// </summary>
    public class TestableDataGridView : DataGridView
    {
        /// <summary>
        /// Gets the cell coordinates.
        /// </summary>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <returns></returns>
        public Point GetCellCoordinates(int columnIndex, int rowIndex)
        {
            // Coordinates are relative to the grid's client area and ignore scrolling, so they
            // only match the drawn cell while rows and columns above and left of it are not
            // scrolled out of view. A negative index yields 0 on that axis, which addresses the
            // header row or header column.
            int screenCoordinateX = 0;
            if (columnIndex >= 0)
            {
                // The row header strip sits left of the first column, so it shifts every cell's X;
                // for example, a header of 41 plus columns of 100 and 80 puts column 2 at X = 221.
                if (this.RowHeadersVisible)
                    screenCoordinateX += this.RowHeadersWidth;
                for (int columnIndexIncrement = 0;
                    columnIndexIncrement < columnIndex;
                    columnIndexIncrement++)
                {
                    // Hidden columns still add their width here, so the result drifts from the
                    // drawn layout if any earlier column is invisible.
                    screenCoordinateX += this.Columns[columnIndexIncrement].Width;
                }
            }

            int screenCoordinateY = 0;
            if (rowIndex >= 0)
            {
                // The column header strip sits above the first row; for example, a header of 23
                // plus two rows of 22 puts row 2 at Y = 67.
                if (this.ColumnHeadersVisible)
                    screenCoordinateY += this.ColumnHeadersHeight;
                for (int rowIndexIncrement = 0;
                    rowIndexIncrement < rowIndex;
                    rowIndexIncrement++)
                {
                    screenCoordinateY += this.Rows[rowIndexIncrement].Height;
                }
            }

            return new Point(screenCoordinateX, screenCoordinateY);
        }


        /// <summary>
        /// Raises the protected handlers directly instead of sending window messages, so no real
        /// cursor or focus change happens; the order enter, down, click, up follows a real click.
        /// </summary>
        public void SimulateClick(MouseButtons button, int abscissa, int ordinate)
        {
            OnMouseEnter(new EventArgs());
            OnMouseDown(new MouseEventArgs(button, 1, abscissa, ordinate, 0));
            OnMouseClick(new MouseEventArgs(button, 1, abscissa, ordinate, 0));
            OnMouseUp(new MouseEventArgs(button, 1, abscissa, ordinate, 0));
        }

        /// <summary>
        /// Both indexes must be valid (0 or more), because Columns and Rows are indexed directly.
        /// </summary>
        public void SimulateCellCenterClick(MouseButtons button, int columnIndex, int rowIndex)
        {
            Point cellCoordinates = GetCellCoordinates(columnIndex, rowIndex);
            // Aims at the middle of the cell; for example, a 100 by 22 cell at (221, 67) is
            // clicked at (271, 78).
            cellCoordinates.X += Columns[columnIndex].Width / 2;
            cellCoordinates.Y += Rows[rowIndex].Height / 2;

            SimulateClick(button, cellCoordinates.X, cellCoordinates.Y);
        }

        /// <summary>
        /// Simulates the key pressing.
        /// </summary>
        /// <param name="keyData">The key data.</param>
        /// <exception cref="System.Security.SecurityException">
        /// LinkDemand on method System.Windows.Forms.DataGridView.OnPreviewKeyDown(System.Windows.Forms.PreviewKeyDownEventArgs) and all derived methods (called by OnKeyDown(KeyEventArgs e)) from caller.
        /// </exception>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public void SimulateKeyPress(Keys keyData)
        {
            OnPreviewKeyDown(new PreviewKeyDownEventArgs(keyData));
            OnKeyDown(new KeyEventArgs(keyData));
            // The cast keeps only the low 16 bits of the key code, so modifier flags are dropped
            // and the character is the raw code, not the character the key would type.
            OnKeyPress(new KeyPressEventArgs((char)keyData));
            OnKeyUp(new KeyEventArgs(keyData));
        }

        /// <summary>
        /// Simulates the mouse moving.
        /// </summary>
        /// <param name="abscissa">The abscissa.</param>
        /// <param name="ordinate">The ordinate.</param>
        public void SimulateMouseMove(int abscissa, int ordinate)
        {
            OnMouseEnter(new EventArgs());
            OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, abscissa, ordinate, 0));
        }

        /// <summary>
        /// Simulates the mouse movement into cell.
        /// </summary>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="rowIndex">Index of the row.</param>
        public void SimulateMouseMoveInCell(int columnIndex, int rowIndex)
        {
            Point cellCoordinates = GetCellCoordinates(columnIndex, rowIndex);
            // A negative row index targets the column header, so the header height gives the
            // vertical middle; the column index must still be valid.
            if (rowIndex < 0)
                cellCoordinates.Y += ColumnHeadersHeight / 2;
            else
                cellCoordinates.Y += Rows[rowIndex].Height / 2;
            cellCoordinates.X += Columns[columnIndex].Width / 2;

            SimulateMouseMove(cellCoordinates.X, cellCoordinates.Y);
        }

        /// <summary>
        /// Simulates the set current cell.
        /// </summary>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="rowIndex">Index of the row.</param>
        public void SimulateSetCurrentCell(int columnIndex, int rowIndex)
        {
            CurrentCell = Rows[rowIndex].Cells[columnIndex];
        }

        /// <summary>
        /// Simulates the type text and press enter.
        /// </summary>
        /// <param name="columnIndex">Index of the column.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="text">The text.</param>
        public void SimulateTypeTextAndPressEnter(int columnIndex, int rowIndex, string text)
        {
            // The click below must open the cell editor; EditingControl is null unless editing
            // actually started, and then the text is not set.
            this.Focus();
            SimulateCellCenterClick(MouseButtons.Left, columnIndex, rowIndex);

            var textBoxEditingControl = EditingControl as DataGridViewTextBoxEditingControl;
            if (textBoxEditingControl != null)
                textBoxEditingControl.Text = text;

            // Return commits the edit; DoEvents then lets the queued messages run before the
            // caller checks the result.
            SimulateKeyPress(Keys.Return);
            Application.DoEvents();
        }

    }
}
