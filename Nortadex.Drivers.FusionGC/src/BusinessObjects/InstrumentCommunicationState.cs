namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Current instrument communication state.
    /// </summary>
    public enum InstrumentCommunicationState
    {
        /// <summary>
        /// Driver is not communicating with instrument.
        /// </summary>
        Offline,

        /// <summary>
        /// Driver is communicating with instrument.
        /// </summary>
        Online
    }
}
