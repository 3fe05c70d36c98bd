namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Sensitivity enum.
    /// </summary>
    public enum Sensitivity
    {
        /// <summary>
        /// High Sensitivity.
        /// </summary>
        High,

        /// <summary>
        /// Standard Sensitivity.
        /// </summary>
        Standard
    }
}
