using System;
using System.Collections.Generic;
using Nortadex.Drivers.FusionGC.DataCollection;

namespace Nortadex.Drivers.FusionGC.Control
{
    /// <summary>
    /// Driver kernel that the host calls; method, configuration and status cross this boundary as
    /// XML strings, and trace data is pulled by trace number until endOfData is true.
    /// </summary>
    public interface IKernel : IDisposable
    {
        /// <summary>
        /// Downloads the method settings.
        /// </summary>
        /// <param name="xmlSettings">The XML settings.</param>
        /// <param name="forRun">if set to <c>true</c> [for run].</param>
        void DownloadMethodSettings(string xmlSettings, bool forRun);

        /// <summary>
        /// Deserializes the configuration.
        /// </summary>
        /// <param name="xmlConfiguration">The XML configuration.</param>
        void DeserializeConfiguration(string xmlConfiguration);

        /// <summary>
        /// Serializes the configuration.
        /// </summary>
        /// <returns></returns>
        string SerializeConfiguration();

        /// <summary>
        /// Serializes the status.
        /// </summary>
        /// <returns></returns>
        string SerializeStatus();

        /// <summary>
        /// Deserializes the method.
        /// </summary>
        /// <param name="xmlMethod">The XML method.</param>
        void DeserializeMethod(string xmlMethod);

        /// <summary>
        /// Serializes the method.
        /// </summary>
        /// <returns></returns>
        string SerializeMethod();

        /// <summary>
        /// Driver Request.
        /// </summary>
        /// <param name="xmlDriverRequest">The xml driver request.</param>
        /// <returns></returns>
        string DriverRequest(string xmlDriverRequest);

        /// <summary>
        /// Activates the communication.
        /// </summary>
        void ActivateCommunication();

        /// <summary>
        /// Uploads the method settings.
        /// </summary>
        /// <param name="xmlSettings">The XML settings.</param>
        void UploadMethodSettings(out string xmlSettings);

        /// <summary>
        /// Initializes device for a run.
        /// </summary>
        void InitializeDeviceForRun();

        /// <summary>
        /// Accuires data.
        /// </summary>
        void AcquisitionIsComplete();

        /// <summary>
        /// Determines whether [is device initialized for run].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is device initialized for run]; otherwise, <c>false</c>.
        /// </returns>
        bool IsDeviceInitializedForRun();

        /// <summary>
        /// Determines whether [device is ready to start a run].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [device is ready to start a run]; otherwise, <c>false</c>.
        /// </returns>
        bool IsDeviceReadyForRun();

        /// <summary>
        /// Determines whether the device has been initialized for a run.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the device has been initialized Runready; otherwise, <c>false</c>.
        /// </returns>
        bool IsDeviceRunComplete();

        /// <summary>
        /// Aborts the run.
        /// </summary>
        void AbortRun();

        /// <summary>
        /// Starts the run.
        /// </summary>
        void StartRun();

        /// <summary>
        /// Gets the chrome trace data.
        /// </summary>
        /// <param name="traceNumber">The trace number.</param>
        /// <param name="time">The time.</param>
        /// <param name="chromeData">The chrome data.</param>
        /// <param name="endOfData">if set to <c>true</c> [end of data].</param>
        void GetChromeTraceData(int traceNumber, out double[] time, out double[] chromeData, out bool endOfData);

        /// <summary>
        /// Returns auxiliary points such as column status values for one trace number; traceName
        /// labels the trace, and endOfData tells the caller to stop polling it.
        /// </summary>
        IEnumerable<AuxTraceDataPoint> GetAuxTraceData(int traceNumber, out string traceName, out bool endOfData);
    }
}
