/*
 * Wraps a virtual-mode DataGridView so that listeners of its events supply every cell value, error
 * state and enabled/read-only state, rather than the grid storing data. Grid column 0 is a frozen
 * line-number column, so every public method and event uses model column indexes one lower than
 * the grid's. Row indexes pass through the sorting controller to convert between displayed order
 * and original order. When the grid asks for values or error text, the handlers raise the matching
 * events, then colour and lock each cell from the combined cell, column and grid state; edits come
 * back as CellValueChanged. Grid selection changes become row and cell selection events, and row
 * events are skipped when the sorted set of selected rows has not changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Persistent.Drivers.Presenters;
using System.Drawing;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Persistent.Drivers.Views
{
    [ToolboxBitmap(typeof(DataGridView))]
    public class TableView : UserControl, ITableView, IView
    {
        /// <summary>
        /// Asks for error status through CellErrorStatusNeeded in grid coordinates; the handler
        /// below converts them to model coordinates before forwarding.
        /// </summary>
        private TableViewToolTip mToolTip;
        private TableViewStringColumnBehaviour mStringColumnBehaviour;
        private TableViewBooleanColumnBehaviour mBooleanColumnBehaviour;
        private TableViewEnumerationColumnBehaviour mEnumerationColumnBehaviour;
        /// <summary>
        /// Layouts are indexed by model column: entry 0 applies to grid column 1, because AddColumn
        /// subtracts one from the grid index.
        /// </summary>
        private Collection<ColumnLayout> mColumnsLayout = new Collection<ColumnLayout>();
        /// <summary>
        /// Per-column background colours, also indexed by model column; columns beyond the end of
        /// this collection fall back to Color.Empty in SetCellEnabledStatus.
        /// </summary>
        private Collection<Color> mColumnsColor = new Collection<Color>();
        /// <summary>
        /// Last row selection that was emitted, in original row order and sorted ascending. It
        /// starts empty, so a first empty selection raises no event but any non-empty one does.
        /// </summary>
        private int[] mLastRowSelection = new int[0];
        /// <summary>
        /// Converts row indexes between displayed (sorted) order and original order; replaced
        /// wholesale by SetSortingMachine.
        /// </summary>
        private TableViewSortingMachineController mSortingMachine;
        /// <summary>
        /// True between MouseDown and MouseUp on the grid, so SelectionChanged can tell
        /// mouse-driven selection apart from selection changed by keyboard or code.
        /// </summary>
        private bool mButtonIsDown;

        public TableView()
        {
            // InitializeComponent never creates the container, so it is made here; the tool tip
            // needs it, and Dispose only releases the helpers when it is non-null.
            InitializeComponent();

            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }

            RemoveSelectionOnGridLeave = true;

            // The controller starts with no sorting machine until SetSortingMachine supplies one.
            mSortingMachine = new TableViewSortingMachineController(mGridView, null);
            mToolTip = new TableViewToolTip(mGridView, components);
            // Both subscriptions are removed again in Dispose before the helpers are disposed.
            mToolTip.CellErrorStatusNeeded += new EventHandler<CellErrorStatusNeededEventArgs>(mToolTip_CellErrorStatusNeeded);
            mStringColumnBehaviour = new TableViewStringColumnBehaviour(mGridView);
            mStringColumnBehaviour.RestoreCell += new EventHandler<RestoreCellEventArgs>(mStringColumnBehaviour_RestoreCell);
            mBooleanColumnBehaviour = new TableViewBooleanColumnBehaviour(mGridView);
            mEnumerationColumnBehaviour = new TableViewEnumerationColumnBehaviour(mGridView);
        }

        #region Emitters

        /// <summary>
        /// Receives a model column index and a view row; the row is mapped to original order before
        /// listeners see it. Nothing is raised, and no re-sort is scheduled, when there are no
        /// listeners.
        /// </summary>
        private void EmitCellValueChanged(int columnIndex, int rowIndex, string value)
        {
            if (CellValueChanged != null)
            {
                CellValueChanged(this, new CellValueChangedEventArgs(columnIndex, ViewToOriginalRow(rowIndex), value));

                // A new value in the sorted column can move the row, so a timed re-sort is
                // requested instead of sorting on every keystroke.
                if(mSortingMachine.IsSortedColumn(columnIndex))
                {
                    // We update the sorting machine, those cells values have changed
                    mSortingMachine.TriggerTimedRefresh();
                }
            }
        }

        /// <summary>
        /// Returns null when nobody listens, which callers treat as an empty cell.
        /// </summary>
        private void EmitCellValueNeeded(int columnIndex, int rowIndex, out string value)
        {
            value = null;

            if (CellValueNeeded != null)
            {
                CellValueNeededEventArgs c = new CellValueNeededEventArgs(columnIndex, ViewToOriginalRow(rowIndex));
                CellValueNeeded(this, c);
                value = c.Value;
            }
        }

        /// <summary>
        /// Defaults to no error and a null message when there is no listener.
        /// </summary>
        private void EmitCellErrorStatusNeeded(int columnIndex, int rowIndex, out bool error, out string errorMessage)
        {
            error = false;
            errorMessage = null;

            if (CellErrorStatusNeeded != null)
            {
                CellErrorStatusNeededEventArgs c = new CellErrorStatusNeededEventArgs(columnIndex, ViewToOriginalRow(rowIndex));
                CellErrorStatusNeeded(this, c);
                error = c.Error;
                errorMessage = c.ErrorMessage;
            }
        }

        /// <summary>
        /// Defaults to enabled and editable when there is no listener, so cells with no presenter
        /// behave as normal editable cells.
        /// </summary>
        private void EmitCellStatusNeeded(int columnIndex, int rowIndex, out bool enabled, out bool isReadOnly)
        {
            enabled = true;
            isReadOnly = false;

            if (CellStatusNeeded != null)
            {
                CellStatusNeededEventArgs c = new CellStatusNeededEventArgs(columnIndex, ViewToOriginalRow(rowIndex));
                CellStatusNeeded(this, c);
                enabled = c.Enabled;
                isReadOnly = c.ReadOnly;
            }
        }

        /// <summary>
        /// A null return means no listener; IsValid treats it the same as an empty list and reports
        /// the table as valid.
        /// </summary>
        private ReadOnlyCollection<CellEventArgs> EmitHasErrorsOrEmptyCells()
        {
            if (HasErrorsOrEmptyCells != null)
            {
                HasErrorsOrEmptyCellsEventArgs c = new HasErrorsOrEmptyCellsEventArgs();
                HasErrorsOrEmptyCells(this, c);
                return c.CellsInErrorOrEmpty;
            }

            return null;
        }

        /// <summary>
        /// Compares the new sorted selection with the last emitted one element by element. For
        /// example, last [1,3] and now [1,4] emits; [1,3] again does not. Different lengths always
        /// emit.
        /// </summary>
        private void EmitRowSelectionChanged()
        {
            if (RowSelectionChanged != null)
            {
                int[] selectedRows = GetSelectedRows();
                bool emitRows = true;

                if (selectedRows.Length == mLastRowSelection.Length)
                {
                    emitRows = false;

                    for (int i = 0; i < mLastRowSelection.Length; ++i)
                    {
                        if (selectedRows[i] != mLastRowSelection[i])
                        {
                            emitRows = true;
                        }
                    }
                }

                if (emitRows)
                {
                    RowSelectionChangedEventArgs e = new RowSelectionChangedEventArgs();
                    e.SetRowSelection(selectedRows);
                    RowSelectionChanged(this, e);

                    // Stored only when emitted, so the comparison is always against what listeners
                    // last received.
                    mLastRowSelection = selectedRows;
                }
            }
        }

        private void EmitCellSelectionChanged()
        {
            if (CellSelectionChanged != null)
            {
                CellSelectionChanged(this, new CellListEventArgs(GetSelectedCells()));
            }
        }

        #endregion

        /// <summary>
        /// Columns need no extra set-up; per-column state lives in the ColumnTag that AddColumn
        /// attaches.
        /// </summary>
        private static DataGridViewTextBoxColumn NewStringColumn()
        {
            DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();

            return c;
        }

        private static DataGridViewCheckBoxColumn NewBooleanColumn()
        {
            DataGridViewCheckBoxColumn c = new DataGridViewCheckBoxColumn();

            return c;
        }

        private static DataGridViewComboBoxColumn NewEnumerationColumn()
        {
            DataGridViewComboBoxColumn c = new DataGridViewComboBoxColumn();
            // Shows the drop-down button at all times; the styling methods later switch it off for
            // disabled or read-only cells.
            c.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;

            return c;
        }

        #region mGridView events

        /// <summary>
        /// Column 0 shows the 1-based view row, so numbering follows the displayed order, not the
        /// original order: view row 0 shows "1" whatever original row sits there.
        /// </summary>
        private void mGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if(e.ColumnIndex == 0)
            {
                e.Value = string.Format(CultureInfo.CurrentCulture, "{0}", (e.RowIndex + 1));
            }
            else
            {
                UpdateCellValue(e);
            }
        }

        /// <summary>
        /// The error text itself is never set; this event is used as a per-cell hook to restyle the
        /// cell each time the grid asks for its error text. Column 0 has no ColumnTag and is
        /// skipped.
        /// </summary>
        private void mGridView_CellErrorTextNeeded(object sender, DataGridViewCellErrorTextNeededEventArgs e)
        {
            if(e.ColumnIndex > 0)
            {
                UpdateCellStatus(e.ColumnIndex, e.RowIndex);
            }
        }

        /// <summary>
        /// Text values are passed through unchanged. A checkbox cell with a non-null value becomes
        /// true only when the text equals the column's TrueValue: with TrueValue "Yes", "Yes" gives
        /// true and "No" gives false.
        /// </summary>
        private void UpdateCellValue(DataGridViewCellValueEventArgs e)
        {
            string value;
            EmitCellValueNeeded(e.ColumnIndex - 1, e.RowIndex, out value);
            bool empty = value == null;

            // A null value is left as null even in checkbox columns, so an empty boolean cell gets
            // no checked state.
            if (mGridView.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn && !empty)
            {
                DataGridViewCheckBoxColumn checkBoxColumn = mGridView.Columns[e.ColumnIndex]
                    as DataGridViewCheckBoxColumn;
                e.Value = value == (string)checkBoxColumn.TrueValue;
            }
            else
            {
                e.Value = value;
            }
        }

        /// <summary>
        /// Takes a grid column index and view row, and gathers value, error and status from
        /// listeners using the model column (grid index minus one).
        /// </summary>
        private void UpdateCellStatus(int columnIndex, int rowIndex)
        {
            string value;
            EmitCellValueNeeded(columnIndex - 1, rowIndex, out value);
            bool error;
            string errorMessage;
            EmitCellErrorStatusNeeded(columnIndex - 1, rowIndex, out error, out errorMessage);
            bool enabled, isReadOnly;
            EmitCellStatusNeeded(columnIndex - 1, rowIndex, out enabled, out isReadOnly);
            bool empty = value == null;

            // Requires a ColumnTag on the owning column, which every column added by AddColumn
            // has; column 0 is excluded by the callers' index checks.
            DataGridViewCell cell = mGridView.Rows[rowIndex].Cells[columnIndex];

            // Disabled if column not enabled or grid not enabled
            ColumnTag tag = cell.OwningColumn.Tag as ColumnTag;
            enabled = enabled && tag.Enabled && mGridView.Enabled;
            
            // ReadOnly if column readOnly or grid readOnly
            isReadOnly = isReadOnly || tag.ReadOnly || mGridView.ReadOnly;
            // An empty value counts as an error, so cells the model has not filled are highlighted
            // like invalid ones.
            SetCellStatus(cell, enabled, isReadOnly, error || empty);
        }

        private void mGridView_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            // The pushed value is cast to string, so this relies on edited values reaching the
            // grid as text.
            EmitCellValueChanged(e.ColumnIndex - 1, e.RowIndex, (string)e.Value);
        }

        private void mGridView_MouseDown(object sender, MouseEventArgs e)
        {
            mButtonIsDown = true;
        }

        private void mGridView_MouseUp(object sender, MouseEventArgs e)
        {
            mButtonIsDown = false;
        }

        /// <summary>
        /// While the mouse button is down, the handler adjusts the selection itself, so it
        /// unsubscribes to stop its own changes from re-entering it; the finally block always
        /// restores the subscription.
        /// </summary>
        private void mGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (mButtonIsDown)
            {
                // Don't trigger the select all action while dragging
                mGridView.SelectionChanged -= mGridView_SelectionChanged;

                try
                {
                    if (!ReadOnlyState)
                    {
                        // When we have not left complete rows selected
                        foreach (DataGridViewCell cell in mGridView.SelectedCells)
                        {
                            // A selected cell in column 0 pulls its whole row into the selection,
                            // so clicking or dragging over line numbers selects full rows.
                            if (cell.ColumnIndex == 0 && !mGridView.SelectedRows.Contains(cell.OwningRow))
                            {
                                // select the complete row
                                cell.OwningRow.Selected = true;
                            }
                        }
                    }
                    else
                    {
                        // deselect current cell in read only mode
                        mGridView.CurrentCell.Selected = false;
                    }
                }
                finally
                {
                    mGridView.SelectionChanged += mGridView_SelectionChanged;
                }

                // On a mouse-driven change the cell event goes out before the row event; in the
                // other branch the order is reversed.
                EmitCellSelectionChanged();
                EmitRowSelectionChanged();
            }
            else
            {
                EmitRowSelectionChanged();
                EmitCellSelectionChanged();
            }
        }

        /// <summary>
        /// Unselect the current cell
        /// </summary>
        private void mGridView_Leave(object sender, EventArgs e)
        {
            // Row header & views without selection support don't have current cell
            if (mGridView.CurrentCell != null)
            {
                // Avoid duplication of this code when traveling through the grid
                if (RemoveSelectionOnGridLeave)
                {
                    // With RemoveSelectionOnGridLeave false the current cell keeps its selection
                    // highlight after focus leaves the grid.
                    mGridView.CurrentCell.Selected = false;
                }
            }
        }

        #endregion

        #region mToolTip Events

        /// <summary>
        /// Works in grid coordinates: the line-number column and the header row (row index -1)
        /// never report an error.
        /// </summary>
        private void mToolTip_CellErrorStatusNeeded(object sender, CellErrorStatusNeededEventArgs e)
        {
            if( e.ColumnIndex > 0 &&
                e.RowIndex >= 0)
            {
                bool error;
                string errorMessage;
                EmitCellErrorStatusNeeded(e.ColumnIndex - 1, e.RowIndex, out error, out errorMessage);
                e.Error = error;
                e.ErrorMessage = errorMessage;
            }
        }

        #endregion

        #region mStringColumnBehaviour events

        /// <summary>
        /// Only the row is converted to original order here; the column index is forwarded as the
        /// behaviour reported it.
        /// </summary>
        private void mStringColumnBehaviour_RestoreCell(object sender, RestoreCellEventArgs e)
        {
            if(RestoreCell != null)
                RestoreCell(this, new RestoreCellEventArgs(e.ColumnIndex, ViewToOriginalRow(e.RowIndex)));
        }

        #endregion

        /// <summary>
        /// A cell shows the error style only when it is enabled, so a disabled cell with a bad or
        /// empty value is just greyed out. Otherwise disabled cells are always made read-only.
        /// </summary>
        private void SetCellStatus(DataGridViewCell cell, bool enabled, bool isReadOnly, bool error)
        {
            if(error && enabled)
            {
                SetCellErrorStatus(cell, isReadOnly);
            }
            else
            {
                // Set before SetCellEnabledStatus, which reads cell.ReadOnly to decide whether the
                // combo box shows its button.
                cell.ReadOnly = !enabled || isReadOnly;

                if (enabled)
                {
                    SetCellEnabledStatus(cell);
                }
                else
                {
                    SetCellDisabledStatus(cell);
                }
            }
        }

        /// <summary>
        /// Hides the combo button and uses system greys so the cell looks inactive.
        /// </summary>
        private static void SetCellDisabledStatus(DataGridViewCell cell)
        {
            DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;

            if (comboBoxCell != null)
            {
                comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            }

            cell.Style.BackColor = SystemColors.ControlLight;
            cell.Style.ForeColor = SystemColors.GrayText;
        }

        /// <summary>
        /// Restores the column colour, looked up by model column. With two colours, grid column 2
        /// (model 1) gets mColumnsColor[1] and grid column 3 (model 2) gets Color.Empty, so it
        /// inherits the default style.
        /// </summary>
        private void SetCellEnabledStatus(DataGridViewCell cell)
        {
            DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;

            if (comboBoxCell != null)
            {
                comboBoxCell.DisplayStyle = comboBoxCell.ReadOnly
                    ? DataGridViewComboBoxDisplayStyle.Nothing
                    : DataGridViewComboBoxDisplayStyle.ComboBox;
            }
            
            if (mColumnsColor.Count > cell.ColumnIndex - 1)
            {
                cell.Style.BackColor = mColumnsColor[cell.ColumnIndex - 1];
            }
            else
            {
                cell.Style.BackColor = Color.Empty;
            }
            // Color.Empty clears any grey text left from an earlier disabled state.
            cell.Style.ForeColor = Color.Empty;
        }

        /// <summary>
        /// Error cells always show the combo button and keep only the caller's read-only flag, so
        /// an enabled cell in error can still be edited unless the cell, column or grid is
        /// read-only.
        /// </summary>
        private static void SetCellErrorStatus(DataGridViewCell cell, bool isReadOnly)
        {
            DataGridViewComboBoxCell comboBoxCell = cell as DataGridViewComboBoxCell;

            if (comboBoxCell != null)
            {
                comboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            }

            cell.Style.BackColor = Color.Yellow;
            cell.Style.ForeColor = SystemColors.WindowText;
            cell.ReadOnly = isReadOnly;
        }

        /// <summary>
        /// View (displayed) row index to original model row index.
        /// </summary>
        private int ViewToOriginalRow(int rowIndex)
        {
            return mSortingMachine.SortedToOriginalRowIndex(rowIndex);
        }

        /// <summary>
        /// Original model row index to view row index; used by every public method that receives a
        /// model row.
        /// </summary>
        private int OriginalToViewRow(int rowIndex)
        {
            return mSortingMachine.OriginalToSortedRowIndex(rowIndex);
        }

        #region ForTest accessors

        public DataGridView ForTestGetDataGrid()
        {
            return mGridView;
        }

        /// <summary>
        /// Same grid as ForTestGetDataGrid, typed to expose its simulation methods.
        /// </summary>
        public TestableDataGridView ForTestGetTestableDataGrid()
        {
            return mGridView;
        }

        internal TableViewToolTip ForTestGetToolTip()
        {
            return mToolTip;
        }

        /// <summary>
        /// Joins the descriptions of tagged columns with "|". Grid column 0 has no tag and is
        /// skipped, so tagged columns with descriptions "x" and "y" give "x|y". The separator
        /// depends on the grid position, not on the tagged count.
        /// </summary>
        public string ForTestColumnsLimits
        {
            get
            {
                string res = string.Empty;

                for (int i = 0, n = mGridView.Columns.Count; i < n; ++i)
                {
                    ColumnTag tag = mGridView.Columns[i].Tag as ColumnTag;
                    if (tag != null)
                    {
                        res += tag.Description + (i != (n - 1)
                            ? "|"
                            : string.Empty);
                    }
                }

                return res;
            }
        }

        public int ForTestMaximumRows { get; set; }

        internal TableViewStringColumnBehaviour ForTestGetStringColumnBehaviour()
        {
            return mStringColumnBehaviour;
        }

        #endregion

        #region ForTest methods

        /// <summary>
        /// Get the cell text representation
        /// Boolean values are translated to true and false strings
        /// </summary>
        public string ForTestGetCellText(int columnIndex, int rowIndex)
        {
            // Takes a model column and a grid row, so the column is shifted past the line-number
            // column but the row is used as displayed.
            DataGridViewCell cell = mGridView.Rows[rowIndex].Cells[columnIndex + 1];
            DataGridViewCheckBoxCell checkCell = cell as DataGridViewCheckBoxCell;

            if (checkCell != null)
            {
                // Converts the bool back to the column's configured true/false strings, the
                // reverse of UpdateCellValue.
                return (bool)checkCell.Value ? (string)checkCell.TrueValue : (string)checkCell.FalseValue;
            }
            else
            {
                string value = (string)(cell.Value);
                return value ?? string.Empty;
            }
        }
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TestIs", Justification = "All our test purpose functions start with ForTest")]
        public bool ForTestIsCellEnabled(int columnIndex, int rowIndex)
        {
            bool enabled, isReadOnly;
            // The model column and row go straight to the status event, so only the listener's
            // answer counts; column and grid enabled state are not combined here.
            EmitCellStatusNeeded(columnIndex, rowIndex, out enabled, out isReadOnly);
            return enabled;
        }

        /// <summary>
        /// Toggles by clicking the cell centre and pressing Space, then keeps pumping the message
        /// loop until the cell reports the requested state. Nothing happens if the cell already
        /// matches or is not a checkbox.
        /// </summary>
        internal void ForTestSetCheckBoxState(int columnIndex, int rowIndex, bool setChecked)
        {
            DataGridViewCell cell = mGridView.Rows[rowIndex].Cells[columnIndex + 1];
            DataGridViewCheckBoxCell checkCell = cell as DataGridViewCheckBoxCell;

            if (checkCell != null)
            {
                bool isChecked = (bool)checkCell.Value;

                if (isChecked != setChecked)
                {
                    mGridView.SimulateCellCenterClick(MouseButtons.Left, columnIndex + 1, rowIndex);
                    mGridView.SimulateKeyPress(Keys.Space);

                    while (isChecked != setChecked)
                    {
                        isChecked = (bool)checkCell.Value;
                        Application.DoEvents();
                    }
                }
            }
        }

        internal void ForTestSetComboIndexByText(int columnIndex, int rowIndex, string comboText)
        {
            DataGridViewCell cell = mGridView.Rows[rowIndex].Cells[columnIndex + 1];
            DataGridViewComboBoxCell comboCell = cell as DataGridViewComboBoxCell;

            if (comboCell != null)
            {
                // IndexOf returns -1 for text not in the items, in which case the cell is still
                // clicked but no item is chosen.
                int comboIndex = comboCell.Items.IndexOf(comboText);
                
                // Because the grid edits on enter, the click opens the combo editing control read
                // just below.
                mGridView.SimulateCellCenterClick(MouseButtons.Left, columnIndex + 1, rowIndex);

                DataGridViewComboBoxEditingControl comboEditor = mGridView.EditingControl as DataGridViewComboBoxEditingControl;
                
                if (comboEditor != null && comboIndex >= 0)
                {
                    comboEditor.SelectedIndex = comboIndex;
                    // Commits the edit so the new value is pushed back through CellValuePushed.
                    mGridView.EndEdit();
                }
            }
        }

        /// <summary>
        /// Row indexes are view rows, and rows are added to the current selection without clearing
        /// it first.
        /// </summary>
        public void ForTestSetRowSelection(params int[] selectedRows)
        {
            foreach (int row in selectedRows)
            {
                mGridView.Rows[row].Selected = true;
            }
        }

        /// <summary>
        /// Columns are model indexes shifted past column 0; rows are used as grid rows.
        /// </summary>
        internal void ForTestSetCellSelection(CellEventArgs[] selectedCells)
        {
            foreach (CellEventArgs args in selectedCells)
            {
                mGridView.Rows[args.RowIndex].Cells[args.ColumnIndex + 1].Selected = true;
            }
        }

        #endregion

        /// <summary>
        /// Clears row selection one row at a time; every change goes through SelectionChanged.
        /// </summary>
        public void ForTestUnselectRows()
        {
            foreach (DataGridViewRow row in mGridView.Rows)
            {
                row.Selected = false;
            }
        }

        #region ITableView Members

        #region Configure Methods

        public DataGridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get
            {
                return mGridView.AutoSizeColumnsMode;
            }
            set
            {
                mGridView.AutoSizeColumnsMode = value;
            }
        }

        public DataGridViewAutoSizeRowsMode AutoSizeRowsMode
        {
            get
            {
                return mGridView.AutoSizeRowsMode;
            }
            set
            {
                mGridView.AutoSizeRowsMode = value;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return mGridView.BackgroundColor;
            }
            set
            {
                mGridView.BackgroundColor = value;
                BackColor = value;
            }
        }
        
        public BorderStyle TableBorderStyle
        {
            get
            {
                return mGridView.BorderStyle;
            }
            set
            {
                mGridView.BorderStyle = value;
            }
        }

        public bool MultipleSelection
        {
            get
            {
                return mGridView.MultiSelect;
            }
            set
            {
                mGridView.MultiSelect = value;
            }
        }

        public DataGridViewSelectionMode SelectionMode
        {
            get
            {
                return mGridView.SelectionMode;
            }
            set
            {
                mGridView.SelectionMode = value;
            }
        }

        /// <summary>
        /// Grid column 0 is the line-number column.
        /// </summary>
        public bool IndexColumnVisibility
        {
            get
            {
                return mGridView.Columns[0].Visible;
            }
            set
            {
                mGridView.Columns[0].Visible = value;
            }
        }

        /// <summary>
        /// Content serialisation lets the designer save the layout entries themselves, since the
        /// collection has no setter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<ColumnLayout> ColumnsLayout
        {
            get
            {
                return mColumnsLayout;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<Color> ColumnsColor
        {
            get
            {
                return mColumnsColor;
            }
        }

        /// <summary>
        /// Any column type other than the three handled throws NotImplementedException before the
        /// column is added.
        /// </summary>
        public void AddColumn(string name, string description, TableViewColumnType columnType)
        {
            DataGridViewColumn column;

            switch(columnType)
            {
                case TableViewColumnType.String:
                    column = NewStringColumn();
                    break;

                case TableViewColumnType.Boolean:
                    column = NewBooleanColumn();
                    break;

                case TableViewColumnType.Enumeration:
                    column = NewEnumerationColumn();
                    break;

                default:
                    throw new NotImplementedException();
            }

            column.HeaderText = name;
            column.Name = name;
            // The tag carries the description and the enabled, read-only and decimal-separator
            // flags read elsewhere; UpdateCellStatus relies on it being present.
            column.Tag = new ColumnTag(description);
            mGridView.Columns.Add(column);
            
            // Layout information, if available
            if (column.Index <= mColumnsLayout.Count)
            {
                // The grid index already counts the line-number column, so the first added column
                // (index 1) uses layout 0. With two layouts, grid columns 1 and 2 get them and
                // column 3 keeps the defaults.
                int layoutIndex = column.Index - 1;
                column.AutoSizeMode = mColumnsLayout[layoutIndex].AutoSizeColumnMode;
                column.Width = mColumnsLayout[layoutIndex].Width;
                column.MinimumWidth = mColumnsLayout[layoutIndex].MinimumWidth;
                column.FillWeight = mColumnsLayout[layoutIndex].FillWeight;
            }
        }

        /// <summary>
        /// Zero or negative counts do nothing. The sorting controller is updated before the rows
        /// are added.
        /// </summary>
        public void AddRows(int count)
        {
            if (count > 0)
            {
                // Checked before adding, since the grid selects its first row when rows arrive in
                // an empty grid.
                bool unselectFirstAddedRow = mGridView.RowCount == 0;
                mSortingMachine.Update();

                mGridView.Rows.Add(count);

                if (unselectFirstAddedRow)
                {
                    // We want to avoid unexpected selected row, 
                    // new wiring needs to select some so we do it at the wiring
                    mGridView.Rows[0].Selected = false;
                }
            }
        }

        /// <summary>
        /// Edits are cancelled and rows cleared before columns are removed. The loop runs one time
        /// fewer than the column count and always removes index 1, so only the line-number column
        /// survives: with 4 columns, 3 removals.
        /// </summary>
        public void ClearColumns()
        {
            SuspendLayout();

            try
            {
                mGridView.CancelEdit();
                mGridView.Rows.Clear();

                for (int i = mGridView.Columns.Count - 1, n = 0; n < i; ++n)
                {
                    mGridView.Columns.RemoveAt(1);
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Cancelling the edit first discards any pending edit, so no value is pushed for a row
        /// that is being removed.
        /// </summary>
        public void ClearRows()
        {
            SuspendLayout();

            try
            {
                mGridView.CancelEdit();
                mGridView.Rows.Clear();
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Returns original row indexes in ascending order; EmitRowSelectionChanged's
        /// element-by-element comparison depends on this sorted order.
        /// </summary>
        public int[] GetSelectedRows()
        {
            List<int> rows = new List<int>(mGridView.SelectedRows.Count);

            foreach (DataGridViewRow row in mGridView.SelectedRows)
            {
                rows.Add(ViewToOriginalRow(row.Index));
            }

            // Rows may be selected in a random order, callers expect them sorted
            rows.Sort();

            return rows.ToArray();
        }

        /// <summary>
        /// Columns are model indexes, so a selected line-number cell gives -1. Rows are original
        /// indexes, and the order follows the grid's SelectedCells collection.
        /// </summary>
        public CellEventArgs[] GetSelectedCells()
        {
            CellEventArgs[] cells = new CellEventArgs[mGridView.SelectedCells.Count];
            for (int i = 0; i < mGridView.SelectedCells.Count; ++i)
            {
                cells[i] = new CellEventArgs(mGridView.SelectedCells[i].ColumnIndex - 1,
                    ViewToOriginalRow(mGridView.SelectedCells[i].RowIndex));
            }
            return cells;
        }

        /// <summary>
        /// The original index is converted to a view position before inserting, the sorting
        /// controller then takes in the new rows, and a selection event is raised in case selected
        /// row indexes shifted.
        /// </summary>
        public void InsertRows(int rowIndex, int count)
        {
            mGridView.Rows.Insert(OriginalToViewRow(rowIndex), count);
            mSortingMachine.Update();

            EmitRowSelectionChanged();
        }

        /// <summary>
        /// Removes count rows at the view position mapped from rowIndex, recomputing the mapping
        /// each pass; the sorting controller is updated only once all rows are gone.
        /// </summary>
        public void RemoveRows(int rowIndex, int count)
        {
            SuspendLayout();

            try
            {
                mGridView.CancelEdit();

                for (int i = 0; i < count; ++i)
                {
                    mGridView.Rows.RemoveAt(OriginalToViewRow(rowIndex));
                }

                mSortingMachine.Update();
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Requires a ColumnTag on the column; the description is what ForTestColumnsLimits
        /// reports.
        /// </summary>
        public void SetColumnDescription(int columnIndex, string description)
        {
            (mGridView.Columns[columnIndex + 1].Tag as ColumnTag).Description = description;
        }

        public void SetColumnName(int columnIndex, string name)
        {
            mGridView.Columns[columnIndex + 1].HeaderText = name;
        }

        /// <summary>
        /// Only refreshes on an actual change. The repaint makes the grid ask for error text again,
        /// which is where UpdateCellStatus restyles cells with the new column state.
        /// </summary>
        public void SetColumnEnabled(int columnIndex, bool enabled)
        {
            DataGridViewColumn column = mGridView.Columns[columnIndex + 1];
            ColumnTag columnTag = column.Tag as ColumnTag;

            if (columnTag.Enabled != enabled)
            {
                columnTag.Enabled = enabled;
                mGridView.Refresh();
            }
        }

        /// <summary>
        /// Same as SetColumnEnabled: the flag is stored in the tag and applied when cells are
        /// restyled after the refresh.
        /// </summary>
        public void SetColumnReadOnly(int columnIndex, bool isReadOnly)
        {
            DataGridViewColumn column = mGridView.Columns[columnIndex + 1];
            ColumnTag columnTag = column.Tag as ColumnTag;

            if (columnTag.ReadOnly != isReadOnly)
            {
                columnTag.ReadOnly = isReadOnly;
                mGridView.Refresh();
            }
        }

        public void SetColumnVisibility(int columnIndex, bool visible)
        {
            mGridView.Columns[columnIndex + 1].Visible = visible;
        }

        /// <summary>
        /// Ignored when the column is not a combo box; existing items are replaced rather than
        /// merged.
        /// </summary>
        public void SetEnumerationColumnItems(int columnIndex, string[] items)
        {
            if (mGridView.Columns[columnIndex + 1] is DataGridViewComboBoxColumn)
            {
                DataGridViewComboBoxColumn comboBoxColumn = mGridView.Columns[columnIndex + 1]
                    as DataGridViewComboBoxColumn;

                comboBoxColumn.Items.Clear();
                comboBoxColumn.Items.AddRange(items);
            }
        }

        /// <summary>
        /// Ignored for non-checkbox columns. The strings are what UpdateCellValue compares against
        /// and what ForTestGetCellText returns.
        /// </summary>
        public void SetBooleanStringValues(int columnIndex, string trueValue, string falseValue)
        {
            if (mGridView.Columns[columnIndex + 1] is DataGridViewCheckBoxColumn)
            {
                DataGridViewCheckBoxColumn checkBoxColumn = mGridView.Columns[columnIndex + 1]
                    as DataGridViewCheckBoxColumn;

                checkBoxColumn.TrueValue = trueValue;
                checkBoxColumn.FalseValue = falseValue;
            }
        }

        /// <summary>
        /// Only stored in the column tag for text columns; other column types are ignored.
        /// </summary>
        public void SetNumericalPadDecimalSeparatorReplacement(int columnIndex, bool enabled)
        {
            if (mGridView.Columns[columnIndex + 1] is DataGridViewTextBoxColumn)
            {
                DataGridViewTextBoxColumn textBoxColumn = mGridView.Columns[columnIndex + 1]
                    as DataGridViewTextBoxColumn;

                (textBoxColumn.Tag as ColumnTag).NumericalPadDecimalSeparatorReplacement = enabled;
            }
        }

        /// <summary>
        /// The old controller is disposed before the new one is created over the same grid; passing
        /// null gives the same state as after construction.
        /// </summary>
        public void SetSortingMachine(ITableSortingMachine sortingMachine)
        {
            mSortingMachine.Dispose();
            mSortingMachine = new TableViewSortingMachineController(mGridView, sortingMachine);
        }

        public void UpdateSortingMachine()
        {
            if (mSortingMachine != null)
            {
                mSortingMachine.Update();
            }
        }

        #endregion

        #region Process Methods

        /// <summary>
        /// Converts the model column and original row to grid coordinates; invalidating makes the
        /// grid request the value again through CellValueNeeded.
        /// </summary>
        public void RefreshCell(int columnIndex, int rowIndex)
        {
            mGridView.InvalidateCell(columnIndex + 1, OriginalToViewRow(rowIndex));
        }

        /// <summary>
        /// Shows the tool tip at the cell where the model row is currently displayed.
        /// </summary>
        public void DisplayError(int columnIndex, int rowIndex)
        {
            mToolTip.DisplayToolTip(columnIndex + 1, OriginalToViewRow(rowIndex));
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        #endregion

        #region Status Methods

        public event EventHandler<CellValueChangedEventArgs> CellValueChanged;
        public event EventHandler<CellErrorStatusNeededEventArgs> CellErrorStatusNeeded;
        public event EventHandler<CellValueNeededEventArgs> CellValueNeeded;
        public event EventHandler<CellStatusNeededEventArgs> CellStatusNeeded;
        public event EventHandler<RestoreCellEventArgs> RestoreCell;
        public event EventHandler<HasErrorsOrEmptyCellsEventArgs> HasErrorsOrEmptyCells;
        public event EventHandler<RowSelectionChangedEventArgs> RowSelectionChanged;
        public event EventHandler<CellListEventArgs> CellSelectionChanged;

        public bool RemoveSelectionOnGridLeave { get; set; }

        public bool ShowRowHeaderColumn
        {
            get
            {
                return mGridView.RowHeadersVisible;
            }
            set
            {
                mGridView.RowHeadersVisible = value;
            }
        }

        /// <summary>
        /// Returns false with a message for the first enabled cell the listener reports as in error
        /// or empty; disabled cells are skipped and the table counts as valid if only they remain.
        /// </summary>
        public bool IsValid(out string message)
        {
            message = string.Empty;

            ReadOnlyCollection<CellEventArgs> cellsInError = EmitHasErrorsOrEmptyCells();
            if(cellsInError == null || cellsInError.Count == 0)
            {
                // No model => no error
                return true;
            }

            foreach(CellEventArgs cell in cellsInError)
            {
                // Converted to a view row because the status events take view rows and map them
                // back. The message shows it 1-based: original row 5 displayed at view row 2 is
                // reported as row 3.
                int viewRow = OriginalToViewRow(cell.RowIndex);
                bool enabled, isReadOnly;
                EmitCellStatusNeeded(cell.ColumnIndex, viewRow, out enabled, out isReadOnly);

                if(enabled)
                {
                    // Error is not true disabled
                    bool error;
                    string errorMessage;
                    EmitCellErrorStatusNeeded(cell.ColumnIndex, viewRow, out error, out errorMessage);

                    // Line, first line is the header
                    message = string.Format(CultureInfo.CurrentCulture,
                        TranslatableStringsResources.ParameterValueAtRowN,
                        mGridView.Columns[cell.ColumnIndex + 1].HeaderText,
                        viewRow + 1,
                        errorMessage);
                    return false;
                }
            }

            return true;
        }

        public bool ReadOnlyState
        {
            get
            {
                return mGridView.ReadOnly;
            }
            set
            {
                mGridView.ReadOnly = value;
            }
        }

        public void SetDescription(string description)
        {
            mToolTip.TableDescription = description;
        }

        /// <summary>
        /// Only acts on a change. Column 0 gets its own colours because the grid's disabled look
        /// does not cover it; then selection is cleared and the grid repainted.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            if (mGridView.Enabled != enabled)
            {
                mGridView.Enabled = enabled;

                // First column - Line numbers, lock it no matter grid status
                if (enabled)
                {
                    mGridView.Columns[0].DefaultCellStyle.BackColor = SystemColors.ControlLight;
                    mGridView.Columns[0].DefaultCellStyle.ForeColor = SystemColors.WindowText;
                }
                else
                {
                    mGridView.Columns[0].DefaultCellStyle.BackColor = SystemColors.Control;
                    mGridView.Columns[0].DefaultCellStyle.ForeColor = SystemColors.GrayText;
                }

                mGridView.ClearSelection();
                mGridView.Refresh();
            }
        }

        public string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Visible is set only on a change.
        /// </summary>
        public void SetVisibility(bool visibility)
        {
            if (Visible != visibility)
            {
                Visible = visibility;
            }
        }

        #endregion

        #endregion

        #region Component Designer generated code
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // The helpers are disposed only together with the container, which the constructor
            // always creates; event handlers are removed before each helper is disposed.
            if( disposing && (components != null) )
            {
                mSortingMachine.Dispose();
                mStringColumnBehaviour.RestoreCell -= mStringColumnBehaviour_RestoreCell;
                mStringColumnBehaviour.Dispose();
                mBooleanColumnBehaviour.Dispose();
                mEnumerationColumnBehaviour.Dispose();
                mToolTip.CellErrorStatusNeeded -= mToolTip_CellErrorStatusNeeded;
                mToolTip.Dispose();
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle skinAwareGridDefaultBackgroundCellStyle = new DataGridViewCellStyle();
            mGridView = new TestableDataGridView();
            mLineNumbersColumn = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(mGridView)).BeginInit();
            SuspendLayout();
            // 
            // mGridView
            // 
            mGridView.AllowUserToAddRows = false;
            mGridView.AllowUserToDeleteRows = false;
            mGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            mGridView.BackgroundColor = SystemColors.Window;
            mGridView.BorderStyle = BorderStyle.None;
            mGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            mGridView.Columns.AddRange(new DataGridViewColumn[] {
            mLineNumbersColumn});
            mGridView.Dock = DockStyle.Fill;
            mGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            mGridView.Location = new Point(0, 0);
            mGridView.Margin = new Padding(0);
            mGridView.Name = "mGridView";
            mGridView.RowHeadersVisible = false;
            mGridView.Size = new Size(593, 416);
            mGridView.TabIndex = 0;
            mGridView.VirtualMode = true;
            mGridView.CellErrorTextNeeded += new DataGridViewCellErrorTextNeededEventHandler(mGridView_CellErrorTextNeeded);
            mGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(mGridView_CellValueNeeded);
            mGridView.CellValuePushed += new DataGridViewCellValueEventHandler(mGridView_CellValuePushed);
            mGridView.SelectionChanged += new EventHandler(mGridView_SelectionChanged);
            mGridView.Leave += new EventHandler(mGridView_Leave);
            // 
            // mLineNumbersColumn
            // 
            mLineNumbersColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            skinAwareGridDefaultBackgroundCellStyle.BackColor = SystemColors.ControlLight;
            mLineNumbersColumn.DefaultCellStyle = skinAwareGridDefaultBackgroundCellStyle;
            mLineNumbersColumn.Frozen = true;
            mLineNumbersColumn.HeaderText = "";
            mLineNumbersColumn.Name = "mLineNumbersColumn";
            mLineNumbersColumn.ReadOnly = true;
            mLineNumbersColumn.Resizable = DataGridViewTriState.False;
            mLineNumbersColumn.Width = 19;
            // 
            // TableView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(mGridView);
            Name = "TableView";
            Size = new Size(593, 416);
            mGridView.MouseDown += new MouseEventHandler(mGridView_MouseDown);
            mGridView.MouseUp += new MouseEventHandler(mGridView_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(mGridView)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent in virtual mode, so all its cell values come from
        /// CellValueNeeded.
        /// </summary>
        private TestableDataGridView mGridView;
        /// <summary>
        /// Index 0 of the grid's columns; ClearColumns never removes it, and every public column
        /// index is offset by one because of it.
        /// </summary>
        private DataGridViewTextBoxColumn mLineNumbersColumn;
    }
}
