namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Carrier Gas enumeration.
    /// </summary>
    public enum CarrierGas
    {
        /// <summary>
        /// Helium carrier gas.
        /// </summary>
        Helium,

        /// <summary>
        /// Hydrogen carrier gas.
        /// </summary>
        Hydrogen,

        /// <summary>
        /// Argon carrier gas.
        /// </summary>
        Argon,

        /// <summary>
        /// Nitrogen carrier gas.
        /// </summary>
        Nitrogen
    }
}
