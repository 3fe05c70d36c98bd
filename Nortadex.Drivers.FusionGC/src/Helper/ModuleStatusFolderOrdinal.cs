namespace Nortadex.Drivers.FusionGC.Helper
{
    /// <summary>
    /// Folders of the module status container; <see cref="Status"/> is its parameters version and must not change.
    /// </summary>
    internal enum ModuleStatusFolderOrdinal
    {
        Status = 0
    }
}
