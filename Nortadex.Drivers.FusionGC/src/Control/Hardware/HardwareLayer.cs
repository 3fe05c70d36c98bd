using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using Persistent.Drivers.Utilities;
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Windows.Forms;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    public partial class HardwareLayer : IHardwareLayer, IDisposable
    {
        /// <summary>
        /// Time Out for readings response from instrument
        /// </summary>
        private const int Timeout = 10000;

        /// <summary>
        /// HTTP Communication to communicate with instrument
        /// </summary>
        private IHttpCommunication mHttpCommunication = null;

        /// <summary>
        /// IP Address of the System Instrument
        /// </summary>
        private string mIPAddress;

        /// <summary>
        /// Hardware Layer will transmit event to lower layer i.e. HTTP Communication.
        /// </summary>
        public HardwareLayer()
            : this(new HttpCommunication())
        {
            LogTraces.Driver.Trace("HardwareLayer.HardwareLayer()");
        }

        /// <summary>
        /// Initalize the communication from the hardware.
        /// </summary>
        /// <param name="httpCommunication">Instance of HTTP Communication</param>
        public HardwareLayer(IHttpCommunication httpCommunication)
        {
            // The instance is kept as given and never disposed here; Dispose only drops the
            // reference, so the caller owns its lifetime.
            this.mHttpCommunication = httpCommunication;

            // To avoid foreign characters conversion issues
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        #region [ -- Public Member Methods-- ]

        /// <summary>
        /// Activate the communication with instrument.
        /// </summary>
        /// <param name="IPAddress">IPAddress of the remote instrument</param>
        /// <param name="serialNumber">Output parameter - Serial Number</param>
        /// <param name="remoteSecurityObject">Output parameter - Security Object</param>
        /// <returns>Returns TRUE or FALSE based on the result of the method execution</returns>
        public bool ActivateCommunication(string IPAddress, out string serialNumber, out string remoteSecurityObject)
        {
            LogTraces.Driver.Trace("HardwareLayer.ActivateCommunication()");

            // Stored before any request so every later call, including GetInstrumentStatusValue
            // below, targets this address even when activation fails.
            this.mIPAddress = IPAddress;

            // Both outputs are cleared first so a false return never leaves a partial serial
            // number or license text behind.
            serialNumber = null;
            remoteSecurityObject = null;

            String command;

            command = FormCommand(IPAddress, "/v1/system/systemInfo/systemSerialNumber");
            try
            {
                // Only WebException is caught; a timeout surfaces as WebException, but other
                // exceptions from the transport propagate to the caller.
                mHttpCommunication.CreateRequest(command, Timeout, Timeout);
                serialNumber = mHttpCommunication.ResponseAsString;
                // The status read is made only to prove the session endpoint answers; its result
                // is discarded, and a failure here also fails activation.
                GetInstrumentStatusValue();
            }
            catch (WebException)
            {
                serialNumber = null;
                remoteSecurityObject = null;
                return false;
            }
            // The license file is read only after the serial number succeeded; if this second
            // request fails, the serial number already read is cleared too.
            command = FormCommand(IPAddress, "/userData/openlab-fusion.license");
            try
            {
                mHttpCommunication.CreateRequest(command, HardwareLayer.Timeout, HardwareLayer.Timeout);
                remoteSecurityObject = mHttpCommunication.ResponseAsString;
                GetInstrumentStatusValue();
            }
            catch (WebException)
            {
                serialNumber = null;
                remoteSecurityObject = null;
                return false;
            }

            // True means both the serial number and the license text came back, though either may
            // still be empty.
            return true;
        }

        /// <summary>
        /// Gets the configurations parameters from the instrument.
        /// </summary>
        /// <param name="configuration">Instance of Configurations for Instrument and also for Modules</param>
        /// <returns>Returns TRUE or FALSE based on the result of the method execution</returns>
        public bool GetConfigurationFromInstrument(ConfigurationParameters configuration)
        {
            LogTraces.Driver.Trace("HardwareLayer.GetConfigurationFromInstrument()");

            // Each request reuses the shared mHttpCommunication, so ResponseAsString must be read
            // before the next CreateRequest overwrites it.
            string command = string.Empty;

            try
            {
                command = FormCommand(this.mIPAddress, "/v1/system/systemInfo/systemPartNumber");
                mHttpCommunication.CreateRequest(command, Timeout, Timeout);
                configuration.PartNumber.Value = mHttpCommunication.ResponseAsString;

                command = FormCommand(this.mIPAddress, "/v1/system/systemInfo/systemSerialNumber");
                mHttpCommunication.CreateRequest(command, Timeout, Timeout);
                configuration.SerialNumber.Value = mHttpCommunication.ResponseAsString;

                command = FormCommand(this.mIPAddress, "/v1/system/systemInfo/systemSpec/numberOfModules");
                mHttpCommunication.CreateRequest(command, Timeout, Timeout);
                // One is added to the reported count, so a reply of "2" stores 3;
                // GetModuleConfiguration marks slots present while index is below this stored
                // value.
                configuration.NumberOfModulesInstalled.Value = Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo) + 1;

                int responseValue = 0;

                command = FormCommand(this.mIPAddress, "/v1/system/systemInfo/systemSpec/sampleConditioner");
                mHttpCommunication.CreateRequest(command, Timeout, Timeout);
                responseValue = Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
                // Any nonzero reply counts as installed; only exactly 0 means absent.
                configuration.IsIntegratedSampleConditionerInstalled.Value = responseValue == 0 ? false : true;
                configuration.IntegratedSampleConditionerInstalled.Value =
                    configuration.IsIntegratedSampleConditionerInstalled.Value ?
                    Resources.Installed : Resources.NotInstalled;

                responseValue = 0;

                command = FormCommand(this.mIPAddress, "/v1/system/systemInfo/systemSpec/ioBoard");
                mHttpCommunication.CreateRequest(command, Timeout, Timeout);
                responseValue = Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
                configuration.IsRemoteIOBoardPresent.Value = responseValue == 0 ? false : true;
                configuration.RemoteIOBoard.Value =
                    configuration.IsRemoteIOBoardPresent.Value ?
                    Resources.Installed : Resources.NotInstalled;

                // Runs after PartNumber is set, because SetColumnRelatedLimits puts the system
                // part number into its query.
                GetModuleConfiguration(configuration);
                LogTraces.Driver.Trace("HardwareLayer.GetCommunication() - Exit");
            }
            catch (WebException webException)
            {
                LogTraces.Driver.Error("HardwareLayer.GetConfigurationFromInstrument() Error - " + webException.ToString());
                // This only clears the local parameter; the caller's object keeps whatever fields
                // were filled before the failure.
                configuration = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the instrument publicConfiguration status value.
        /// </summary>
        /// <returns>Returns instrument status string</returns>
        public string GetInstrumentStatusValue()
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/system-manager/publicConfiguration"));
            this.mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return this.mHttpCommunication.ResponseAsString;
        }

        /// <summary>
        /// Get the Module Column Head Pressure status value.
        /// </summary>
        /// <param name="moduleName">Module name of whose temperature needs to be read.</param>
        /// <returns>Returns Column Head PressureStatus</returns>  
        public int GetColumnHeadPressureStatusValue(ModuleName moduleName)
        {
            string moduleString = "";

            moduleString = this.GetModuleString(moduleName);
            string command = string.Empty;
            // The value is parsed as double and then rounded to int by Convert.ToInt32, so 12.5
            // becomes 12 and 13.5 becomes 14 (banker's rounding).
            command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/{0}:carrierVSO/$public/value", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            return Convert.ToInt32(Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get the Module Column Head Pressure set point value.
        /// </summary>
        /// <param name="moduleName">Module name of whose temperature needs to be read.</param>
        /// <returns>Returns Column Head Pressure SetPoint</returns>  
        public int GetColumnHeadPressureSetPointStatusValue(ModuleName moduleName)
        {
            string moduleString = string.Empty;

            moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/{0}:carrierVSO/$public/setpoint", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            return Convert.ToInt32(Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get the Module Column header temperature status value.
        /// </summary>
        /// <param name="moduleName">Module name of whose temperature needs to be read.</param>
        /// <returns>Returns column header temperature</returns>
        public double GetColumnHeaderTemperatureStatusValue(ModuleName moduleName)
        {
            string moduleString = string.Empty;

            moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/{0}:columnHeater/$public/value", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            return Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get the Module Column header temperature set point value.
        /// </summary>
        /// <param name="moduleName">Module name of whose temperature needs to be read.</param>
        /// <returns>Returns column header temperature set point</returns>  
        public double GetColumnHeaderTemperatureSetPointStatusValue(ModuleName moduleName)
        {
            string moduleString = string.Empty;

            moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/{0}:columnHeater/$public/setpoint", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            return Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get the Module  Flow Manifold Heater status value.
        /// </summary>
        /// <param name="moduleName">Module name of whose temperature needs to be read.</param>
        /// <returns>Returns the flow manifold heater temperature</returns>
        public int GetFlowManifoldHeaterStatusValue(ModuleName moduleName)
        {
            string moduleString = string.Empty;

            moduleString = this.GetModuleString(moduleName);

            // This path has no /v1 prefix unlike the column heater reads; the instrument resolves
            // each path as written.
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/scm/sessions/{0}:flowManifoldHeater/$public/value", moduleString));
            this.mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get the Module Injector temperature status value.
        /// </summary>
        /// <param name="moduleName">Module name of whose temperature needs to be read.</param>
        /// <returns>Returns the injector temperature</returns>
        public int GetInjectorTemperatureStatusValue(ModuleName moduleName)
        {
            string moduleString = string.Empty;

            moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/{0}:injectorDieHeater/$public/value", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get the Module Injector temperature set point value.
        /// </summary>
        /// <param name="moduleName">Module name of whose temperature needs to be read.</param>
        /// <returns>Returns the injector temperature set point</returns>
        public int GetInjectorTemperatureSetPointStatusValue(ModuleName moduleName)
        {
            string moduleString = string.Empty;

            moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/{0}:injectorDieHeater/$public/setpoint", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get the Module TCD heater temperature status value.
        /// </summary>
        /// <param name="moduleName">Module name of whose temperature needs to be read.</param>
        /// <returns>Returns the TCD heater temperature</returns>
        public int GetTCDHeaterTemperatureStatusValue(ModuleName moduleName)
        {
            string moduleString = string.Empty;

            moduleString = GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/{0}:tcdHeater/$public/value", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get the Module external column heater temperature value.
        /// </summary>
        /// <param name="moduleName">Module name of whose temperature needs to be read.</param>
        /// <returns>Returns the external column heater temperature value</returns>
        public int GetExternalColumnHeaterStatusValue(ModuleName moduleName)
        {
            string moduleString = string.Empty;

            moduleString = this.GetModuleString(moduleName);

            // Also without the /v1 prefix; keep the path exactly as the instrument expects.
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/scm/sessions/{0}:externalColumnHeater/$public/value", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get the Sample Inlet Heater temperature value.
        /// </summary>
        /// <returns>Returns the sample inlet temperature value.</returns>
        public int GetSampleInletHeaterTemperatureValue()
        {
            string command = string.Empty;

            // The sample inlet heater belongs to systemModule rather than a lettered module, so no
            // module name is taken.
            command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/scm/sessions/systemModule:sampleInletHeater/$public/value"));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get the Sample Inlet Heater temperature set point value.
        /// </summary>
        /// <returns>Returns the sample inlet temperature set point value.</returns>
        public int GetSampleInletHeaterTemperatureSetPointValue()
        {
            string command = string.Empty;

            command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/scm/sessions/systemModule:sampleInletHeater/$public/setpoint"));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(Convert.ToDouble(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Download the sampling time method value to the instrument.
        /// </summary>
        /// <param name="samplingTime">Instance of the sampling time.</param>  
        public void DownloadScanEventsSamplingTimeValue(int samplingTime)
        {
            // Index 0 of sampleDurations is the forward sampling time and index 1 the rearward
            // one; the value is sent in the query after !put?.
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/sampling/sampleDurations/0!put?{0}", samplingTime));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadScanEventsSamplingTimeValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Download the sampling time rearward method value to the instrument.
        /// </summary>
        /// <param name="samplingTime">sampling time rearward value.</param>  
        public void DownloadScanEventsSamplingTimeRearValue(int samplingTime)
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/sampling/sampleDurations/1!put?{0}", samplingTime));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadScanEventsSamplingTimeRearValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Download the continuous mode temperature method value to the instrument.
        /// </summary>
        /// <param name="downloadValue">Instance of the continuous value.</param>  
        public void DownloadScanEventsContinuousValue(string downloadValue)
        {
            // The value is inserted into the URL unescaped, so the caller must pass text that is
            // already valid in a query string.
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/sampling/continuousMode!put?{0}", downloadValue));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadScanEventsContinuousValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Download the sample inlet heater temperature program value to the instrument.
        /// </summary>
        /// <param name="downloadValue"></param>
        public void DownloadSampleInletHeaterTemperatureValue(string downloadValue)
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/sampling/sampleInletHeater/profile!put?{0}", downloadValue));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadSampleInletHeaterTemperatureValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Load the method on the instrument.
        /// </summary>
        public void LoadMethodOnInstrument()
        {
            // Loading applies the EZChromMethod written by the Download methods; settings sent
            // after this call are not part of the loaded method.
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/system-manager!cmd.loadMethod?methodLocation=/v1/methods/userMethods/EZChromMethod"));

            // Override timeout to 20 seconds.
            mHttpCommunication.CreateRequest(command, 20000, 20000);
            LogTraces.Driver.Trace("HardwareLayer.LoadMethodOnInstrument() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Upload the sampling time method value from the instrument.
        /// </summary>
        /// <returns>Returns string with the sampling time value.</returns>
        public int UploadScanEventsSamplingTimeValue()
        {
            string command = FormCommand(this.mIPAddress, "/methods/userMethods/EZChromMethod/sampling/sampleDurations/0");

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            // A non-integer reply such as "1.5" throws FormatException instead of being rounded.
            return Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Upload the sampling time rearward method value from the instrument.
        /// </summary>
        /// <returns>Returns string with the sampling time rearwards value.</returns>
        public int UploadScanEventsSamplingTimeRearValue()
        {
            string command = FormCommand(this.mIPAddress, "/methods/userMethods/EZChromMethod/sampling/sampleDurations/1");

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            return Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Upload the sample inlet heater temperature program method value from the instrument.
        /// </summary>
        /// <returns>Returns string with the sample inlet heater temperature value.</returns>
        public string UploadSampleInletHeaterTemperatureValue()
        {
            string command = FormCommand(this.mIPAddress, "/methods/userMethods/EZChromMethod/sampling/sampleInletHeater/profile");

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            return mHttpCommunication.ResponseAsString;
        }

        /// <summary>
        /// Upload the continuous mode method value from the instrument.
        /// </summary>
        /// <returns>Returns string with the continuous mode value.</returns>
        public string UploadScanEventsContinuousValue()
        {
            string command = FormCommand(this.mIPAddress, "/methods/userMethods/EZChromMethod/sampling/continuousMode");

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            return mHttpCommunication.ResponseAsString;
        }
        #endregion
    }
}
