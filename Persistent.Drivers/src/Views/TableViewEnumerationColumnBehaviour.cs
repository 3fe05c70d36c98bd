/*
 * Makes combo-box cells commit a choice as soon as it is selected and sends Return to the shared
 * cell move. Each time the grid shows its combo editing control, handlers are attached to that
 * control. They are removed when the control is disposed, when a new showing re-attaches them, or
 * when this behaviour is disposed.
 */
using System;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    internal class TableViewEnumerationColumnBehaviour : TableViewColumnBehaviour
    {
        private void mGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only combo editing controls are hooked; text and other editors give null here and
            // are ignored.
            DataGridViewComboBoxEditingControl control = e.Control as DataGridViewComboBoxEditingControl;
            if (control != null)
            {
                // Remove any existing event handler from this control (to not handle the event twice)
                DisconnectControlEvents(control);
                // Connect some events to this new control
                control.SelectedValueChanged += new EventHandler(control_SelectedValueChanged);
                control.Disposed += new EventHandler(control_Disposed);
                control.PreviewKeyDown += new PreviewKeyDownEventHandler(control_PreviewKeyDown);
            }
        }

        private void control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                MoveToNextCellAfterKeyPress(e.KeyCode);
            }
        }

        /// <summary>
        /// Removing a handler that isn't attached does nothing, so this can run before the first
        /// attach.
        /// </summary>
        private void DisconnectControlEvents(DataGridViewComboBoxEditingControl control)
        {
            control.SelectedValueChanged -= new EventHandler(control_SelectedValueChanged);
            control.Disposed -= new EventHandler(control_Disposed);
            control.PreviewKeyDown -= new PreviewKeyDownEventHandler(control_PreviewKeyDown);
        }

        private void control_Disposed(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl control = sender as DataGridViewComboBoxEditingControl;
            if (control != null)
            {
                // Unhooking on disposal stops the disposed control from keeping references to this
                // behaviour's handlers.
                DisconnectControlEvents(control);
            }
        }

        private void control_SelectedValueChanged(object sender, EventArgs e)
        {
            // EndEdit is posted rather than called, so the combo box finishes its selection change
            // before the grid commits the new value and leaves edit mode.
            mGrid.BeginInvoke(new EndEdit(() => { mGrid.EndEdit(); }));
        }

        public TableViewEnumerationColumnBehaviour(DataGridView grid) : base(grid)
        {
            mGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(mGrid_EditingControlShowing);
        }

        protected override void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                // Handlers on a live editing control are detached along with the grid hook.
                DataGridViewComboBoxEditingControl control = mGrid.EditingControl as DataGridViewComboBoxEditingControl;
                if (control != null)
                {
                    DisconnectControlEvents(control);
                }
                mGrid.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(mGrid_EditingControlShowing);
                mGrid = null;
            }
        }

        private delegate void EndEdit();
    }
}
