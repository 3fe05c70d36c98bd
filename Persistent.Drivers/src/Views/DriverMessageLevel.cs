namespace Persistent.Drivers.Views
{
    /// <summary>
    /// Level of a message written to the status bar.
    /// </summary>
    public enum DriverMessageLevel
    {
        Info,
        Error
    }
}
