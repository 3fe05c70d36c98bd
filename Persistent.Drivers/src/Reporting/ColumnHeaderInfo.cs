namespace Persistent.Drivers.Reporting
{
    /// <summary>
    /// This class defines all column header information.
    /// </summary>
    public class ColumnHeaderInfo
    {
        /// <summary>
        /// Gets or sets column name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets column unit.
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the text containing the largest width in characters.
        /// </summary>
        public string LargestCellText { get; set; }

        /// <summary>
        /// Gets or sets the number of rows
        /// </summary>
        public int RowCount { get; set; }
    }
}
