namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Enum which indicates the module name.
    /// </summary>
    public enum ModuleName
    {
        /// <summary>
        /// Module A
        /// </summary>
        ModuleA, // module numbering indicates ordinal of what is in CLIENT path to the module (i.e. physical module number minus one)

        /// <summary>
        /// Module B
        /// </summary>
        ModuleB, // module numbering indicates ordinal of what is in CLIENT path to the module (i.e. physical module number minus one)

        /// <summary>
        /// Module C
        /// </summary>
        ModuleC, // module numbering indicates ordinal of what is in CLIENT path to the module (i.e. physical module number minus one)

        /// <summary>
        /// Module D
        /// </summary>
        ModuleD  // module numbering indicates ordinal of what is in CLIENT path to the module (i.e. physical module number minus one)
    }
}
