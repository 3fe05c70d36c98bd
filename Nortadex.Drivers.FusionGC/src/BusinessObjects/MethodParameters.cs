#pragma warning disable 0618
#pragma warning disable 0219
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Utilities;
using Persistent.Drivers.Helpers;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Parameters.Physics;
using Persistent.Drivers.Presenters;
using Persistent.Drivers.Presenters.RampedProgram;
using Persistent.Drivers.Reporting;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;

namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// The structure containing a row of the ColumnTemperatureProgram table parameter. To use for the Download of the Method
    /// </summary>
    [DataContract]
    internal struct TemperatureProgramRowToDownload
    {
        /// <summary>
        /// Setpoint value of the Temperature, stream serialization order means the order in which the property will be serialized
        /// </summary>
        [DataMember(Order = 1, Name = "value")]
        public double Value;

        /// <summary>
        /// The temperature change rate from the previous row, stream serialization order means the order in which the property will be serialized
        /// </summary>
        [DataMember(Order = 2, Name = "rate")]
        public double Rate;

        /// <summary>
        /// The time to stay in this row value setpoint after the rate change complete, stream serialization order means the order in which the property will be serialized
        /// </summary>
        [DataMember(Order = 3, Name = "holdTime")]
        public int HoldTime;

        /// <summary>
        /// Construct a TemperatureProgramRowToDownload to use for the Download of the Method
        /// </summary>
        /// <param name="rowValue">The Temperature Setpoint value</param>
        /// <param name="rowRate">The temperature rate change</param>
        /// <param name="rowHoldTime">The hold time at row end</param>
        public TemperatureProgramRowToDownload(double rowValue, double rowRate, int rowHoldTime)
        {
            this.Value = rowValue;
            this.Rate = rowRate;
            this.HoldTime = rowHoldTime;
        }
    }

    /// <summary>
    /// This object contains the methods parameters
    /// </summary>
    public class MethodParameters : BaseBusinessObjectContainer
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodParameters"/> class.
        /// </summary>
        /// <param name="configuration">The configuration parameter .</param>
        public MethodParameters(ConfigurationParameters configuration)
            : base("MethodParameter", GenericResources.DriverName, 1, GenericResources.DriverName, GenericResources.ModuleType)
        {
            this.Configuration = configuration;
            this.EnableSampleHeater = new BooleanParameter("EnableSampleHeater", Resources.Enable, true, Resources.Yes, Resources.No);
            this.ContinuousScanEvents = new BooleanParameter("ContinuousScanEvents", Resources.Continuous, false, Resources.Yes, Resources.No);
            this.SampleInletHeaterTemperature = new NumericalParameter<int>("SampleInletHeaterTemperature", Resources.Temperature, MethodConstants.DefaultSampleInletHeater, new Bounds<int>(MethodConstants.SampleInletHeaterLowerLimit, MethodConstants.SampleInletHeaterUpperLimit), Unit.DegreeCelsius);
            this.SamplingTime = new NumericalParameter<int>("SamplingTime", Resources.SamplingTime, MethodConstants.DefaultSamplingTime, new Bounds<int>(MethodConstants.SamplingTimeLowerLimit, MethodConstants.SamplingTimeUpperLimit), Unit.Seconds);

            // Four module slots are always created, whatever number is installed; the loops in
            // ConfigurationChanged, Print and PrintAuditTrail only visit the first
            // NumberOfModulesInstalled of them, so that value must not exceed 4.
            this.ModuleParameters = new ModuleMethodParameters[4];
            // Each module's detector type is read from the configuration at construction, by the
            // same index as its slot; later changes go through UpdateModuleDetectorType.
            this.ModuleParameters[0] = new ModuleMethodParameters("ModuleAParameters", string.Concat(Resources.Module, " ", Resources.ModuleNameA), configuration.ModuleConfiguration.ModuleDetectorType.GetValue(0));
            this.ModuleParameters[1] = new ModuleMethodParameters("ModuleBParameters", string.Concat(Resources.Module, " ", Resources.ModuleNameB), configuration.ModuleConfiguration.ModuleDetectorType.GetValue(1));
            this.ModuleParameters[2] = new ModuleMethodParameters("ModuleCParameters", string.Concat(Resources.Module, " ", Resources.ModuleNameC), configuration.ModuleConfiguration.ModuleDetectorType.GetValue(2));
            this.ModuleParameters[3] = new ModuleMethodParameters("ModuleDParameters", string.Concat(Resources.Module, " ", Resources.ModuleNameD), configuration.ModuleConfiguration.ModuleDetectorType.GetValue(3));

            this.EnableSampleConditionerHeater = new BooleanParameter("EnableSampleConditionerHeater", Resources.EnableHeater, true, Resources.Yes, Resources.No);
            this.PurgeTime = new NumericalParameter<int>("PurgeTime", Resources.PurgeTime, MethodConstants.DefaultPurgeTime, new Bounds<int>(MethodConstants.PurgeTimeLowerLimit, MethodConstants.PurgeTimeUpperLimit), Unit.Seconds);
            this.PurgeFlowRate = new EnumParameter<SampleConditionerFlowRate>("PurgeFlowRate", Resources.PurgeFlowRate, Unit.None, new string[] { Resources.High, Resources.Low }, SampleConditionerFlowRate.High);

            // Every module shares the one ModuleConfiguration instance of the configuration, so
            // module printing reads the current injector type and column description from it.
            for (int i = 0; i < 4; i++)
            {
                this.ModuleParameters[i].ModuleConfiguration = this.Configuration.ModuleConfiguration;
            }

            // The order of these Add calls sets the order of the parameters in the container.
            this.Add(this.EnableSampleHeater);
            this.Add(this.ContinuousScanEvents);
            this.Add(this.SamplingTime);
            this.Add(this.SampleInletHeaterTemperature);
            
            // The module array is added as a whole after the general parameters and before the
            // sample conditioner parameters.
            this.Add(this.ModuleParameters);

            this.Add(this.EnableSampleConditionerHeater);
            this.Add(this.PurgeTime);
            this.Add(this.PurgeFlowRate);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the configuration parameter to use
        /// </summary>
        public ConfigurationParameters Configuration { get; private set; }

        /// <summary>
        /// Gets or sets Sampling time parameter
        /// </summary>
        public NumericalParameter<int> SamplingTime { get; set; }

        /// <summary>
        /// Gets or sets Sample inlet heater temperature parameter
        /// </summary>
        public NumericalParameter<int> SampleInletHeaterTemperature { get; set; }

        /// <summary>
        /// Gets or sets Enable sample heater parameter 
        /// </summary>
        public BooleanParameter EnableSampleHeater { get; set; }

        /// <summary>
        /// Gets or sets Continuous Scan Events parameter 
        /// </summary>
        public BooleanParameter ContinuousScanEvents { get; set; }

        /// <summary>
        /// Gets or sets the Method parameters for module
        /// </summary>
        public ModuleMethodParameters[] ModuleParameters { get; set; }

        /// <summary>
        /// Gets or sets Enable sample conditioner heater parameter
        /// </summary>
        public BooleanParameter EnableSampleConditionerHeater { get; set; }

        /// <summary>
        /// Gets or sets Purge time parameter
        /// </summary>
        public NumericalParameter<int> PurgeTime { get; set; }

        /// <summary>
        /// Gets or sets Purge flow rate parameter
        /// </summary>
        public EnumParameter<SampleConditionerFlowRate> PurgeFlowRate { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method used to update bounds of the parameter based on the configuration parameter
        /// </summary>
        public void ConfigurationChanged()
        {
            // Bounds are only refreshed for installed modules; slots past NumberOfModulesInstalled
            // keep the limits they had before.
            LogTraces.Driver.Trace(CultureInfo.InvariantCulture, "MethodParameters.Configuration {0} changed", this.Configuration.Name);

            // This loop relies on the configuration having been updated before the call, since
            // each module reads its limits and the pressure unit from it.
            for (int i = 0; i < this.Configuration.NumberOfModulesInstalled.Value; i++)
            {
                this.ModuleParameters[i].ConfigurationChanged(i, this.Configuration);
                this.UpdateModuleDetectorType(i, this.Configuration.ModuleConfiguration.ModuleDetectorType.GetValue(i));
            }
        }

        /// <summary>
        /// Method that sets the detector type for the given column
        /// </summary>
        /// <param name="indx">The column identifier</param>
        /// <param name="detectorID">The detector id</param>
        public void UpdateModuleDetectorType(int indx, int detectorID)
        {
            // No range check is made here; indx must be 0 to 3 or the array access throws.
            this.ModuleParameters[indx].UpdateModuleDetectorType(detectorID);
        }
        #endregion

        #region Fast Method

        /// <summary>
        /// Print parameters.
        /// </summary>
        /// <param name="printer">The printer</param>
        /// <returns>The string containing the report</returns>
        protected override string Print(IPrinter printer)
        {
            // The general section wraps the scan events, inlet heater and conditioner
            // sub-sections, and is closed before the module sections are printed.
            printer.StartSection("GeneralParameters", Resources.GeneralParameters);

            printer.StartSection("ScanEvents", Resources.ScanEvents);
            printer.PrintParameter(this.SamplingTime);
            printer.PrintParameter(this.ContinuousScanEvents);
            printer.EndSection();

            // The inlet heater section is only printed when the hardware reports the heater
            // present.
            if (this.Configuration.IsSampleInletHeaterPresent())
            {
                printer.StartSection("SampleInletHeater", Resources.SampleInletHeater);
                printer.PrintParameter(this.EnableSampleHeater);
                // The heater temperature is printed only when the heater is enabled, so a report
                // with the heater off shows just the enable flag.
                if (this.EnableSampleHeater.Value)
                {
                    printer.PrintParameter(this.SampleInletHeaterTemperature);
                }

                printer.EndSection();
            }

            // Sample conditioner settings are printed only when the integrated conditioner is
            // installed.
            if (this.Configuration.IsIntegratedSampleConditionerInstalled.Value)
            {
                printer.StartSection("SampleConditioner", Resources.SampleConditioner);
                printer.PrintParameter(this.EnableSampleConditionerHeater);
                printer.PrintParameter(this.PurgeTime);
                printer.PrintParameter(this.PurgeFlowRate);
                printer.EndSection();
            }

            printer.EndSection();

            for (int i = 0; i < this.Configuration.NumberOfModulesInstalled.Value; i++)
            {
                // The pressure unit comes from the configuration at print time, so the same column
                // pressure is reported in the unit currently selected there.
                this.ModuleParameters[i].Print(printer, i, this.Configuration.GetPressureUnit());
            }

            return printer.Report;
        }

        /// <summary>
        /// Print Audit Trail if parameter changed.
        /// </summary>
        /// <param name="printer">The printer</param>
        /// <param name="oldParameters">Old parameters</param>
        /// <param name="newParameters">New parameters</param>
        /// <typeparam name="T">Type</typeparam>
        /// <returns>The string containing the report</returns>
        protected override string PrintAuditTrail<T>(IAuditTrailPrinter printer, T oldParameters, T newParameters)
        {
            // Both casts yield null if either argument is not a MethodParameters, and the next
            // line would then throw.
            MethodParameters oldMethod = oldParameters as MethodParameters;
            MethodParameters newMethod = newParameters as MethodParameters;

            // Unlike Print, the change record lists every general parameter whatever the installed
            // hardware or the heater enable state.
            printer.PrintAuditTrailIfParameterChanged(Resources.GeneralParameters, oldMethod.ContinuousScanEvents, newMethod.ContinuousScanEvents);
            printer.PrintAuditTrailIfParameterChanged(Resources.GeneralParameters, oldMethod.EnableSampleConditionerHeater, newMethod.EnableSampleConditionerHeater);
            printer.PrintAuditTrailIfParameterChanged(Resources.GeneralParameters, oldMethod.EnableSampleHeater, newMethod.EnableSampleHeater);
            printer.PrintAuditTrailIfParameterChanged(Resources.GeneralParameters, oldMethod.PurgeFlowRate, newMethod.PurgeFlowRate);
            printer.PrintAuditTrailIfParameterChanged(Resources.GeneralParameters, oldMethod.PurgeTime, newMethod.PurgeTime);
            printer.PrintAuditTrailIfParameterChanged(Resources.GeneralParameters, oldMethod.SampleInletHeaterTemperature, newMethod.SampleInletHeaterTemperature);
            printer.PrintAuditTrailIfParameterChanged(Resources.GeneralParameters, oldMethod.SamplingTime, newMethod.SamplingTime);

            // The module count comes from this instance's configuration, not from either of the
            // two methods being compared.
            for (int i = 0; i < this.Configuration.NumberOfModulesInstalled.Value; i++)
            {
                this.ModuleParameters[i].PrintAuditTrail(printer, oldMethod, newMethod, i, this.Configuration.GetPressureUnit());
            }

            return printer.Report;
        }
        #endregion
    }
}
