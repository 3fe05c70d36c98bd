using System;
using Nortadex.Drivers.FusionGC.BusinessObjects;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    /// <summary>
    /// Talks to the instrument over HTTP through the SCM and method endpoints; implementations own
    /// network resources and must be disposed when communication ends.
    /// </summary>
    public interface IHardwareLayer : IDisposable
    {
        /// <summary>
        /// Gets the factory.
        /// </summary>
        /// <value>The factory.</value>
        IHardwareLayerFactory Factory { get; }

        /// <summary>
        /// Activates the communication.
        /// </summary>
        /// <param name="IPAddress">The I P address.</param>
        /// <param name="authenticationRequired">if set to <c>true</c> [authentication required].</param>
        void ActivateCommunication(string IPAddress, bool authenticationRequired);

        /// <summary>
        /// Starts the run.
        /// </summary>
        /// <param name="workingDataLocation">The working data location.</param>
        /// <returns></returns>
        bool StartRun(out string workingDataLocation);

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <returns></returns>
        ConfigurationParameters GetConfiguration();

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <returns></returns>
        StatusParameters GetStatus();

        /// <summary>
        /// Downloads the method settings.
        /// </summary>
        void DownloadMethodSettings();

        /// <summary>
        /// Uploads the method settings.
        /// </summary>
        MethodParameters UploadMethodSettings();

        /// <summary>
        /// Gets the run data.
        /// </summary>
        /// <returns></returns>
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
    }
}
