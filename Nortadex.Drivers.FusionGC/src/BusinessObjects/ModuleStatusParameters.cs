using System;

using Persistent.Drivers.Helpers;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Parameters.Physics;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;

using Nortadex.Drivers.FusionGC.Helper;
using Nortadex.Drivers.FusionGC.Resource;

namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// This container represents a possible module in the Fusion instrument.
    /// </summary>
    public class ModuleStatusParameters : BaseBusinessObjectContainer
    {
        /// <summary>
        /// Constant marking the allowed variance for a column temperature.
        /// </summary>
        private const int ColumnTemperatureDelta = 1;
        /// <summary>
        /// Constant marking the allowed variance for a column pressure.
        /// </summary>
        private const int ColumnPressureDelta = 5;
        /// <summary>
        /// Constant marking the allowed variance for a injector temperature.
        /// </summary>
        private const int InjectorTemperatureDelta = 10;

        #region Constructor
        /// <summary>
        /// Parameters associated to a GC module.
        /// </summary>
        /// <param name="identifier">The business object identifier.</param>
        /// <param name="name">The business object name.</param>
        /// <param name="configuration">Configuration container</param>
        public ModuleStatusParameters(string identifier, string name, ConfigurationParameters configuration)
            : base(identifier,
                   name,
                   (int)ModuleStatusFolderOrdinal.Status,
                   GenericResources.DriverName)
        {
            // Shared with the owning status container; the readiness checks read per module
            // tolerances from it.
            Configuration = configuration;
            Module = new EnumParameter<ModuleName>(Identifiers.Module, Resources.Name, Unit.None,
                new[] { Resources.ModuleNameA, Resources.ModuleNameB, Resources.ModuleNameC, Resources.ModuleNameD },
                ModuleName.ModuleA);
            FlowManifoldHeater = new NumericalParameter<int>(Identifiers.FlowManifoldHeater,
                ResourcesHelper.GetEnglishResource<string>(Resources.ResourceManager,
                                                           () => Resources.Actual), 0, Unit.DegreeCelsius);
            RunState = new EnumParameter<ModuleRunState>(Identifiers.RunState, Resources.RunState, Unit.None,
                new[] { Resources.NotReady, Resources.Ready, Resources.Running, Resources.Offline },
                ModuleRunState.Offline);
            InjectorTemperature = new NumericalParameter<int>(Identifiers.InjectorTemperature, Resources.InjectorTemperature, 0, Unit.DegreeCelsius);
            InjectorTemperatureSetPoint = new NumericalParameter<int>(Identifiers.InjectorTemperatureSetpoint, Resources.InjectorTemperature, 0, Unit.DegreeCelsius);
            ExternalColumnTemperature = new NumericalParameter<int>(Identifiers.ExternalColumnTemperature,
                ResourcesHelper.GetEnglishResource<string>(Resources.ResourceManager,
                                                           () => Resources.Actual), 0, Unit.DegreeCelsius);
            ActualColumnTemperature = new NumericalParameter<double>(Identifiers.ActualColumnTemperature, Resources.ColumnTemperature, 0.0d, Unit.DegreeCelsius, 1);
            SetColumnTemperature = new NumericalParameter<double>(Identifiers.SetColumnTemperature, Resources.ColumnTemperature, 0.0d, Unit.DegreeCelsius, 1);
            TCDTemperature = new NumericalParameter<int>(Identifiers.TCDTemperature,
                ResourcesHelper.GetEnglishResource<string>(Resources.ResourceManager,
                                                           () => Resources.Actual), 0, Unit.DegreeCelsius);
            // Index 0 selects psi, so pressures start in psi until the selection changes.
            UnitSelection = new UnitSelectionParameter(Identifiers.UnitSelection, "UnitSelection",
                                                       new[] {Unit.PSI, Unit.KPascal}, 0);
            // The pressure unit comes from the selection at construction time only; later changes
            // to UnitSelection are not applied here.
            ActualColumnHeadPressure = new PressureParameter(Identifiers.ActualColumnHeadPressure, Resources.ColumnHeadPressure, 0.0d,
                                                                                 null, UnitSelection.ValueAsUnit, 1);
            // psi is shown without decimals and kPa with one, for example 15 psi against 101.3
            // kPa.
            ActualColumnHeadPressure.UserDefinedPrecisions.Add(Unit.PSI, 0);
            ActualColumnHeadPressure.UserDefinedPrecisions.Add(Unit.KPascal, 1);
            SetColumnHeadPressure = new PressureParameter(Identifiers.SetColumnHeadPressure, Resources.ColumnHeadPressure, 0.0d,
                                                                                 null, UnitSelection.ValueAsUnit, 1);
            SetColumnHeadPressure.UserDefinedPrecisions.Add(Unit.PSI, 0);
            SetColumnHeadPressure.UserDefinedPrecisions.Add(Unit.KPascal, 1);
            // Uses the module name as label; the label order must match StatusIconOrdinal because
            // values are written as integer indexes.
            ModuleStatusHeaderParameter = new EnumParameter(Identifiers.ModuleStatusHeaderParameter, name, Unit.None,
                new[]
                {
                    Resources.Offline,
                    Resources.Ready,
                    Resources.NotReady,
                    Resources.Error,
                    Resources.Running
                },
                0);
            IsModuleOnline = new BooleanParameter(Identifiers.IsModuleOnline, Resources.Online, false);
            IsModuleRunning = new BooleanParameter(Identifiers.IsModuleRunning, Resources.Running, false);
            this.Add(Module);
            this.Add(FlowManifoldHeater);
            this.Add(RunState);
            this.Add(InjectorTemperature);
            this.Add(InjectorTemperatureSetPoint);
            this.Add(ExternalColumnTemperature);
            this.Add(ActualColumnTemperature);
            this.Add(SetColumnTemperature);
            this.Add(TCDTemperature);
            this.Add(ActualColumnHeadPressure);
            this.Add(SetColumnHeadPressure);
            this.Add(ModuleStatusHeaderParameter);
            this.Add(IsModuleOnline);
            this.Add(IsModuleRunning);
        }
        #endregion

        #region Properties
        public EnumParameter<ModuleName> Module { get; private set; }
        public NumericalParameter<int> FlowManifoldHeater { get; private set; }
        public EnumParameter<ModuleRunState> RunState { get; private set; }
        public NumericalParameter<int> InjectorTemperature { get; private set; }
        public NumericalParameter<int> InjectorTemperatureSetPoint { get; private set; }
        public NumericalParameter<int> ExternalColumnTemperature { get; private set; }
        public NumericalParameter<double> ActualColumnTemperature { get; private set; }
        public NumericalParameter<double> SetColumnTemperature { get; private set; }
        public NumericalParameter<int> TCDTemperature { get; private set; }
        public PressureParameter ActualColumnHeadPressure { get; private set; }
        public PressureParameter SetColumnHeadPressure { get; private set; }
        public EnumParameter ModuleStatusHeaderParameter { get; private set; }
        public BooleanParameter IsModuleOnline { get; private set; }
        /// <summary>
        /// Access to the configuration approximation.
        /// </summary>
        public ConfigurationParameters Configuration { get; private set;}
        /// <summary>
        /// Boolean flagging if the module is currently running.
        /// </summary>
        public BooleanParameter IsModuleRunning { get; private set; }
        /// <summary>
        /// Flag for the units (psi/kPa) selected for this run.
        /// </summary>
        public UnitSelectionParameter UnitSelection { get; private set; }
        #endregion

        #region Module Status Logic
        /// <summary>
        /// Process logic to determine the current status of the module
        /// </summary>
        /// <param name="moduleIndex">The index of the module.</param>
        public void DetermineModuleStatus(int moduleIndex)
        {
            // Online is checked first: an offline module is reported Offline even if the running
            // flag is still set.
            if (IsModuleOnline.Value)
            {
                // A running module skips the tolerance checks, so drifting temperatures during a
                // run never mark it NotReady.
                if (IsModuleRunning.Value)
                {
                    ModuleStatusHeaderParameter.Value = (int)StatusIconOrdinal.Running;
                    RunState.ValueAsEnum = ModuleRunState.Running;
                }
                else
                {
                    // All three checks must pass; the pressure check runs first and short circuits
                    // the rest when it fails.
                    if (IsColumnPressureReady(moduleIndex) && 
                        IsColumnTemperatureReady(moduleIndex) && 
                        IsInjectorTemperatureReady(moduleIndex))
                    {
                        ModuleStatusHeaderParameter.Value = (int)StatusIconOrdinal.Ready;
                        RunState.ValueAsEnum = ModuleRunState.Ready;
                    }
                    else
                    {
                        ModuleStatusHeaderParameter.Value = (int)StatusIconOrdinal.NotReady;
                        RunState.ValueAsEnum = ModuleRunState.NotReady;
                    }
                }
            }
            else
            {
                // Icon and run state are always set together in every branch so they cannot
                // disagree.
                ModuleStatusHeaderParameter.Value = (int)StatusIconOrdinal.Offline;
                RunState.ValueAsEnum = ModuleRunState.Offline;
            }
        }

        /// <summary>
        /// Determine if the injector is up to spec.
        /// </summary>
        /// <param name="moduleIndex">The index of the module</param>
        /// <returns>A boolean indicating if the injector is up to spec.</returns>
        public bool IsInjectorTemperatureReady(int moduleIndex)
        {
            // The tolerance bounds are inclusive: with setpoint 250 and delta 10, actual values
            // from 240 to 260 are ready.
            int actualInjectorTemperature = InjectorTemperature.Value;
            int targetInjectorTemperature = InjectorTemperatureSetPoint.Value;
            // The tolerance is read per module index from configuration; the class constants of
            // the same name are not used here.
            int injectorTemperatureDelta = Configuration.ModuleConfiguration.InjectorTemperatureDelta.GetValue(moduleIndex);
            if (actualInjectorTemperature <= targetInjectorTemperature + injectorTemperatureDelta &&
                actualInjectorTemperature >= targetInjectorTemperature - injectorTemperatureDelta)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Determine if the temperature ths column heater is up to spec.
        /// </summary>
        /// <param name="moduleIndex">The index of the module</param>
        /// <returns>A boolean indicating  if the temperature ths column heater is up to spec.</returns>
        public bool IsColumnTemperatureReady(int moduleIndex)
        {
            // Temperatures are doubles but the delta is an integer, so a delta of 1 around 80.0
            // accepts 79.0 to 81.0.
            double actualTemperature = ActualColumnTemperature.Value;
            double targetTemperature = SetColumnTemperature.Value;
            int columnTemperatureDelta = Configuration.ModuleConfiguration.ColumnTemperatureDelta.GetValue(moduleIndex);
            if (actualTemperature <= targetTemperature + columnTemperatureDelta &&
                actualTemperature >= targetTemperature - columnTemperatureDelta)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Determine if the pressure ths column heater is up to spec.
        /// </summary>
        /// <param name="moduleIndex">The index of the module</param>
        /// <returns>A boolean indicating  if the pressure ths column heater is up to spec.</returns>
        public bool IsColumnPressureReady(int moduleIndex)
        {
            // Both pressures are converted to integers before comparing, so fractions such as 0.4
            // kPa are lost and a tolerance of 5 applies to whole units.
            int actualPressure = NumericalConversion.ConvertDoubleToInteger(ActualColumnHeadPressure.Value);
            int targetPressure = NumericalConversion.ConvertDoubleToInteger(SetColumnHeadPressure.Value);
            int columnPressureDelta = Configuration.ModuleConfiguration.ColumnPressureDelta.GetValue(moduleIndex);
            // Compared in whatever unit the pressure parameters hold, so the same delta is much
            // tighter in kPa than in psi.
            if (actualPressure <= targetPressure + columnPressureDelta &&
                actualPressure >= targetPressure - columnPressureDelta)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
