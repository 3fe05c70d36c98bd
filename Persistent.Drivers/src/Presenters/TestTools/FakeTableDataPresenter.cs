using Persistent.Drivers.Parameters;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters.TestTools
{
    /// <summary>
    /// Simple table data presenter used for testing..
    /// </summary>
    public class FakeTableDataPresenter : TableDataPresenter
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public FakeTableDataPresenter(TableParameter table, ITableSortingMachine sortingMachine)
            : base(table, sortingMachine)
        {
            // Column 2 is hidden for every instance, so tests rely on a table with at least three
            // columns when checking hidden-column handling.
            HiddenColumns.Add(2);
        }

        #endregion Constructor

        // *********************************************************************

        #region Operation

        /// <summary>
        /// Forces a change event on a cell for test purpose.
        /// </summary>
        public void ForceCellChanged(int columnIndex, int rowIndex)
        {
            // Exposes the protected change notification so a test can trigger it without editing a
            // cell.
            DoCellChanged(columnIndex, rowIndex);
        }

        #endregion Operation

        // *********************************************************************

        #region TableDataPresenter implementation

        /// <summary>
        /// Overrides the function to return a fixed string for the first cell,
        /// so the test can verify it, and the table value for the others.
        /// <br/><br/>
        /// <see cref="TableDataPresenter.GetCellValue(int,int)" />
        /// </summary>
        public override string GetCellValue(int columnIndex, int rowIndex)
        {
            if (columnIndex == 0 && rowIndex == 0)
            {
                // Fixed text for the top-left cell lets a test confirm the view reads values
                // through this presenter.
                return "Initial";
            }

            // Other cells use the current culture, so the text of numeric values depends on the
            // test machine's settings.
            return Table[columnIndex].ValueToString(rowIndex, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Disables the first cell of the table for test purpose.
        /// <br/><br/>
        /// <see cref="TableDataPresenter.GetCellStatus(int,int,ref bool,ref bool)" />
        /// </summary>
        /// <param name="columnIndex">The column</param>
        /// <param name="rowIndex">The row</param>
        /// <param name="enabled">The enabled state to be changed</param>
        /// <param name="readOnlyState">The read-only state, left unchanged</param>
        public override void GetCellStatus(int columnIndex, int rowIndex, ref bool enabled, ref bool readOnlyState)
        {
            // Only the top-left cell is disabled; every other cell keeps the enabled and read-only
            // values the caller passed in.
            if (columnIndex == 0 && rowIndex == 0)
            {
                enabled = false;
            }
        }

        #endregion TableDataPresenter implementation
    }
}
