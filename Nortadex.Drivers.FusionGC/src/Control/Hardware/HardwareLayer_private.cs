using Persistent.Drivers.Utilities;
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using System.Windows.Forms;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    /// <summary>
    /// Hardware layer private methods
    /// </summary>
    public partial class HardwareLayer
    {
        #region [ -- Private Member Methods-- ]

        /// <summary>
        /// Get module string based on the module letter
        /// </summary>
        /// <param name="moduleName">Module name which needs to be converted into string.</param>
        /// <returns>Returns the module string.</returns>
        private string GetModuleString(ModuleName moduleName)
        {
            string moduleString = "";
            switch (moduleName)
            {
                case ModuleName.ModuleA:
                    moduleString = "moduleA";
                    break;
                case ModuleName.ModuleB:
                    moduleString = "moduleB";
                    break;
                case ModuleName.ModuleC:
                    moduleString = "moduleC";
                    break;
                case ModuleName.ModuleD:
                    moduleString = "moduleD";
                    break;
            }

            // A value outside ModuleA to ModuleD gives an empty string, producing a path with an
            // empty module segment.
            return moduleString;
        }

        /// <summary>
        /// Gets the module configurations and info from the instrument.
        /// </summary>
        /// <param name="configuration">Instance of Configurations for Instrument and also for Modules</param>
        private void GetModuleConfiguration(ConfigurationParameters configuration)
        {
            try
            {
                string command = string.Empty;

                // All four rows are reset to defaults each time, so modules beyond the installed
                // count never keep old values.
                for (int i = 0; i < 4; i++)
                {
                    string index = GetModuleString(i);
                    configuration.ModuleConfiguration.SetDefaultValuesToRow(i);

                    if (i < configuration.NumberOfModulesInstalled.Value)
                    {
                        configuration.ModuleConfiguration.IsModulePresent.SetValue(i, true);
                        configuration.ModuleConfiguration.ModulePresent.SetValue(i, Resources.Yes);

                        command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/system/modules/module{0}/eepromCache/modulePartNumber", index));
                        mHttpCommunication.CreateRequest(command, Timeout, Timeout);
                        configuration.ModuleConfiguration.PartNumber.SetValue(i, mHttpCommunication.ResponseAsString);

                        command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/system/modules/module{0}/eepromCache/moduleSerialNumber", index));
                        mHttpCommunication.CreateRequest(command, Timeout, Timeout);
                        configuration.ModuleConfiguration.SerialNumber.SetValue(i, mHttpCommunication.ResponseAsString);

                        command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/v1/system/systemInfo/systemSpec/slots/{0}/sampleInlet", i));
                        mHttpCommunication.CreateRequest(command, Timeout, Timeout);
                        // Only 0 maps to Front; every other reply maps to Rear.
                        configuration.ModuleConfiguration.ModuleSampleInlet.SetValueAsEnum(i, Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo) == 0 ? SampleInlet.Front : SampleInlet.Rear);

                        // Column type runs first because its limits query needs the module part
                        // number stored just above.
                        command = SetColumnType(configuration, command, i, index);
                        command = SetInjectorType(configuration, command, i, index);
                        command = SetDetectorType(configuration, command, i, index);
                        // Carrier gas is always set to helium rather than read from the
                        // instrument.
                        configuration.ModuleConfiguration.ModuleCarrierGas.SetValue(i, ConfigurationParameters.GetResourceStringForCarrierGas(CarrierGas.Helium));
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure shows a message box and is then passed on to the caller, so the
                // configuration is not treated as complete.
                MessageBox.Show(exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Get the module string based on the integer.
        /// </summary>
        /// <param name="i">Integer Value to be converted into String</param>
        /// <returns>Returns the string based on the integer.</returns>
        private static string GetModuleString(int i)
        {
            string index = "";
            switch (i)
            {
                case 0:
                    index = "A";
                    break;
                case 1:
                    index = "B";
                    break;
                case 2:
                    index = "C";
                    break;
                case 3:
                    index = "D";
                    break;
            }

            return index;
        }

        /// <summary>
        /// Set the module injector type.
        /// </summary>
        /// <param name="configuration">Instance of Configurations for Instrument and also for Modules</param>
        /// <param name="command">Command to be appended with the subsystem message.</param>
        /// <param name="index">Integer value for the module.</param>
        /// <param name="moduleString">Specific Module Civen as a string.</param>
        /// <returns>Returns the command appended with the subsystem message.</returns>
        private string SetInjectorType(ConfigurationParameters configuration, string command, int index, string moduleString)
        {
            command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/system/modules/module{0}/moduleInfo/moduleSpec/injector", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            InjectorType injectorType = InjectorType.None;

            // Replies outside 0 to 4 leave the injector type as None.
            switch (Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo))
            {
                case 0:
                    injectorType = InjectorType.FixedVolume;
                    break;
                case 1:
                    injectorType = InjectorType.VariableVolume;
                    break;
                case 2:
                    injectorType = InjectorType.LargeVolume;
                    break;
                case 3:
                    injectorType = InjectorType.BackFlushZeroPointFourMicroLiter;
                    break;
                case 4:
                    injectorType = InjectorType.BackFlushOneMicroLiter;
                    break;
            }

            configuration.ModuleConfiguration.ModuleInjectorType.SetValueAsEnum(index, injectorType);
            return command;
        }

        /// <summary>
        /// Set the module detector type.
        /// </summary>
        /// <param name="configuration">Instance of Configurations for Instrument and also for Modules</param>
        /// <param name="command">Command to be appended with the subsystem message.</param>
        /// <param name="index">Integer value for the module.</param>
        /// <param name="moduleString">Specific Module Civen as a string.</param>
        /// <returns>Returns the command appended with the subsystem message.</returns>
        private string SetDetectorType(ConfigurationParameters configuration, string command, int index, string moduleString)
        {
            command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/system/modules/module{0}/moduleInfo/moduleSpec/detector", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            int type = Convert.ToInt32(mHttpCommunication.ResponseAsString, NumberFormatInfo.InvariantInfo);
            configuration.ModuleConfiguration.ModuleDetectorType.SetValue(index, type);
            return command;
        }

        /// <summary>
        /// Set the module column type.
        /// </summary>
        /// <param name="configuration">Instance of Configurations for Instrument and also for Modules</param>
        /// <param name="command">Command to be appended with the subsystem message.</param>
        /// <param name="index">Integer value for the module.</param>
        /// <param name="moduleString">Specific Module Civen as a string.</param>
        /// <returns>Returns the command appended with the subsystem message.</returns>
        private string SetColumnType(ConfigurationParameters configuration, string command, int index, string moduleString)
        {
            command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/system/modules/module{0}/moduleInfo/moduleSpecText/column", moduleString));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);
            configuration.ModuleConfiguration.ColumnDescription.SetValue(index, mHttpCommunication.ResponseAsString);

            this.SetColumnRelatedLimits(configuration, index, moduleString);
            return command;
        }

        /// <summary>
        /// Sets the Column Related Limits from Instrument based on System Part Number and Module Part Number.
        /// </summary>
        /// <param name="configuration">Instance of Configurations for Instrument and also for Modules</param>
        /// <param name="index">Integer value for the module.</param>
        /// <param name="moduleString">Specific Module Civen as a string.</param>
        private void SetColumnRelatedLimits(ConfigurationParameters configuration, int index, string moduleString)
        {
            string command = FormCommand(this.mIPAddress, string.Format(CultureInfo.InvariantCulture, "/utilities/moduleConfigurations?systemPartNumber={0}&modulePartNumber={1}",
                                                                                                       configuration.PartNumber.Value,
                                                                                                       configuration.ModuleConfiguration.PartNumber.GetValue(index)));
            mHttpCommunication.CreateRequest(command, Timeout, Timeout);

            string responseString = string.Empty;

            // The raw response is read as code page 1252 and then re-encoded as UTF-16 because
            // DataContractJsonSerializer detects that encoding from the bytes.
            using (var response = this.mHttpCommunication.Response)
            {
                if (response != null)
                {
                    var encode = Encoding.GetEncoding(1252);
                    var stream = new StreamReader(response.GetResponseStream(), encode);
                    responseString = stream.ReadToEnd();

                }
            }

            if (!string.IsNullOrEmpty(responseString))
            {
                using (MemoryStream ms = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(responseString)))
                {
                    DataContractJsonSerializer s = new DataContractJsonSerializer(typeof(InstrumentConfiguration));

                    var jsonObject = s.ReadObject(ms) as InstrumentConfiguration;
                    // The limits are always read from the ModuleA section of the reply, whichever
                    // module index is being filled.
                    configuration.ModuleConfiguration.MaxColumnTemperature.SetValue(index, NumericalConversion.ConvertDoubleToInteger(jsonObject.ModuleA.Devices.ColumnHeater.MaxSetPoint));
                    configuration.ModuleConfiguration.MaxColumnRampageStep.SetValue(index, jsonObject.ModuleA.Devices.ColumnHeater.MaxRampRatePerSecond);
                    configuration.ModuleConfiguration.ColumnTemperatureDelta.SetValue(index, NumericalConversion.ConvertDoubleToInteger(jsonObject.ModuleA.Devices.ColumnHeater.Delta));
                    configuration.ModuleConfiguration.InjectorTemperatureDelta.SetValue(index, NumericalConversion.ConvertDoubleToInteger(jsonObject.ModuleA.Devices.InjectorDieHeater.Delta));
                    configuration.ModuleConfiguration.ColumnPressureDelta.SetValue(index, NumericalConversion.ConvertDoubleToInteger(jsonObject.ModuleA.Devices.CarrierVSO.Delta));
                    configuration.ModuleConfiguration.InjectTimeMaxLimit.SetValue(index, NumericalConversion.ConvertDoubleToInteger(jsonObject.ModuleA.FlowStates.ValueNames.Inject.DurationLimit));
                }
            }
        }
        #endregion
    }
}
