using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using System;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    /// <summary>
    /// Hardware layer related methods.
    /// </summary>
    public partial class HardwareLayer
    {
        #region [ -- Public Member Methods-- ]
        /// <summary>
        /// Def1 method. Returns what type of detector is present.
        /// </summary>
        /// <param name="moduleName">Module being discussed</param>
        /// <returns>
        /// The detector type value reported by the instrument.
        /// </returns>
        public int GetDetectorType(ModuleName moduleName)
        {
            string moduleString = this.GetModuleString(moduleName);

            // Only the last character of the module string is used, so ModuleName.ModuleB gives
            // "moduleB" and the path module B.
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/system/modules/module{0}/moduleInfo/moduleSpec/detector", moduleString[moduleString.Length - 1]));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            return Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Downloads the sensitivity value to the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be downloaded</param>
        /// <param name="downloadValue">Instance of the sensitivity value</param>
        public void DownloadSensitivityValue(ModuleName moduleName, string downloadValue)
        {
            string moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/sensitivity!put?%22{1}%22", moduleString, downloadValue));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            LogTraces.Driver.Trace("HardwareLayer.DownloadSensitivityValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Uploads the temperature value of injector from the instrument
        /// </summary>
        /// <param name="moduleName">Module for which method need to be uploaded.</param>
        /// <returns>Returns the injector temperature from instrument</returns>
        public int UploadInjectorTemperatureValue(ModuleName moduleName)
        {
            string moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/injectorDieHeater/profile", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Uploads the inject time value from the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be uploaded</param>
        /// <returns>Returns the inject time value from instrument</returns>
        public int UploadInjectTimeValue(ModuleName moduleName)
        {
            string moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/inject", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            // The instrument holds seconds and the driver milliseconds: a reply of "0.25" returns
            // 250.
            return Convert.ToInt32(Convert.ToDouble(mHttpCommunication.ResponseAsString, CultureInfo.InvariantCulture) * Constants.DriverConstants.SecondsToMillisecondsMultiplier, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Uploads the disable module switch status from the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which status need to be uploaded</param>
        /// <returns>Returns whether the disable module switch is on or off from the instrument.</returns>
        public bool UploadDisableModuleValue(ModuleName moduleName)
        {
            try
            {
                string moduleString = this.GetModuleString(moduleName);

                string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/isDisabled", moduleString));
                mHttpCommunication.CreateRequest(command, Timeout, Timeout);

                // Any reply containing "true" counts as disabled; network failures are logged and
                // reported as not disabled.
                return mHttpCommunication.ResponseAsString.Contains("true");
            }
            catch (WebException webException)
            {
                LogTraces.Driver.Error("HardwareLayer.UploadDisableModuleValue() - " + webException.ToString());
            }
            return false;
        }

        /// <summary>
        /// Uploads the back flush time value from the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be uploaded</param>
        /// <returns>Returns the back flush time value from instrument</returns>
        public int UploadBackFlushTimeValue(ModuleName moduleName)
        {
            string moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/preColumnForeflushPass", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Uploads the column pressure value from the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be uploaded</param>
        /// <returns>Returns the column pressure value from instrument</returns>
        public int UploadColumnPressureValue(ModuleName moduleName)
        {
            string moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/carrierVSO/profile", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Uploads the temperature program value from the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be uploaded</param>
        /// <returns>Returns string with the temperature program value</returns>
        public string UploadTemperatureProgram(ModuleName moduleName)
        {
            string moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/columnHeater/profile", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return mHttpCommunication.ResponseAsString;
        }

        /// <summary>
        /// Uploads the data rate value from the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be uploaded.</param>
        /// <returns>Returns string with the data rate value</returns>
        public string UploadDataRateValue(ModuleName moduleName)
        {
            string moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/dataRate", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return mHttpCommunication.ResponseAsString;
        }

        /// <summary>
        /// Uploads sensitivity value from the instrument
        /// </summary>
        /// <param name="moduleName">Module for which method need to be uploaded.</param>
        /// <returns>Returns string with the sensitivity value</returns>
        public string UploadSensitivityValue(ModuleName moduleName)
        {
            string moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/sensitivity", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return mHttpCommunication.ResponseAsString;
        }

        /// <summary>
        /// Get the model method from the instrument
        /// </summary>
        /// <returns>Returns the model method from the instrument</returns>
        public string UploadModelMethodFromInstrument()
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/systemMethods/modelMethod"));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            // SimpleResponse is read here rather than ResponseAsString; the method body is passed
            // as is to CreateDriverMethodOnInstrumentWithModelMethod.
            String response = mHttpCommunication.SimpleResponse;

            LogTraces.Driver.Trace("HardwareLayer.UploadModelMethodFromInstrument() - " + response);
            return response;
        }

        /// <summary>
        /// Create the driver method on the instrument with the model method.
        /// </summary>
        /// <param name="modelMethod">model method value</param>
        public void CreateDriverMethodOnInstrumentWithModelMethod(String modelMethod)
        {
            // The whole model method is put into the query string, so the URL length grows with
            // its size.
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod!put?{0}", modelMethod));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            // An empty reply is only logged; the caller is not told that creating the method
            // failed.
            if (string.IsNullOrEmpty(mHttpCommunication.ResponseAsString))
            {
               LogTraces.Driver.Error("HardwareLayer.CreateDriverMethodOnInstrumentWithModelMethod() - Create method failed");
            }
        }

        /// <summary>
        /// Starts the Run on device by HTTP communication. 
        /// </summary>
        /// <returns>Simple response received from the instrument.</returns>
        public string StartRunOnDevice()
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/system-manager!cmd.run"));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            String response = mHttpCommunication.SimpleResponse;

            LogTraces.Driver.Trace("HardwareLayer.StartRunOnDevice() - " + response);

            return response;
        }

        /// <summary>
        /// Retrieves raw run data from the specified system location, for the specifieet module (by int = [0-3]).
        /// </summary>
        /// <param name="workingDataLocation">Hardware location for the module's data</param>
        /// <param name="moduleIndex">Integer denoting the module being discussed</param>
        /// <returns>HTTP response blob</returns>
        public string GetRunData(string workingDataLocation, int moduleIndex)
        {
            // moduleIndex 0 to 3 maps to A to D; any other index yields an empty letter and a path
            // of "module:tcd".
            string module = GetModuleString(moduleIndex);
            // workingDataLocation comes from GetRunDataLocation and is put before the detector
            // path without a separator of its own.
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "{0}/detectors/module{1}:tcd/values", workingDataLocation, module));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return mHttpCommunication.ResponseAsString;
        }

        /// <summary>
        /// Abort the run command.
        /// </summary>
        public void AbortRun()
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/system-manager!cmd.abort"));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            LogTraces.Driver.Trace("HardwareLayer.AbortRun()" + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// This would fetch the run data location, for getting the run data corresponding to the Run ID.
        /// </summary>
        /// <returns>Simple response received from the instrument</returns>
        public string GetRunDataLocation()
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/scm/sessions/system-manager/$public/workingDataLocation"));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return mHttpCommunication.ResponseAsString;
        }

        /// <summary>
        /// Upload the sample conditioner flow rate value.
        /// </summary>
        /// <returns>Returns string with the sample conditioner flow rate value.</returns>
        public string UploadSampleConditionerFlowRateValue()
        {
            string command = FormCommand(this.mIPAddress, "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/purgeFlowRate");

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return mHttpCommunication.ResponseAsString;
        }

        /// <summary>
        /// Upload the sample conditioner purge time value.
        /// </summary>
        /// <returns>Returns string with the sample conditioner purge time value.</returns>
        public int UploadPurgeTimeValue()
        {
            string command = FormCommand(this.mIPAddress, "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/purgeTime");

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Upload the sample conditioner enable heater value.
        /// </summary>
        /// <returns>Returns string with the sample conditioner enable heater value.</returns>
        public string UploadSampleConditionerEnableHeaterValue()
        {
            string command = FormCommand(this.mIPAddress, "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/heaterIsOn");
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            return mHttpCommunication.ResponseAsString;
        }

        /// <summary>
        /// Downloads the sample conditioner flow rate value to the instrument.
        /// </summary>
        /// <param name="value">Instance of the sample conditioner flow rate value</param>
        public void DownloadSampleConditionerFlowRateValue(string value)
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/purgeFlowRate!put?{0}", value));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadSampleConditionerFlowRateValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Downloads the Purge time to the instrument.
        /// </summary>
        /// <param name="value">Instance of the sample conditioner purge time</param>
        public void DownloadPurgeTimeValue(int value)
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/purgeTime!put?{0}", value));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadPurgeTimeValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Downloads the Enable Heater value to the instrument.
        /// </summary>
        /// <param name="value">Instance of the sample conditioner enable heater value</param>
        public void DownloadSampleConditionerEnableHeaterValue(string value)
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/heaterIsOn!put?{0}", value));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadSampleConditionerEnableHeaterValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Downloads the Disable module Switch Value to the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be downloaded</param>
        /// <param name="value">Disable Switch Value status of the Module</param>
        public void DownloadDisableModuleValue(ModuleName moduleName, bool value)
        {
            try
            {
                string moduleString = this.GetModuleString(moduleName);

                // The flag is sent as lowercase "true" or "false", which is what
                // UploadDisableModuleValue looks for.
                string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/isDisabled!put?{1}", moduleString, value ? "true" : "false"));
                mHttpCommunication.CreateRequest(command, Timeout, Timeout);

                LogTraces.Driver.Trace("HardwareLayer.DownloadDisableModuleValue() - " + mHttpCommunication.ResponseAsString);
            }
            catch (WebException webException)
            {
                LogTraces.Driver.Error("HArdwareLayer.DownloadDisableModuleValue - " + webException.ToString());
            }
        }

        /// <summary>
        /// Downloads the temperature value of injector to the instrument
        /// </summary>
        /// <param name="moduleName">Module for which method need to be downloaded</param>
        /// <param name="downloadValue">Instance of the injector temperature</param>
        public void DownloadInjectorTemperatureValue(ModuleName moduleName, int downloadValue)
        {
            string moduleString = this.GetModuleString(moduleName);

            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/injectorDieHeater/profile!put?{1}", moduleString, downloadValue));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            LogTraces.Driver.Trace("HardwareLayer.DownloadInjectorTemperatureValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Downloads the inject time value to the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be downloaded</param>
        /// <param name="downloadValue">Instance of the inject time value</param>
        public void DownloadInjectTimeValue(ModuleName moduleName, int downloadValue)
        {
            string moduleString = this.GetModuleString(moduleName);
            // Milliseconds are sent as seconds: 250 goes out as 0.25, formatted with the invariant
            // culture so the decimal point stays a dot.
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/inject!put?{1}", moduleString, downloadValue / 1000d));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadInjectTimeValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Downloads the back flush time value to the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be downloaded</param>
        /// <param name="downloadValue">Instance of the back flush time</param>
        public void DownloadBackFlushTimeValue(ModuleName moduleName, int downloadValue)
        {
            string moduleString = this.GetModuleString(moduleName);
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/preColumnForeflushPass!put?{1}", moduleString, downloadValue));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadBackFlushTimeValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Downloads the column pressure value to the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be downloaded</param>
        /// <param name="downloadValue">Instance of the column pressure value</param>
        public void DownloadColumnPressureValue(ModuleName moduleName, int downloadValue)
        {
            string moduleString = this.GetModuleString(moduleName);
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/carrierVSO/profile!put?{1}", moduleString, downloadValue));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadColumnPressureValue() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Downloads the temperature program value to the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be downloaded</param>
        /// <param name="downloadValue">Instance of the temperature program value</param>
        public void DownloadTemperatureProgram(ModuleName moduleName, string downloadValue)
        {
            string moduleString = this.GetModuleString(moduleName);
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/columnHeater/profile!put?{1}", moduleString, downloadValue));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadTemperatureProgram() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Downloads the total time for a module by inputting the collect time for the instrument.
        /// </summary>
        /// <param name="moduleName">Module letter for download</param>
        /// <param name="collectTime">Collect time recieved</param>
        public void DownloadTotalTimeForModule(ModuleName moduleName, double collectTime)
        {
            string moduleString = this.GetModuleString(moduleName);
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/collectTime!put?{1}", moduleString, collectTime));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadTotalTimeForModule() - " + mHttpCommunication.ResponseAsString);
        }

        /// <summary>
        /// Downloads the data rate value to the instrument.
        /// </summary>
        /// <param name="moduleName">Module for which method need to be downloaded.</param>
        /// <param name="downloadValue">Instance of the data rate value</param>
        public void DownloadDataRateValue(ModuleName moduleName, string downloadValue)
        {
            string moduleString = this.GetModuleString(moduleName);
            // %22 wraps the value in quotes, so the instrument receives it as a JSON string;
            // sensitivity is sent the same way.
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/dataRate!put?%22{1}%22", moduleString, downloadValue));

            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            LogTraces.Driver.Trace("HardwareLayer.DownloadDataRateValue() - " + mHttpCommunication.ResponseAsString);
        }
        #endregion
    }
}
