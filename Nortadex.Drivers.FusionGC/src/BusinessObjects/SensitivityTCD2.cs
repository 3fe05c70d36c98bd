namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Sensitivity enum.
    /// </summary>
    public enum SensitivityTCD2
    {
        /// <summary>
        /// High Sensitivity.
        /// </summary>
        High
    }
}
