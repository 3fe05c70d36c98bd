/*
 * Builds the instrument-wide status container: four per-module status containers that share one
 * configuration, the runtime and inlet temperature values, and enum and text parameters for the
 * run and communication states. RunStateChanged turns the current run state into a description
 * text and a header icon value, then calls SetCommunicationState. SetCommunicationState also runs
 * whenever the communication state parameter changes. Because the communication check runs after
 * the run-state mapping, an instrument that is not online shows the offline icon whatever the run
 * state picked. IsDeviceReadyForRun reads only the run state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Drawing.Design;
using CodeAnalysis = System.Diagnostics.CodeAnalysis;

using Persistent.Drivers.Helpers;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Physics;
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Utilities.Units;

using Nortadex.Drivers.FusionGC.Helper;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Control;

namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// This container holds the parameters of the instrument status. These are configuration,
    /// modules, set and actual values, as well as communication and run state.
    /// </summary>
    public class StatusParameters : BaseBusinessObjectContainer
    {
        #region Constructor
        /// <summary>
        /// Status business object constructor. Initializes all parameters governing the state of the device
        /// </summary>
        /// <param name="configuration">Configuration container</param>
        public StatusParameters(ConfigurationParameters configuration)
            : base("StatusParameter",
                GenericResources.DriverName,
                (int)StatusFolderOrdinal.Count,
                GenericResources.DriverName,
                GenericResources.ModuleType
            )
        {
            // The same configuration object is kept here and handed to every module container, so
            // the readiness deltas they look up per module come from one shared source.
            Configuration = configuration;

            // Exactly four slots, filled by index in the order A, B, C, D. A module's position in
            // this array is the index its readiness checks pass to the configuration.
            ModulesStatus = new ModuleStatusParameters[4];
            // The display name joins the word for module and the module letter with a space,
            // formatted with the invariant culture so the layout does not depend on the machine
            // locale.
            ModulesStatus[0] = new ModuleStatusParameters(Identifiers.ModuleAStatus,
                String.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.Module, Resources.ModuleNameA),
                Configuration);
            ModulesStatus[1] = new ModuleStatusParameters(Identifiers.ModuleBStatus,
                String.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.Module, Resources.ModuleNameB),
                Configuration);
            ModulesStatus[2] = new ModuleStatusParameters(Identifiers.ModuleCStatus,
                String.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.Module, Resources.ModuleNameC),
                Configuration);
            ModulesStatus[3] = new ModuleStatusParameters(Identifiers.ModuleDStatus,
                String.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.Module, Resources.ModuleNameD),
                Configuration);
            // Elapsed and total runtime are kept in minutes as doubles, both starting at zero.
            ElapsedRuntime = new NumericalParameter<double>(Identifiers.EllapsedRuntime, Resources.Runtime, 0.0d, Unit.Minutes, 2);
            TotalRuntime = new NumericalParameter<double>(Identifiers.TotalRuntime, Resources.Runtime, 0.0d, Unit.Minutes, 2);
            // Inlet temperatures are whole degrees Celsius, unlike the column temperatures in the
            // module containers, which are doubles.
            ActualInletTemperature = new NumericalParameter<int>(Identifiers.ActualInletTemperature, Resources.InletTemperature, 0, Unit.DegreeCelsius);
            SetInletTemperature = new NumericalParameter<int>(Identifiers.SetInletTemperature, Resources.InletTemperature, 0, Unit.DegreeCelsius);
            // The header choices are Offline, Ready, NotReady, Error, Running, and the initial
            // index 0 selects Offline. RunStateChanged and SetCommunicationState later write
            // StatusIconOrdinal values cast to int into this parameter.
            StatusHeaderParameter = new EnumParameter(Identifiers.StatusHeaderParameter, Resources.Instrument, Unit.None,
                new[]
                {
                    Resources.Offline,
                    Resources.Ready,
                    Resources.NotReady,
                    Resources.Error,
                    Resources.Running
                },
                0);
            // Communication starts offline. The handler attached at the end of the constructor
            // keeps the description and the header in step with later changes.
            CommunicationState = new EnumParameter<InstrumentCommunicationState>(Identifiers.CommunicationState, Resources.CommunicationState, Unit.None,
                new[]
                {
                    Resources.Offline,
                    Resources.Online
                },
                InstrumentCommunicationState.Offline);
            // Seventeen display labels, one for each run state text. The initial value is Offline,
            // to match the offline communication state.
            RunState = new EnumParameter<InstrumentRunState>(Identifiers.RunState, Resources.RunState, Unit.None,
                new[]
                {
                    Resources.Offline, Resources.NotReady, Resources.Ready, Resources.Stabilizing, Resources.Running, Resources.Standby,
                    Resources.Preparing, Resources.LoadingMethod, Resources.Error, Resources.MethodLoadFailed, Resources.Shutdown,
                    Resources.Uninitialized, Resources.ErrorCarrierGasPressure, Resources.ErrorRunningTooLong, Resources.ErrorSequenceLoadFailed,
                    Resources.ErrorTryingToResumeSequenceAfterError, Resources.WaitingForModules
                },
                InstrumentRunState.Offline);
            // Both descriptions start with the offline text, so before any state change they agree
            // with the enum defaults above.
            RunStateDescription = new StringParameter(Identifiers.RunStateDescription, Resources.Status, Resources.Offline);
            CommunicationStateDescription = new StringParameter(Identifiers.CommunicationStateDescription, Resources.CommunicationState, Resources.Offline);
            // The module array is added as a whole, after which the single parameters follow.
            this.Add(ModulesStatus);
            this.Add(ElapsedRuntime);
            this.Add(TotalRuntime);
            this.Add(ActualInletTemperature);
            this.Add(SetInletTemperature);
            this.Add(StatusHeaderParameter);
            this.Add(CommunicationState);
            this.Add(RunState);
            this.Add(RunStateDescription);
            this.Add(CommunicationStateDescription);
            // Subscribed last, once StatusHeaderParameter and CommunicationStateDescription exist,
            // because the handler writes to both.
            CommunicationState.ValueChanged += CommunicationState_ValueChanged;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Access to the configuration approximation.
        /// </summary>
        public ConfigurationParameters Configuration { get;  private set; }
        /// <summary>
        /// The ModulesStatus container. Access to this group of parameters is not thread safe !
        /// Use extra care.
        /// </summary>
        public ModuleStatusParameters[] ModulesStatus { get; private set; }
        public EnumParameter<InstrumentCommunicationState> CommunicationState { get; private set; }
        public EnumParameter<InstrumentRunState> RunState { get; private set; }
        public NumericalParameter<double> ElapsedRuntime { get; private set; }
        public NumericalParameter<double> TotalRuntime { get; private set; }
        public NumericalParameter<int> ActualInletTemperature { get; private set; }
        public NumericalParameter<int> SetInletTemperature { get; private set; }
        public EnumParameter StatusHeaderParameter { get; private set; }
        public StringParameter RunStateDescription { get; private set; }
        public StringParameter CommunicationStateDescription { get; private set; }

        /// <summary>
        /// A plain settable integer with no default beyond zero. Nothing in this container reads or
        /// changes it.
        /// </summary>
        public int ForceStatusRefreshToNotReady { get; set; }
        #endregion

        #region Instrument behavior
        /// <summary>
        /// As the administrator changes the configuration of our instrument (physically or via single parameter changes),
        /// we need to notice and redo the configuration setup in the parameter loop.
        /// </summary>
        public void ConfigurationChanged()
        {
            // Only a trace line naming the configuration is written. The format uses the invariant
            // culture.
            LogTraces.Driver.Trace(CultureInfo.InvariantCulture, "StatusParameters.Configuration {0} changed", Configuration.Name);            
        }

        /// <summary>
        /// The state of the instrument has changed, we need to adjust its associated description.
        /// </summary>
        [CodeAnalysis.SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitAtRunTime",
            Justification = "Already instantiated at design-time")]
        [CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "It's fine.")]
        [CodeAnalysisAttribute.NDependExclude]
        public void RunStateChanged()
        {
            // If the run state matches no case, the description becomes this empty string and the
            // header keeps its previous value.
            string newValue = string.Empty;
            switch (RunState.ValueAsEnum)
            {
                // Transitional states such as loading a method, preparing, stabilizing, shutdown,
                // uninitialized and waiting for modules all show the NotReady icon, each with its
                // own description.
                case InstrumentRunState.LoadingMethod:
                    {
                        newValue = Resources.LoadingMethod;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.NotReady;
                        break;
                    }
                case InstrumentRunState.NotReady:
                    {
                        newValue = Resources.NotReady;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.NotReady;
                        break;
                    }
                case InstrumentRunState.Offline:
                    {
                        newValue = Resources.Offline;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.Offline;
                        break;
                    }
                case InstrumentRunState.Preparing:
                    {
                        newValue = Resources.Preparing;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.NotReady;
                        break;
                    }
                case InstrumentRunState.Ready:
                    {
                        newValue = Resources.Ready;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.Ready;
                        break;
                    }
                case InstrumentRunState.Running:
                    {
                        newValue = Resources.Running;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.Running;
                        break;
                    }
                case InstrumentRunState.Stabilizing:
                    {
                        newValue = Resources.Stabilizing;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.NotReady;
                        break;
                    }
                // Standby shares the Ready icon with Ready, but IsDeviceReadyForRun still returns
                // false for it.
                case InstrumentRunState.Standby:
                    {
                        newValue = Resources.Standby;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.Ready;
                        break;
                    }
                // Every error state, including a failed method load and the carrier gas, run-time
                // and sequence errors, maps to the Error icon. Only the description text tells
                // them apart.
                case InstrumentRunState.Error:
                    {
                        newValue = Resources.Error;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.Error;
                        break;
                    }
                case InstrumentRunState.MethodLoadingFailed:
                    {
                        newValue = Resources.MethodLoadFailed;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.Error;
                        break;
                    }
                case InstrumentRunState.ErrorCarrierGasPressure:
                    {
                        newValue = Resources.ErrorCarrierGasPressure;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.Error;
                        break;
                    }
                case InstrumentRunState.ErrorRunningTooLong:
                    {
                        newValue = Resources.ErrorRunningTooLong;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.Error;
                        break;
                    }
                case InstrumentRunState.ErrorSequenceLoadFailed:
                    {
                        newValue = Resources.ErrorSequenceLoadFailed;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.Error;
                        break;
                    }
                case InstrumentRunState.ErrorTryingToResumeSequenceAfterError:
                    {
                        newValue = Resources.ErrorTryingToResumeSequenceAfterError;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.Error;
                        break;
                    }
                case InstrumentRunState.Shutdown:
                    {
                        newValue = Resources.Shutdown;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.NotReady;
                        break;
                    }
                case InstrumentRunState.Uninitialized:
                    {
                        newValue = Resources.Uninitialized;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.NotReady;
                        break;
                    }
                case InstrumentRunState.WaitingForModules:
                    {
                        newValue = Resources.WaitingForModules;
                        StatusHeaderParameter.Value = (int)StatusIconOrdinal.NotReady;
                        break;
                    }
            }
            // The description is written once after the switch, so each case only has to pick the
            // text.
            RunStateDescription.Value = newValue;
            // This runs after the icon is chosen so that it can override it. For example, a Ready
            // run state with communication Offline ends with description Ready but header Offline.
            SetCommunicationState();
        }
        #endregion

        #region Messages
        /// <summary>
        /// Determine if the instrument is ready for a run.
        /// </summary>
        /// <returns>A boolean indicating if the instrument is ready for a run.</returns>
        public bool IsDeviceReadyForRun()
        {
            // Only the Ready state counts. Standby, Running and every other state return false,
            // even those that show a Ready icon.
            if (RunState.ValueAsEnum == InstrumentRunState.Ready)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Our instrument has gone online or offline, we modify the assiciated description.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void CommunicationState_ValueChanged(object sender, EnumValueChangedEventArgs e)
        {
            // The event arguments are ignored, and the current enum value is read again instead.
            SetCommunicationState();
        }

        /// <summary>
        /// Set the communication state according to the communication state enum value.
        /// </summary>
        private void SetCommunicationState()
        {
            // The offline text is written first, so any value other than Online leaves the
            // description offline.
            CommunicationStateDescription.Value = Resources.Offline;
            if (CommunicationState.ValueAsEnum == InstrumentCommunicationState.Online)
            {
                // When the instrument is online, the header is left untouched. It keeps whatever
                // RunStateChanged set last, so coming back online does not restore the run-state
                // icon until RunStateChanged runs again.
                CommunicationStateDescription.Value = Resources.Online;
            }
            else
            {
                // If we are not communicating, the instrument is shown as offline.
                StatusHeaderParameter.Value = (int)StatusIconOrdinal.Offline;
            }
        }
        #endregion
    }
}
