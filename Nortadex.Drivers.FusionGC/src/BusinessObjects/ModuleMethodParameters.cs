#pragma warning disable 0618
#pragma warning disable 0219
using System.Globalization;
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
    /// This object contains the Module Method parameters
    /// </summary>
    public class ModuleMethodParameters : BaseBusinessObjectContainer
    {
        /// <summary>
        /// Maximum number of lines of the temperature program
        /// </summary>
        public const int MAXTEMPERATUREPROGRAMLINES = 10;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleMethodParameters"/> class.
        /// </summary>
        /// <param name="identifier">The identifier of the parameters</param>
        /// <param name="name">The name of the parameters</param>
        /// <param name="detectorID">Detector type ID</param>
        public ModuleMethodParameters(string identifier, string name, int detectorID)
            : base(identifier, name, 0, GenericResources.DriverName)
        {
            // DetectorType and ModuleDetectorType hold the same id; UpdateModuleDetectorType keeps
            // the two in step.
            this.DetectorType = detectorID;
            this.DisableModule = new BooleanParameter("DisableModule", Resources.DisableModule, false, Resources.Yes, Resources.No);

            this.InjectorTemperature = new NumericalParameter<int>("InjectorTemperature", Resources.Temperature, MethodConstants.DefaultInjectorTemperature, Unit.DegreeCelsius);
            // Injector temperature stays limited to 20 to 100 and is not changed by
            // UpdateParameterBounds.
            this.InjectorTemperature.Bounds = new Bounds<int>(MethodConstants.InjectorTemperatureLowerLimit, MethodConstants.InjectorTemperatureUpperLimit);
            this.InjectTime = new NumericalParameter<int>("InjectTime", Resources.InjectTime, MethodConstants.DefaultInjectTime, Unit.mSeconds);

            this.BackFlushTime = new NumericalParameter<int>("BackflushTime", Resources.BackflushTime, MethodConstants.DefaultBackFlush, Unit.Seconds);

            string[] dataRatesTCD2 = new string[] { Resources.Fifty, Resources.OneHundred, Resources.TwoHundred, Resources.FourHundred };
            this.TCDDataRate2 = new EnumParameter<DataRateTCD2>("TCDDataRate2", Resources.DataRate, Unit.Hertz, dataRatesTCD2, DataRateTCD2.TwoHundred);

            string[] dataRatesTCD1 = new string[] { Resources.TwentySevenAndHalf, Resources.FiftyFive, Resources.HundredAndTen };
            this.TCDDataRate1 = new EnumParameter<DataRate>("TCDDataRate1", Resources.DataRate, Unit.Hertz, dataRatesTCD1, DataRate.HundredAndTen);

            this.TCDSensitivity = new EnumParameter<Sensitivity>("TCDSensitivity", Resources.Sensitivity, Unit.None, new string[] { Resources.High, Resources.Standard }, Sensitivity.Standard);

            this.UnitSelection = new UnitSelectionParameter("UnitSelection", "UnitSelection", new Unit[] { Unit.PSI, Unit.KPascal }, 0);
            // Column pressure is 10 to 50 with a default of 30, in the unit held by UnitSelection;
            // psia shows no decimals and the other unit shows one.
            this.ColumnPressure = new PressureParameter("ColumnPressure", Resources.ColumnPressure, MethodConstants.DefaultColumnPressure, new Bounds<double>(MethodConstants.ColumnPressureLowerLimit, MethodConstants.ColumnPressureUpperLimit), this.UnitSelection.ValueAsUnit, 0);
            this.ColumnPressure.UserDefinedPrecisions.Add(Unit.PSI, 0);
            this.ColumnPressure.UserDefinedPrecisions.Add(Unit.KPascal, 1);

            // The temperature program is built with a starting temperature of 50 and a hold time of 20;
            // its column limits are set by SetTemperatureTableProperties below.
            this.ColumnTemperatureProgram = new RampedProgramParameter("ColumnTemperatureProgram", Resources.ColumnTemperatureProgram, 11, MethodConstants.TemperatureProgramInitialSetPoint, MethodConstants.TemperatureProgramInitialHoldTime, Unit.DegreeCelsius);
            this.ColumnTemperatureProgramDataPresenter = new RampedProgramDataPresenter(this.ColumnTemperatureProgram, null);

            // Starts at -1 and is overwritten at once with the detector id passed in.
            this.ModuleDetectorType = new NumericalParameter<int>("Detector type", Resources.Detector, -1, Unit.None);
            this.ModuleDetectorType.Value = detectorID;

            // Column names, units, precisions and default bounds must be set before the program is
            // added to the container.
            this.SetTemperatureTableProperties();

            // All module parameters grouped together for Audit trail (Columns of table of multi-module)
            this.Add(this.DisableModule);

            // These parameters are grouped in the container so all modules line up column by
            // column in a multi-module change record.
            this.Add(this.InjectorTemperature);
            this.Add(this.InjectTime);
            this.Add(this.BackFlushTime);

            this.Add(this.TCDSensitivity);

            this.Add(this.TCDDataRate1);
            this.Add(this.TCDDataRate2);

            this.Add(this.ColumnPressure);
            this.Add(this.ColumnTemperatureProgram);

            // Module detectors type exposed hidden parameter to the method parameter list
            this.Add(this.ModuleDetectorType);
        }

        #endregion

        #region Properties

        /// <summary>
        /// <para>Gets or sets the Injector temperature parameter</para>
        /// </summary>
        public NumericalParameter<int> InjectorTemperature { get; set; }

        /// <summary>
        /// <para>Gets or sets the Inject time parameter</para>
        /// </summary>
        public NumericalParameter<int> InjectTime { get; set; }

        /// <summary>
        /// <para>Gets or sets Back flush time parameter</para>
        /// </summary>
        public NumericalParameter<int> BackFlushTime { get; set; }

        /// <summary>
        /// <para>Gets or sets Column temperature program parameter</para>
        /// </summary>
        public RampedProgramParameter ColumnTemperatureProgram { get; set; }

        /// <summary>
        /// Gets or sets the Column temperature program data presenter
        /// </summary>
        public RampedProgramDataPresenter ColumnTemperatureProgramDataPresenter { get; set; }

        /// <summary>
        /// <para>Gets or sets Column pressure parameter</para>
        /// </summary>
        public PressureParameter ColumnPressure { get; set; }

        /// <summary>
        /// <para>Gets or sets TCD sensitivity parameter</para>
        /// </summary>
        public EnumParameter<Sensitivity> TCDSensitivity { get; set; }

        /// <summary>
        /// <para>Gets or sets the module configuration parameters</para>
        /// </summary>
        public ModuleConfigurationParameters ModuleConfiguration { get; set; }

        /// <summary>
        /// <para>Gets or sets the Method Unit Selection instance</para>
        /// </summary>
        public UnitSelectionParameter UnitSelection { get; private set; }

        /// <summary>
        /// <para>Gets or sets the module presence</para>
        /// </summary>
        public BooleanParameter DisableModule { get; private set; }

        /// <summary>
        /// Gets or sets the detector type
        /// </summary>
        public int DetectorType { get; set; }

        /// <summary>
        /// Gets or sets the TCD data rate for detector type 1
        /// </summary>
        public EnumParameter<DataRate> TCDDataRate1 { get; set; }

        /// <summary>
        /// Gets or sets the TCD data rate for detector type 3
        /// </summary>
        public EnumParameter<DataRateTCD2> TCDDataRate2 { get; set; }

        /// <summary>
        /// Gets or sets Detector type parameter
        /// </summary>
        public NumericalParameter<int> ModuleDetectorType { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the Temperature Profile in Json Form to put into the RCNetMethod 
        /// The Temperature Profile to pass trough the RCNetMethod is of the form [{"value":60.0,"rate":0.1,"holdTime":10},{"value":68.0,"rate":8.0,"holdTime":0},{"value":78.0,"rate":10.0,"holdTime":10},{"value":150.0,"rate":15.0,"holdTime":10},{"value":200.0,"rate":50.0,"holdTime":10},{"value":30.0,"rate":30.0,"holdTime":5}] 
        /// </summary>
        /// <param name="parameter">Reference of the RampedProgramParameter</param>
        /// <returns>Temperature Profile in Json Form</returns>
        public static string GetRampTimeProgramInJsonForm(RampedProgramParameter parameter)
        {
            // The JSON holds RowCount - 1 rows, so the last row of the program is never written. A
            // program of 3 rows gives a 2-element array.
            TemperatureProgramRowToDownload[] rowsList = new TemperatureProgramRowToDownload[parameter.RowCount - 1];

            for (int index = 0; index < (parameter.RowCount - 1); index++)
            {
                // The hold time is stored as a double in the table but sent as an int;
                // Convert.ToInt32 rounds half to even, so 2.5 becomes 2.
                rowsList[index] = new TemperatureProgramRowToDownload(parameter.SetPointColumn.GetValue(index), parameter.RateColumn.GetValue(index), System.Convert.ToInt32(parameter.HoldTimeColumn.GetValue(index)));
            }

            // Field names and order in the JSON come from the DataMember attributes: value, rate,
            // holdTime.
            return JsonHelper.Serialize<TemperatureProgramRowToDownload[]>(rowsList);
        }

        /// <summary>
        /// Sets the Temperature Profile of a given ColumnTemperatureProgram Parameter passing a Temperature Profile under Json Form
        /// The Temperature Profile to pass trough the RCNetMethod is of the form [{"value":60.0,"rate":0.1,"holdTime":10},{"value":68.0,"rate":8.0,"holdTime":0},{"value":78.0,"rate":10.0,"holdTime":10},{"value":150.0,"rate":15.0,"holdTime":10},{"value":200.0,"rate":50.0,"holdTime":10},{"value":30.0,"rate":30.0,"holdTime":5}] 
        /// </summary>
        /// <param name="parameter">The Ramped Program Parameter</param>
        /// <param name="rampProgramSettings">The Temperature Profile under Json Format</param>
        public static void SetRampTimeProgramInJsonForm(RampedProgramParameter parameter, string rampProgramSettings)
        {
            // The input must hold at least one row; an empty array fails at rowsList[0] below.
            TemperatureProgramRowToDownload[] rowsList = JsonHelper.Deserialize<TemperatureProgramRowToDownload[]>(rampProgramSettings);

            // First two rows are already present - Initial Hold_Time
            parameter.ResetToDefault();

            // Set first row
            parameter.SetPointColumn.SetValue(0, rowsList[0].Value);
            // The rate of the first JSON row is never read; only its setpoint and hold time are
            // used.
            parameter.HoldTimeColumn.SetValue(0, System.Convert.ToDouble(rowsList[0].HoldTime));
            // After reset the program is expected to hold enough rows that adding Length - 1 more
            // covers every JSON index. Six JSON rows add five.
            parameter.AddRows(rowsList.Length - 1);

            for (int index = 1; index < rowsList.Length; index++)
            {
                // First row already taken into account previously
                parameter.HoldTimeColumn.SetValue(index, System.Convert.ToDouble(rowsList[index].HoldTime));
                // Values go in without their own check here; any limit check is left to the
                // columns' current bounds.
                parameter.SetPointColumn.SetValue(index, rowsList[index].Value);
                parameter.RateColumn.SetValue(index, rowsList[index].Rate);
            }
        }

        /// <summary>
        /// Method that sets the detector type for the given column
        /// </summary>
        /// <param name="detectorID">The detector id</param>
        public void UpdateModuleDetectorType(int detectorID)
        {
            this.DetectorType = detectorID;
            // Both copies are updated together so printing, which reads DetectorType, and the
            // saved method agree.
            this.ModuleDetectorType.Value = detectorID;
        }

        #endregion

        #region Fast Method
        /// <summary>
        /// Print parameters.
        /// </summary>
        /// <param name="printer">The printer</param>
        /// <param name="moduleIndex">Module Index</param>
        /// <param name="pressureUnit">Pressure unit</param>
        public void Print(IPrinter printer, int moduleIndex, Unit pressureUnit)
        {
            printer.StartSection("ModuleParameters", this.Name);

            printer.PrintParameter(this.DisableModule);

            // The injector type and the column description are read from the shared module
            // configuration by moduleIndex; ModuleConfiguration must be set before printing.
            printer.StartSection("InjectorParameters", Resources.Injector + " - " + this.ModuleConfiguration.ModuleInjectorType.ValueToString(moduleIndex, CultureInfo.CurrentCulture));
            printer.PrintParameter(this.InjectorTemperature);
            printer.PrintParameter(this.InjectTime);
            // Back flush time is only printed for the two back flush injector types, though it is
            // always part of the parameters.
            if (this.ModuleConfiguration.ModuleInjectorType.GetValueAsEnum(moduleIndex) == InjectorType.BackFlushOneMicroLiter ||
                this.ModuleConfiguration.ModuleInjectorType.GetValueAsEnum(moduleIndex) == InjectorType.BackFlushZeroPointFourMicroLiter)
            {
                printer.PrintParameter(this.BackFlushTime);
            }

            printer.EndSection();

            printer.StartSection("ColumnParameters", Resources.Column + " - " + this.ModuleConfiguration.ColumnDescription.ValueToString(moduleIndex, CultureInfo.CurrentCulture));
            printer.PrintPhysicParameterWithSpecifiedUnit(this.ColumnPressure, pressureUnit);
            printer.PrintTableParameter(this.ColumnTemperatureProgramDataPresenter);
            printer.EndSection();

            // Detector type 3 prints the second TCD data rate list; any other id, including -1,
            // prints the first.
            if (this.DetectorType == (int)BusinessObjects.DetectorType.TCD2)
            {
                printer.StartSection("Detector", Resources.Detector + " - " + Resources.TCD + "2");
                printer.PrintParameter(this.TCDDataRate2);
            }
            else
            {
                printer.StartSection("Detector", Resources.Detector + " - " + Resources.TCD);
                printer.PrintParameter(this.TCDDataRate1);
            }

            printer.PrintParameter(this.TCDSensitivity);
            printer.EndSection();

            printer.EndSection();
        }

        /// <summary>
        /// Print Audit Trail if parameter changed.
        /// </summary>
        /// <param name="printer">The printer</param>
        /// <param name="oldMethod">old method</param>
        /// <param name="newMethod">new method</param>
        /// <param name="moduleIndex">Module Index</param>
        /// <param name="pressureUnit">Pressure unit</param>
        public void PrintAuditTrail(IAuditTrailPrinter printer, MethodParameters oldMethod, MethodParameters newMethod, int moduleIndex, Unit pressureUnit)
        {
            printer.PrintAuditTrailIfParameterChanged(this.Name, oldMethod.ModuleParameters[moduleIndex].DisableModule, newMethod.ModuleParameters[moduleIndex].DisableModule);
            printer.PrintAuditTrailIfParameterChanged(this.Name, oldMethod.ModuleParameters[moduleIndex].InjectTime, newMethod.ModuleParameters[moduleIndex].InjectTime);
            printer.PrintAuditTrailIfParameterChanged(this.Name, oldMethod.ModuleParameters[moduleIndex].InjectorTemperature, newMethod.ModuleParameters[moduleIndex].InjectorTemperature);
            printer.PrintAuditTrailIfParameterChanged(this.Name, oldMethod.ModuleParameters[moduleIndex].BackFlushTime, newMethod.ModuleParameters[moduleIndex].BackFlushTime);

            // The data rate branch follows the old method's detector type, so a change of detector
            // type between the two methods compares the old detector's rate only.
            if (oldMethod.ModuleParameters[moduleIndex].DetectorType == (int)BusinessObjects.DetectorType.TCD2)
            {
                printer.PrintAuditTrailIfParameterChanged(this.Name, oldMethod.ModuleParameters[moduleIndex].TCDDataRate2, newMethod.ModuleParameters[moduleIndex].TCDDataRate2);
            }
            else
            {
                printer.PrintAuditTrailIfParameterChanged(this.Name, oldMethod.ModuleParameters[moduleIndex].TCDDataRate1, newMethod.ModuleParameters[moduleIndex].TCDDataRate1);
            }

            printer.PrintAuditTrailIfParameterChanged(this.Name, oldMethod.ModuleParameters[moduleIndex].TCDSensitivity, newMethod.ModuleParameters[moduleIndex].TCDSensitivity);
            // Column pressure is compared and shown in the unit passed in, not in each method's
            // own unit selection.
            printer.PrintAuditTrailIfPhysicParameterChangedWithSpecifiedUnit(this.Name, oldMethod.ModuleParameters[moduleIndex].ColumnPressure, newMethod.ModuleParameters[moduleIndex].ColumnPressure, pressureUnit);
            printer.PrintAuditTrailIfTableParameterChanged(this.Name, oldMethod.ModuleParameters[moduleIndex].ColumnTemperatureProgramDataPresenter, newMethod.ModuleParameters[moduleIndex].ColumnTemperatureProgramDataPresenter);
        }
        
        /// <summary>
        /// Method used to update bounds of the parameter based on the configuration parameter
        /// </summary>
        /// <param name="moduleIndex">The module index</param>
        /// <param name="configuration">The configuration parameters</param>
        public void ConfigurationChanged(int moduleIndex, ConfigurationParameters configuration)
        {
            this.UpdateParameterBounds(moduleIndex, configuration);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Update the bounds of method parameter based on the module
        /// </summary>
        /// <param name="moduleIndex">The module index</param>
        /// <param name="configuration">The configuration parameter</param>
        private void UpdateParameterBounds(int moduleIndex, ConfigurationParameters configuration)
        {
            // The pressure unit of this module follows the configuration, so the column pressure
            // value is shown in that unit.
            this.UnitSelection.ValueAsUnit = configuration.GetPressureUnit();
            // The upper limit of inject time comes from this module's hardware; the lower limit
            // stays 0.
            this.InjectTime.Bounds = new Bounds<int>(0, configuration.ModuleConfiguration.InjectTimeMaxLimit.GetValue(moduleIndex));

            // The setpoint's upper limit of 300 and the rate's upper limit of 10, set at
            // construction, are replaced by this module's hardware limits; the lower limits stay
            // at 30 and 0.1.
            this.ColumnTemperatureProgram.SetPointColumn.Bounds = new Bounds<double>(MethodConstants.TemperatureColumnLowerLimit, System.Convert.ToDouble(configuration.ModuleConfiguration.MaxColumnTemperature.GetValue(moduleIndex)));
            this.ColumnTemperatureProgram.RateColumn.Bounds = new Bounds<double>(MethodConstants.RateColumnLowerLimit, System.Convert.ToDouble(configuration.ModuleConfiguration.MaxColumnRampageStep.GetValue(moduleIndex)));
            // The sensitivity held in the container is reset to Standard.
            this.TCDSensitivity.ValueAsEnum = Sensitivity.Standard;
        }

        /// <summary>
        /// Set the temperature table properties
        /// </summary>
        private void SetTemperatureTableProperties()
        {
            // Hold times and the running total are both limited to 0 to 3600 seconds of time units
            // and shown with no decimals or two decimals.
            this.ColumnTemperatureProgram.HoldTimeColumn.Bounds = new Bounds<double>(0d, MethodConstants.TimeColumnUpperLimit);
            this.ColumnTemperatureProgram.HoldTimeColumn.Name = Resources.Time;
            this.ColumnTemperatureProgram.HoldTimeColumn.Unit = Unit.Seconds;
            this.ColumnTemperatureProgram.HoldTimeColumn.Precision = 0;

            this.ColumnTemperatureProgram.RateColumn.Precision = 1;
            // These rate and setpoint bounds are only defaults until UpdateParameterBounds
            // replaces them with the module's limits.
            this.ColumnTemperatureProgram.RateColumn.Bounds = new Bounds<double>(MethodConstants.RateColumnLowerLimit, MethodConstants.RateColumnUpperLimit);
            this.ColumnTemperatureProgram.RateColumn.Name = Resources.RampRate;
            this.ColumnTemperatureProgram.RateColumn.Unit = Unit.DegreeCelsiusPerMinute;

            this.ColumnTemperatureProgram.SetPointColumn.Precision = 1;
            this.ColumnTemperatureProgram.SetPointColumn.Bounds = new Bounds<double>(MethodConstants.TemperatureColumnLowerLimit, MethodConstants.TemperatureColumnUpperLimit);
            this.ColumnTemperatureProgram.SetPointColumn.Name = Resources.Temperature;

            this.ColumnTemperatureProgram.CurrentTimeColumn.Precision = 2;
            this.ColumnTemperatureProgram.CurrentTimeColumn.Name = Resources.Total;
            this.ColumnTemperatureProgram.CurrentTimeColumn.Unit = Unit.Seconds;
            this.ColumnTemperatureProgram.CurrentTimeColumn.Bounds = new Bounds<double>(0d, MethodConstants.TimeColumnUpperLimit);
        }
        #endregion
    }
}
