using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// Handles text cells: Enter navigation, Escape restore, and numeric-pad decimal separator
    /// replacement.
    /// </summary>
    internal class TableViewStringColumnBehaviour : TableViewColumnBehaviour
    {
        private void mGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridViewTextBoxEditingControl control = e.Control as DataGridViewTextBoxEditingControl;
            if (control != null)
            {
                // Remove any existing event handler from this control (to not handle the event twice)
                DisconnectControlEvents(control);
                // Connect some events to this new control
                control.Disposed += new EventHandler(control_Disposed);
                control.PreviewKeyDown += new PreviewKeyDownEventHandler(control_PreviewKeyDown);
                control.TextChanged += new EventHandler(control_TextChanged);

                // Text Handling of NumericalPad Decimal Separator
                mDecimalSeparator = new DecimalSeparatorManager(control);
                // A new manager is made for each editing session because the editing control and
                // column setting may differ per cell.
                mDecimalSeparator.SetNumericalPadDecimalSeparatorReplacement((mGrid.CurrentCell.OwningColumn.Tag as ColumnTag).NumericalPadDecimalSeparatorReplacement);
            }
        }

        /// <summary>
        /// Replacing the separator changes Text, which raises TextChanged again; the handler is
        /// detached first to avoid recursion.
        /// </summary>
        private void control_TextChanged(object sender, EventArgs e)
        {
            TextBox control = sender as TextBox;

            // Step #1 : Remove the event handler to not call it twice (mandatory)
            control.TextChanged -= new EventHandler(control_TextChanged);
            
            // Reattaching in finally keeps the handler in place even if the replacement throws.
            try
            {
                // Step #2 : Perform some actions
                mDecimalSeparator.ReplaceDecimalSeparatorIfNeeded();
            }
            finally
            {
                // Step #3 : Connect back the event handler (do not forget finally !)
                control.TextChanged += new EventHandler(control_TextChanged);
            }
        }

        private void DisconnectControlEvents(DataGridViewTextBoxEditingControl control)
        {
            control.Disposed -= new EventHandler(control_Disposed);
            control.PreviewKeyDown -= new PreviewKeyDownEventHandler(control_PreviewKeyDown);
            control.TextChanged -= new EventHandler(control_TextChanged);
        }

        private void control_Disposed(object sender, EventArgs e)
        {
            DataGridViewTextBoxEditingControl control = sender as DataGridViewTextBoxEditingControl;
            if (control != null)
            {
                DisconnectControlEvents(control);
            }
        }

        private void control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // The column index passed is one less than the grid column, so receivers get an
                // index that excludes the first column.
                EmitRestoreCell(mGrid.CurrentCell.ColumnIndex - 1, mGrid.CurrentCell.RowIndex);
                MoveToNextCellAfterKeyPress(e.KeyCode);
            }
            // Enter is also caught here because the text box consumes it before the grid's
            // PreviewKeyDown sees it while editing.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                MoveToNextCellAfterKeyPress(e.KeyCode);
            }
        }

        // In String Column Type I have to detect some "VK_RETURN" KeyPress in order to implement a "Full Keyboard Navigation",
        // This code is not here of Cell/TableViewEnumerationColumnBehaviour because of the Edition Control much more complex in this case
        private void mGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                // Restricted to text cells so checkbox cells are not moved twice when both
                // behaviours are attached.
                if (mGrid.CurrentCell is DataGridViewTextBoxCell)
                {
                    MoveToNextCellAfterKeyPress(e.KeyCode);
                }
            }
        }

        // declaration of DecimalSeparatorManager object
        private DecimalSeparatorManager mDecimalSeparator;

        // Let TableView Manage CurrentCell Restoring
        public event EventHandler<RestoreCellEventArgs> RestoreCell;
        /// <summary>
        /// Raised with no effect when nobody subscribes.
        /// </summary>
        private void EmitRestoreCell(Int32 columnIndex, Int32 rowIndex)
        {
            if (RestoreCell != null)
            {
                RestoreCell(this, new RestoreCellEventArgs(columnIndex, rowIndex));
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public TableViewStringColumnBehaviour(DataGridView grid) : base(grid)
        {
            mGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(mGrid_EditingControlShowing);
            mGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(mGrid_PreviewKeyDown);
        }

        protected override void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                mGrid.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(mGrid_EditingControlShowing);
                mGrid.PreviewKeyDown -= new PreviewKeyDownEventHandler(mGrid_PreviewKeyDown);
                mGrid = null;
            }
        }
    }
}
