namespace Nortadex.Drivers.FusionGC.Helper
{
    /// <summary>
    /// Index of the status label and icon shown in the status headers.
    /// </summary>
    internal enum StatusIconOrdinal
    {
        Offline = 0,
        Ready = 1,
        NotReady = 2,
        Error = 3,
        Running = 4
    }
}
