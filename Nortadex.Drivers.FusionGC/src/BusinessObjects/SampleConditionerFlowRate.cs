namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Purge flow rate setting for the sample conditioner, sent through the purge flow rate method
    /// command.
    /// </summary>
    public enum SampleConditionerFlowRate
    {
        /// <summary>
        /// High Flow Rate for Sample Conditioner
        /// </summary>
        High,

        /// <summary>
        /// Low Flow Rate for Sample Conditioner
        /// </summary>
        Low
    }
}
