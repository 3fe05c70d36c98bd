namespace Nortadex.Drivers.FusionGC.Control
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using Persistent.Drivers.Libraries.RCnet.Notification;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Utilities;
    using Persistent.Drivers.Utilities.Control;
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Nortadex.Drivers.FusionGC.Control.Run;
    using Nortadex.Drivers.FusionGC.DataCollection;
    using Nortadex.Drivers.FusionGC.Logs;
    using Nortadex.Drivers.FusionGC.Resource;

    /// <summary>The driver kernel linking the driver and RCIF.</summary>
    internal class Kernel : IKernel, IDisposable
    {
        /// <summary>
        /// Shared access to parameters, dispatcher and data collectors; disposed together with the
        /// kernel.
        /// </summary>
        private ServiceProvider mServiceProvider;
        private IRunStateProxy mRunStateProxy;
        /// <summary>
        /// Set only once a configuration has been applied; until then ActivateCommunication does
        /// nothing.
        /// </summary>
        private bool mOnlineMode;

        /// <summary>Initializes a new instance of the Kernel class.</summary>
        /// <param name="kernelEventDispatcher">The kernel event dispatcher.</param>
        public Kernel(IKernelEventsDispatcher kernelEventDispatcher)
            : this(new ServiceProvider(new ActiveDispatcher("ActiveDispatcher", ThreadPriority.AboveNormal), kernelEventDispatcher, new DataCollector(), new AuxTraceDataCollector()))
        {
        }

        /// <summary>Initializes a new instance of the Kernel class.</summary>
        /// <param name="serviceProvider">The service provider.</param>
        public Kernel(ServiceProvider serviceProvider)
            : this(serviceProvider, new RunStateProxy(serviceProvider))
        {
        }

        /// <summary>Initializes a new instance of the Kernel class.</summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="runstateProxy">The run state proxy.</param>
        public Kernel(ServiceProvider serviceProvider, IRunStateProxy runstateProxy)
        {
            mServiceProvider = serviceProvider;
            mRunStateProxy = runstateProxy;
            mOnlineMode = false;
            // Aligns UI resource lookup with the formatting culture of the creating thread.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>Finalizes an instance of the Kernel class.</summary>
        ~Kernel()
        {
            Dispose(false);
        }

        /// <summary>Applies the configuration settings.</summary>
        /// <param name="xmlConfiguration">The configuration as xml.</param>
        public void DeserializeConfiguration(string xmlConfiguration)
        {
            LogTraces.Driver.Trace("Kernel.DeserializeConfiguration()");
            // Set before deserializing, so a configuration that fails to apply still enables
            // communication.
            mOnlineMode = true;
            // Parameters are read and written only while the lock is held; disposing the handle
            // releases it.
            using (var instrumentParameters = mServiceProvider.Parameters.Lock)
            {
                DeserializationErrorCollection errors;
                if (!instrumentParameters.Parameters.Configuration.Deserialize(xmlConfiguration, out errors))
                {
                    // Logs the localized message for the user and the English one for traces; the
                    // method still returns normally.
                    mServiceProvider.KernelEventDispatcher.KernelLogError(
                        LogType.LogInformationMessage,
                        string.Format(CultureInfo.CurrentCulture, Resources.FailedToApplyConfigurationSettings, errors.BuildResolutionErrorReport()),
                        ResourcesHelper.GetEnglishResource<string>(Resources.ResourceManager, () => Resources.FailedToApplyConfigurationSettings, errors.BuildResolutionErrorReport()));
                }
            }
        }

        /// <summary>Serializes the configuration settings.</summary>
        /// <returns>The configuration as xml.</returns>
        public string SerializeConfiguration()
        {
            LogTraces.Driver.Trace("Kernel.SerializeConfiguration()");
            using (var instrumentParameters = mServiceProvider.Parameters.Lock)
            {
                return instrumentParameters.Parameters.Configuration.Serialize();
            }
        }

        /// <summary>Serializes the status.</summary>
        /// <returns>The status as xml.</returns>
        public string SerializeStatus()
        {
            LogTraces.Driver.Trace("Kernel.SerializeStatus()");
            using (var instrumentParameters = mServiceProvider.Parameters.Lock)
            {
                return instrumentParameters.Parameters.Status.Serialize();
            }
        }

        /// <summary>Applies the method settings.</summary>
        /// <param name="xmlMethod">The method as xml.</param>
        public void DeserializeMethod(string xmlMethod)
        {
            LogTraces.Driver.Trace("Kernel.DeserializeMethod()");
            using (var instrumentParameters = mServiceProvider.Parameters.Lock)
            {
                DeserializationErrorCollection errors;
                if (!instrumentParameters.Parameters.Method.Deserialize(xmlMethod, out errors))
                {
                    mServiceProvider.KernelEventDispatcher.KernelLogError(
                        LogType.LogInformationMessage,
                        string.Format(CultureInfo.CurrentCulture, Resources.FailedToApplyMethodSettings, errors.BuildResolutionErrorReport()),
                        string.Format(CultureInfo.CurrentCulture, ResourcesHelper.GetEnglishResource<string>(Resources.ResourceManager, () => Resources.FailedToApplyMethodSettings), errors.BuildResolutionErrorReport()));
                }
            }
        }

        /// <summary>Serializes the method settings.</summary>
        /// <returns>The method as xml.</returns>
        public string SerializeMethod()
        {
            LogTraces.Driver.Trace("Kernel.SerializeMethod()");
            using (var instrumentParameters = mServiceProvider.Parameters.Lock)
            {
                return instrumentParameters.Parameters.Method.Serialize();
            }
        }

        /// <summary>Handles a driver request.</summary>
        /// <param name="xmlDriverRequest">The driver request as xml.</param>
        /// <returns>The serialized answer, or empty.</returns>
        public string DriverRequest(string xmlDriverRequest)
        {
            // A null or empty request is logged and answered with an empty string.
            if (!string.IsNullOrEmpty(xmlDriverRequest))
            {
                var request = DriverRequestSerializationHelper.Deserialize(xmlDriverRequest);
                // Only the activate communication request is handled; any other identifier is
                // logged and answered with an empty string.
                if (request.Identifier == "DriverRequestActivateCommunication")
                {
                    // The request must carry UseIPAddress, IPAddress and HostName arguments,
                    // otherwise the dictionary lookup throws.
                    return ActivateCommunicationOnDevice(
                        Convert.ToBoolean(request.Arguments["UseIPAddress"], CultureInfo.InvariantCulture),
                        request.Arguments["IPAddress"],
                        request.Arguments["HostName"]);
                }

                LogTraces.Driver.Warn(CultureInfo.InvariantCulture, "Unknown DriverRequest type : {0}", request.Identifier);
            }
            else
            {
                LogTraces.Driver.Warn(CultureInfo.InvariantCulture, "Empty DriverRequest");
            }

            return string.Empty;
        }

        /// <summary>Activates the communication with the configured instrument.</summary>
        public void ActivateCommunication()
        {
            if (mOnlineMode)
            {
                string ipAddress;
                string hostName;
                bool useIPAddress = true;

                // Copies the addressing values under the lock so the host name lookup below runs
                // without holding it.
                using (var instrumentParameters = mServiceProvider.Parameters.Lock)
                {
                    useIPAddress = instrumentParameters.Parameters.Configuration.UseIPAddress.Value;
                    ipAddress = instrumentParameters.Parameters.Configuration.IPAddress.Value;
                    hostName = instrumentParameters.Parameters.Configuration.HostName.Value;
                }

                if (!useIPAddress)
                {
                    // Resolution failure yields null, which falls through to the not-established
                    // error below.
                    ipAddress = mRunStateProxy.GetIPAddressFromHostName(hostName);
                }

                if (!string.IsNullOrEmpty(ipAddress))
                {
                    // Normal activation asks for authentication, unlike the driver request path
                    // which passes false.
                    mRunStateProxy.ActivateCommunication(ipAddress, true);
                    return;
                }

                mServiceProvider.KernelEventDispatcher.KernelLogError(
                    LogType.LogInformationMessage,
                    string.Format(CultureInfo.CurrentCulture, Resources.CommunicationNotEstablished),
                    ResourcesHelper.GetEnglishResource<string>(Resources.ResourceManager, () => Resources.CommunicationNotEstablished));
            }
        }

        /// <summary>Downloads the method settings.</summary>
        /// <param name="xmlSettings">The method settings as xml.</param>
        /// <param name="forRun">True if the download is done for a run.</param>
        public void DownloadMethodSettings(string xmlSettings, bool forRun)
        {
            using (var instrumentParameters = mServiceProvider.Parameters.Lock)
            {
                DeserializationErrorCollection errors;
                if (!instrumentParameters.Parameters.Method.Deserialize(xmlSettings, out errors))
                {
                    mServiceProvider.KernelEventDispatcher.KernelLogError(
                        LogType.LogAndAbortSequenceAfterRunCompletes,
                        string.Format(CultureInfo.CurrentCulture, Resources.FailedToApplyMethodSettings, errors.BuildResolutionErrorReport()),
                        ResourcesHelper.GetEnglishResource<string>(Resources.ResourceManager, () => Resources.FailedToApplyMethodSettings, errors.BuildResolutionErrorReport()));
                    // On invalid settings nothing is sent to the device.
                    return;
                }
            }

            // Runs outside the parameter lock, which the run states take again themselves.
            mRunStateProxy.DownloadMethodSettings();
        }

        /// <summary>Reads back the method settings.</summary>
        /// <param name="xmlSettings">The method settings as xml.</param>
        public void UploadMethodSettings(out string xmlSettings)
        {
            // Stays empty when the device returns no method.
            xmlSettings = string.Empty;
            MethodParameters methodParameters = mRunStateProxy.UploadMethodSettings();
            if (methodParameters != null)
            {
                xmlSettings = methodParameters.Serialize();
            }
        }

        /// <summary>Initializes the device for run.</summary>
        public void InitializeDeviceForRun()
        {
            using (var instrumentParameters = mServiceProvider.Parameters.Lock)
            {
                // The collector is sized from the configured module count before the run state
                // changes.
                mServiceProvider.DataCollector.Initialize(instrumentParameters.Parameters.Configuration.NumberOfModulesInstalled.Value);
            }

            mRunStateProxy.InitializeDeviceForRun();
        }

        /// <summary>Precess when Acquisition Is complete.</summary>
        public void AcquisitionIsComplete()
        {
            mRunStateProxy.AcquisitionIsComplete();
        }

        /// <summary>Determines whether device Is initialized for run.</summary>
        /// <returns>True if device Is initialized for run, false if not.</returns>
        public bool IsDeviceInitializedForRun()
        {
            return mRunStateProxy.IsDeviceInitializedForRun();
        }

        /// <summary>Determines whether device Is ready for run.</summary>
        /// <returns>True if device Is ready for run, false if not.</returns>
        public bool IsDeviceReadyForRun()
        {
            return mRunStateProxy.IsDeviceReadyForRun();
        }

        /// <summary>Determines whether the run on the device is complete.</summary>
        /// <returns>True if the run is complete, false if not.</returns>
        public bool IsDeviceRunComplete()
        {
            // A run counts as complete only once the state machine is back in Idle.
            return mRunStateProxy.CurrentRunStateType == RunState.Idle;
        }

        /// <summary>Executes abortion of the run.</summary>
        public void AbortRun()
        {
            mRunStateProxy.AbortRun();
        }

        /// <summary>Executes start of the run.</summary>
        public void StartRun()
        {
            mRunStateProxy.StartRun();
        }

        /// <summary>Gets the chromatogram trace data.</summary>
        /// <param name="traceNumber">The trace number.</param>
        /// <param name="time">The time values.</param>
        /// <param name="chromeData">The chromatogram data.</param>
        /// <param name="endOfData">True if the end of data is reached.</param>
        public void GetChromeTraceData(int traceNumber, out double[] time, out double[] chromeData, out bool endOfData)
        {
            time = null;
            chromeData = null;
            // Trace numbers are 1-based for the caller but 0-based in the collector, so trace 1
            // reads slot 0; no time array is returned.
            mServiceProvider.DataCollector.PopData(traceNumber - 1, out chromeData, out endOfData);
        }

        /// <summary>Gets the auxiliary trace data.</summary>
        /// <param name="traceNumber">The trace number.</param>
        /// <param name="traceName">The trace name.</param>
        /// <param name="endOfData">True if the end of data is reached.</param>
        /// <returns>The collected data points.</returns>
        public IEnumerable<AuxTraceDataPoint> GetAuxTraceData(int traceNumber, out string traceName, out bool endOfData)
        {
            List<AuxTraceDataPoint> dataPoints = new List<AuxTraceDataPoint>();
            traceName = string.Empty;
            endOfData = false;

            AuxTraceDataPoint dataPoint;
            // Drains every point queued for the trace; endOfData reflects the last point popped
            // and stays false when nothing was queued.
            do
            {
                dataPoint = mServiceProvider.AuxTraceDataCollector.PopData(traceNumber);
                if (dataPoint != null)
                {
                    endOfData = dataPoint.EndOfData;
                    dataPoints.Add(dataPoint);
                }
            }
            while (dataPoint != null);

            return dataPoints;
        }

        /// <summary>Releases the resources.</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Releases the resources.</summary>
        /// <param name="cleanManaged">If true, managed resources are released.</param>
        protected virtual void Dispose(bool cleanManaged)
        {
            // The finalizer passes false, so the proxy and provider are released only by an
            // explicit Dispose.
            if (cleanManaged)
            {
                mRunStateProxy.Dispose();
                mServiceProvider.Dispose();
            }
        }

        /// <summary>Activates the communication on the device and reads its configuration.</summary>
        /// <param name="isIPAddress">If true, the IP address is used; otherwise the host name.</param>
        /// <param name="IPAddress">The IP address.</param>
        /// <param name="hostName">Name of the host.</param>
        /// <returns>The serialized driver request answer.</returns>
        private string ActivateCommunicationOnDevice(bool isIPAddress, string IPAddress, string hostName)
        {
            var request = new DriverRequest("DriverRequestActivateCommunication");

            if (!isIPAddress)
            {
                IPAddress = mRunStateProxy.GetIPAddressFromHostName(hostName);
            }

            bool success = false;
            if (!string.IsNullOrEmpty(IPAddress))
            {
                // Activation is tested without authentication before the configuration is read.
                success = mRunStateProxy.ActivateCommunication(IPAddress, false);
                // The error argument is always added first, so later failures only overwrite its
                // value.
                request.Arguments.Add("DriverRequestErrorStringParameters", string.Empty);

                if (success)
                {
                    ConfigurationParameters configuration = mRunStateProxy.GetConfigurationFromInstrument();
                    if (configuration != null)
                    {
                        // The stored addressing reflects what the caller supplied, not what the
                        // device reports.
                        configuration.IPAddress.Value = IPAddress;
                        configuration.UseIPAddress.Value = isIPAddress;
                        configuration.HostName.Value = hostName;
                        request.Arguments.Add("DriverRequestXmlParameters", configuration.Serialize());
                        request.Arguments.Add("IPAddress", IPAddress);
                        request.Arguments.Add("UseIPAddress", Convert.ToString(isIPAddress, CultureInfo.CurrentCulture));
                        request.Arguments.Add("HostName", hostName);
                    }
                    else
                    {
                        request.Arguments.Add("DriverRequestXmlParameters", string.Empty);
                        request.Arguments["DriverRequestErrorStringParameters"] = Resources.FailedToGetConfiguration;
                        // Reported as a failure even though communication itself succeeded.
                        success = false;
                    }
                }
                else
                {
                    request.Arguments["DriverRequestErrorStringParameters"] = Resources.CommunicationNotEstablished;
                }
            }
            else
            {
                request.Arguments["DriverRequestErrorStringParameters"] = Resources.CommunicationNotEstablished;
            }

            // Added in every path, so the caller always gets a success flag.
            request.Arguments.Add("DriverRequestSuccessParameters", success.ToString(CultureInfo.InvariantCulture));
            return DriverRequestSerializationHelper.Serialize(request);
        }
    }
}
