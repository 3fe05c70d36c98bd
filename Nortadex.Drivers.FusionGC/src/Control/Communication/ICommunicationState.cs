using Nortadex.Drivers.FusionGC.BusinessObjects;

namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    /// <summary>
    /// One state of the communication state machine; each member forwards to the hardware layer or
    /// refuses the request depending on whether the driver is offline, connecting, online or
    /// unlicensed.
    /// </summary>
    public interface ICommunicationState
    {
        /// <summary>
        /// Activates the communication.
        /// </summary>
        /// <param name="IPAddress">The I P address.</param>
        /// <param name="authenticationRequired">if set to <c>true</c> [authentication required].</param>
        void ActivateCommunication(string IPAddress, bool authenticationRequired);

        /// <summary>
        /// Gets the state of the communication.
        /// </summary>
        /// <value>The state of the communication.</value>
        CommunicationState CurrentCommunicationStateType { get; }

        /// <summary>
        /// Gets the configuration from instrument.
        /// </summary>
        /// <returns></returns>
        ConfigurationParameters GetConfigurationFromInstrument();

        /// <summary>
        /// Gets the state of the status.
        /// </summary>
        /// <returns></returns>
        void GetStatusFromInstrument();

        /// <summary>
        /// Downloads the method settings.
        /// </summary>
        void DownloadMethodSettings();

        /// <summary>
        /// Uploads the method settings.
        /// </summary>
        MethodParameters UploadMethodSettings();

        /// <summary>
        /// Starts the run.
        /// </summary>
        /// <param name="workingDataLocation">The working data location.</param>
        /// <returns></returns>
        bool StartRun(out string workingDataLocation);
        /// <summary>
        /// Returns one entry per module, read from the location that StartRun gave back;
        /// numberOfModules sets how many module paths are queried, and the location must come from
        /// the run just started.
        /// </summary>
        string[] GetRunData(int numberOfModules, string workingDataLocation);

        /// <summary>
        /// Aborts the run.
        /// </summary>
        void AbortRun();

        /// <summary>
        /// Goes the get run data location.
        /// </summary>
        string GetRunDataLocation();

        /// <summary>
        /// Gets the I P address from host name.
        /// </summary>
        /// <returns></returns>
        bool GetIPAddressFromHostName(string hostName, out string instrumentIPAddress);

        /// <summary>
        /// Sets the reported status to not ready without asking the instrument, so the host cannot
        /// start a run while the real state is unknown.
        /// </summary>
        void ForceStatusToNotReady();
    }
}
