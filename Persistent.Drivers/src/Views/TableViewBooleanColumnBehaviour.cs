/*
 * Adds check-box handling to a grid: a click on a check box ends the edit at once, and Return on a
 * check-box cell hands off to the shared cell-move logic of the base class. Both handlers are
 * hooked on construction and removed only in Dispose(true).
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    internal class TableViewBooleanColumnBehaviour : TableViewColumnBehaviour
    {
        // When single ckick is performed, declared edit
        private void mGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (mGrid.CurrentCell is DataGridViewCheckBoxCell)
            {
                // Commits the toggled value now instead of leaving the cell in edit mode until
                // focus moves.
                mGrid.EndEdit();
            }
        }

        // Enter key not respected when moving between CheckBox Cells ... why !
        private void mGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                if (mGrid.CurrentCell is DataGridViewCheckBoxCell)
                {
                    MoveToNextCellAfterKeyPress(e.KeyCode);
                }
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public TableViewBooleanColumnBehaviour(DataGridView grid)
            : base(grid)
        {
            mGrid.CellContentClick += new DataGridViewCellEventHandler(mGrid_CellContentClick);
            mGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(mGrid_PreviewKeyDown);
        }

        protected override void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                // A fresh delegate removes the earlier one because delegates compare equal by
                // target and method.
                mGrid.CellContentClick -= new DataGridViewCellEventHandler(mGrid_CellContentClick);
                mGrid.PreviewKeyDown -= new PreviewKeyDownEventHandler(mGrid_PreviewKeyDown);
                mGrid = null;
            }
        }
    }
}
