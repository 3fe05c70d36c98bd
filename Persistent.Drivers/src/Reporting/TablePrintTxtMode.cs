namespace Persistent.Drivers.Reporting
{
    /// <summary>
    /// How a text report prints tables.
    /// </summary>
    public enum TablePrintTxtMode
    {
        /// <summary>As a framed text table.</summary>
        TextTable,

        /// <summary>As plain text lines.</summary>
        TextOnly
    }
}
