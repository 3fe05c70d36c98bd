namespace Nortadex.Drivers.FusionGC.Helper
{
    /// <summary>
    /// Folders of the status container; <see cref="Count"/> is its parameters version and must not change.
    /// </summary>
    internal enum StatusFolderOrdinal
    {
        Count = 1
    }
}
