namespace Persistent.Drivers.Views
{
    /// <summary>
    /// Cell editor of a table view column; numerical columns are String columns.
    /// </summary>
    public enum TableViewColumnType
    {
        String,
        Boolean,
        Enumeration
    }
}
