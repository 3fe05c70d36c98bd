namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    /// <summary>
    /// Current communication state.
    /// </summary>
    public enum CommunicationState
    {
        /// <summary>
        /// Driver is not communicating with instrument.
        /// </summary>
        Offline,

        /// <summary>
        /// Driver is trying to communicate with instrument.
        /// </summary>
        Connecting,

        /// <summary>
        /// Driver is communicating with instrument.
        /// </summary>
        Online,

        /// <summary>
        /// Driver was unable to communicate with the instrument because the instrument
        /// requires login and the current authentication settings do not
        /// authorize the user for communication.
        /// </summary>
        Unlicensed
    }
}
