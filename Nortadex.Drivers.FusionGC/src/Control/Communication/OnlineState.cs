/*
 * Implements the Online state of the driver's communication state machine by turning kernel
 * requests into calls on Owner.HardwareLayer and keeping the shared ActualSettings parameters in
 * step with the device. Status polling copies configuration and status under the parameters lock
 * and fills the copies from the device while the lock is released. It then writes them back, turns
 * the instrument's JSON list of state strings into a run state, and reports device errors through
 * the error manager. Method download and upload map MethodParameters fields to individual device
 * settings, module by module and by index, converting enums and booleans to the device's strings
 * and back. Entering the state aborts any run and forces five NotReady polls. A WebException
 * during status polling reports a lost connection and switches to ConnectingState, while most
 * other operations log WebExceptions and carry on.
 */
namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq.Expressions;
    using System.Net;
    using System.Threading;
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Nortadex.Drivers.FusionGC.DataCollection;
    using Nortadex.Drivers.FusionGC.Logs;
    using Nortadex.Drivers.FusionGC.Resource;
    using Nortadex.Drivers.FusionGC.Utilities;
    using Persistent.Drivers.Libraries.RCnet.Notification;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Utilities;

    /// <summary>
    /// This class Represents the behavior of the Online state
    /// </summary>
    internal class OnlineState : BaseCommunicationState
    {
        /// <summary>
        /// Detector type reported by modules that use the second TCD data rate set.
        /// </summary>
        private const int DetectorTypeTCD2 = 3;

        /// <summary>
        /// Tracks device error strings between polls; HandleError pushes each one, asks it whether
        /// a kernel log is needed and reports back when one is made, and the state clears it after
        /// a clean poll or a successful entry abort.
        /// </summary>
        private IErrorManager mErrorManager;

        /// <summary>
        /// This variable is to log aux trace data
        /// </summary>
        private ITraceManager mTraceManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineState"/> class.
        /// </summary>
        /// <param name="owner">The Communication State Machine.</param>
        public OnlineState(ICommunicationStateMachine owner)
            : this(owner, new ErrorManager())
        {
            this.mTraceManager = new TraceManager();

            // Runs during construction, so every installed module's detector type is read from the
            // device before the state is used. A hardware failure here is not caught and escapes
            // the constructor.
            using (ParametersProvider<ActualSettings>.Accessor parameters = Owner.ServiceProvider.Parameters.Lock)
            {
                this.UpdateModuleStructure(parameters.Parameters.Method);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineState" /> class.
        /// </summary>
        /// <param name="owner">The Communication State Machine.</param>
        /// <param name="errorManager">Object of Error Manager.</param>
        public OnlineState(ICommunicationStateMachine owner, IErrorManager errorManager)
            : base(owner)
        {
            this.mErrorManager = errorManager;
            // Aligns the calling thread's UI culture with its formatting culture, which is the
            // culture .NET resource lookups use by default on this thread.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            this.mTraceManager = new TraceManager();
        }

        /// <summary>
        /// Gets the state of the The Online communication.
        /// </summary>
        public override CommunicationState CurrentCommunicationStateType
        {
            get
            {
                return CommunicationState.Online;
            }
        }

        /// <summary>
        /// Enter Online state.
        /// </summary>
        public override void EnterState()
        {
            // The kernel is told about the Online state before any device call, so the
            // notification is sent even if the abort below fails.
            Owner.ServiceProvider.KernelEventDispatcher.KernelCommunicationStateChanged(CommunicationStateType.Online);

            try
            {
                // The status is forced to NotReady before the abort is sent, so status polls that
                // land while the instrument recovers from the abort do not report Ready.
                this.ForceStatusToNotReady();
                Owner.HardwareLayer.AbortRun();

                // The error history is cleared only when the abort call returns without throwing;
                // a WebException skips this step.
                this.mErrorManager.ClearError();
            }
            catch (WebException ex)
            {
                // Only WebException is handled here, and its response body is logged; any other
                // exception type propagates out of EnterState.
                LogTraces.Driver.Trace("OnlineState.EnterState() - " + this.ReadWebExceptionResponse(ex));
            }
        }

        /// <summary>
        /// Leave Online state.
        /// </summary>
        public override void LeaveState()
        {
            using (ParametersProvider<ActualSettings>.Accessor parameters = Owner.ServiceProvider.Parameters.Lock)
            {
                // Leaving the state sets NotReady and raises the change event, but it does not
                // reset ForceStatusRefreshToNotReady.
                parameters.Parameters.Status.RunState.ValueAsEnum = InstrumentRunState.NotReady;
                parameters.Parameters.Status.RunStateChanged();
            }
        }

        /// <summary>
        /// This method Gets the configuration parameters from instrument.
        /// </summary>
        /// <returns>The Configuration parameters of the connected instrument.</returns>
        public override ConfigurationParameters GetConfigurationFromInstrument()
        {
            var configuration = new ConfigurationParameters();

            // The stored configuration is copied under the lock, and the lock is released before
            // the network call below, so the device query runs on a private copy.
            using (ParametersProvider<ActualSettings>.Accessor parameters = Owner.ServiceProvider.Parameters.Lock)
            {
                configuration.CopyValuesFrom(parameters.Parameters.Configuration);
            }

            // The hardware layer fills the copy from the instrument. The stored configuration is
            // not updated here; the caller receives the new values only through the return value.
            Owner.HardwareLayer.GetConfigurationFromInstrument(configuration);

            return configuration;
        }

        /// <summary>
        /// This method Gets the Status parameters from instrument.
        /// </summary>
        public override void GetStatusFromInstrument()
        {
            // The status object is built on this configuration copy before any values are copied
            // in, so the status and the configuration values it refers to come from the same
            // snapshot.
            var configurationCopy = new ConfigurationParameters();
            try
            {
                var status = new StatusParameters(configurationCopy);

                // Both snapshots are taken under one lock so that the configuration and status are
                // consistent with each other. The device is then polled without holding the lock.
                using (ParametersProvider<ActualSettings>.Accessor parameters = Owner.ServiceProvider.Parameters.Lock)
                {
                    configurationCopy.CopyValuesFrom(parameters.Parameters.Configuration);
                    status.CopyValuesFrom(parameters.Parameters.Status);
                }

                this.FillInstrumentStatusValues(status);

                // The module count comes from the snapshot, not from the live parameters, so a
                // configuration change made during the poll takes effect on the next poll.
                int numberOfModules = configurationCopy.NumberOfModulesInstalled.Value;
                this.FillModuleStatusValues(numberOfModules, status);

                // The write-back uses a second lock. If any device call above throws, this block
                // is skipped and the stored status keeps its previous values.
                using (ParametersProvider<ActualSettings>.Accessor parameters = Owner.ServiceProvider.Parameters.Lock)
                {
                    parameters.Parameters.Status.CopyValuesFrom(status);

                    // This consumes the counter set by ForceStatusToNotReady. For example, after
                    // it is set to 5, the next five polls that reach this point each overwrite the
                    // device state with NotReady and decrement the counter (5 to 0). The sixth
                    // poll keeps the state read from the device. A poll that throws does not
                    // decrement the counter.
                    if (parameters.Parameters.Status.ForceStatusRefreshToNotReady > 0)
                    {
                        parameters.Parameters.Status.RunState.ValueAsEnum = InstrumentRunState.NotReady;
                        parameters.Parameters.Status.RunStateChanged();
                        parameters.Parameters.Status.ForceStatusRefreshToNotReady--;
                    }
                }

                // Runs after the write-back because PushAuxTraceData reads the stored Status,
                // which must already hold this poll's values.
                this.PushAuxTraceData(Owner.ServiceProvider.AuxTraceDataCollector);
            }
            catch (WebException ex)
            {
                // A WebException during polling is treated as a lost connection. The kernel is
                // asked to abort the sequence after the current run, and the machine moves to
                // ConnectingState.
                LogTraces.Driver.Error("OnlineState.GetStatusFromInstrument() - " + ex.ToString());

                Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(
                        LogType.LogAndAbortSequenceAfterRunCompletes,
                        Resources.ConnectionLost,
                        Resources.ResourceManager.GetEnglishResource(() => Resources.ConnectionLost));

                this.ChangeState(new ConnectingState(this.Owner));
            }
            catch (FormatException e)
            {
                // DO NOT THROW AN EXCEPTION AS THIS COMES UP IN ARCHIVE REFRESH ALSO,
                // AND WHILE CONNECTING PROCESS THIS WILL CAUSE THE DRIVER TO CRASH
                LogTraces.Driver.Error("OnlineState.GetStatusFromInstrument() - " + e.ToString());
            }
        }

        /// <summary>
        /// This method Downloads method settings to instrument.
        /// </summary>
        public override void DownloadMethodSettings()
        {
            LogTraces.Driver.Trace("OnlineState.DownloadMethodSettings() - Entry");

            try
            {
                // The lock is held across all the download calls, so the method being sent is read
                // as one unchanged set of values. The order matters: the driver method is created
                // on the instrument first, then general and module settings are written, and
                // finally LoadMethodOnInstrument loads it.
                using (ParametersProvider<ActualSettings>.Accessor parameters = Owner.ServiceProvider.Parameters.Lock)
                {
                    this.CreateDriverMethodFromModelMethod();
                    this.DownloadGeneralParameters(parameters.Parameters.Method);
                    this.DownloadModulesParameters(parameters.Parameters.Method);

                    Owner.HardwareLayer.LoadMethodOnInstrument();
                }

                // The success message is sent only when every device call above returned without
                // throwing.
                Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(
                        LogType.LogInformationMessage,
                        Resources.MethodDownloaded,
                        Resources.ResourceManager.GetEnglishResource(() => Resources.MethodDownloaded));
            }
            catch (WebException ex)
            {
                // A WebException at any step stops the remaining downloads, logs the response
                // body, and asks the kernel to abort the sequence after the run. Nothing is
                // rethrown, so the exit trace is still written. Other exception types, including
                // those rethrown by DownloadModuleParameters that are not WebExceptions,
                // propagate.
                LogTraces.Driver.Error("OnlineState.DownloadMethodSettings() - " + ex.ToString() + " Response - " + this.ReadWebExceptionResponse(ex));
                Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(
                        LogType.LogAndAbortSequenceAfterRunCompletes,
                        string.Format(CultureInfo.CurrentCulture, Resources.FailedToApplyMethodSettings, Resources.UnableToDownloadMethod),
                        Resources.ResourceManager.GetEnglishResource(() => Resources.FailedToApplyMethodSettings, Resources.UnableToDownloadMethod));
            }

            LogTraces.Driver.Trace("OnlineState.DownloadMethodSettings() - Exit");
        }

        /// <summary>
        /// This method Uploads method settings.
        /// </summary>
        /// <returns>Method Parameters of the connected instrument.</returns>
        public override MethodParameters UploadMethodSettings()
        {
            LogTraces.Driver.Trace("OnlineState.UploadMethodSettings() - Entry");

            // The new MethodParameters is built on a snapshot of the stored configuration, so the
            // module count, module names and injector types used for the upload are those stored
            // when the call starts.
            var configuration = new ConfigurationParameters();

            using (ParametersProvider<ActualSettings>.Accessor parameters = Owner.ServiceProvider.Parameters.Lock)
            {
                configuration.CopyValuesFrom(parameters.Parameters.Configuration);
            }

            var method = new MethodParameters(configuration);

            try
            {
                // Instrument-level values are read first, then per-module values. If one of the
                // caught exceptions interrupts the sequence, the method object is still returned
                // with only the fields set before the failure filled from the device.
                this.UploadInstrumentParameters(method);
                this.UploadModulesParameters(method);
            }
            catch (WebException ex)
            {
                LogTraces.Driver.Error("OnlineState.UploadMethodSettings() - WebException Error : " + ex.ToString() + " Response - " + this.ReadWebExceptionResponse(ex));
                Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(
                        LogType.LogWarningMessage,
                        string.Format(CultureInfo.CurrentCulture, Resources.FailedToReceiveMethodSettins, Resources.UnableToUploadMethod),
                        Resources.ResourceManager.GetEnglishResource(() => Resources.FailedToReceiveMethodSettins, Resources.UnableToUploadMethod));
            }
            catch (FormatException ex)
            {
                // A value the device returns that cannot be parsed, such as a non-numeric heater
                // temperature, ends here. It is reported as an invalid method on the instrument,
                // with a warning and no sequence abort.
                LogTraces.Driver.Error("OnlineState.UploadMethodSettings() - FormatException Error : " + ex.ToString());
                Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(
                        LogType.LogWarningMessage,
                        string.Format(CultureInfo.CurrentCulture, Resources.FailedToReceiveMethodSettins, Resources.InvalidMethodOnInstrument),
                        Resources.ResourceManager.GetEnglishResource(() => Resources.FailedToReceiveMethodSettins, Resources.InvalidMethodOnInstrument));
            }
            catch (Persistent.Drivers.Parameters.Exceptions.InvalidParameterException ex)
            {
                // A device value that the parameter objects reject is reported with the same
                // invalid-method warning as a parse failure.
                LogTraces.Driver.Error("OnlineState.UploadMethodSettings() - InvalidParameterException Error : " + ex.ToString());
                Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(
                        LogType.LogWarningMessage,
                        string.Format(CultureInfo.CurrentCulture, Resources.FailedToReceiveMethodSettins, Resources.InvalidMethodOnInstrument),
                        Resources.ResourceManager.GetEnglishResource(() => Resources.FailedToReceiveMethodSettins, Resources.InvalidMethodOnInstrument));
            }

            LogTraces.Driver.Trace("OnlineState.UploadMethodSettings() - Exit");

            return method;
        }

        /// <summary>
        /// Call to abort the current run
        /// </summary>
        public override void AbortRun()
        {
            try
            {
                // Abort failures caused by a WebException are logged and otherwise ignored, so the
                // caller gets no signal that the abort did not reach the device.
                Owner.HardwareLayer.AbortRun();
            }
            catch (WebException ex)
            {
                LogTraces.Driver.Error("OnlineState.AbortRun() - " + ex.ToString() + " Response - " + this.ReadWebExceptionResponse(ex));
            }
        }

        /// <summary>
        /// This method Starts the Run on the instrument
        /// </summary>
        /// <param name="workDataLocation">The working data location of the started run</param>
        /// <returns>True if the run was started, false in other cases.</returns>
        public override bool StartRun(out string workDataLocation)
        {
            bool isStarted = false;
            // workDataLocation is empty on every failure path and is set only after a successful
            // start.
            workDataLocation = string.Empty;

            try
            {
                string dataLocation = Owner.HardwareLayer.StartRunOnDevice();

                // A missing or empty response, or one containing the word "error" in either of
                // these two capitalisations, counts as a failed start. The check is
                // case-sensitive, so other spellings pass through to JSON parsing.
                if (string.IsNullOrEmpty(dataLocation) || dataLocation.Contains("error") || dataLocation.Contains("Error"))
                {
                    LogTraces.Driver.Error("OnlineState.StartRunOnDevice() - Start run failed");
                    isStarted = false;
                }
                else
                {
                    isStarted = true;
                    // The response is parsed as a JSON DataLocation, and its working data location
                    // is returned for later GetRunData calls. A parse failure here is not caught
                    // by the WebException handler below.
                    workDataLocation = JsonHelper.Deserialize<DataLocation>(dataLocation).WorkingDataLocation;
                }
            }
            catch (WebException ex)
            {
                LogTraces.Driver.Error("OnlineState.StartRunOnDevice() - Start run failed - " + ex.ToString() + " Response - " + this.ReadWebExceptionResponse(ex));
                isStarted = false;
            }

            return isStarted;
        }

        /// <summary>
        /// This method gets the run data from the instrument
        /// </summary>
        /// <param name="numberOfModules">Get number of modules</param>
        /// <param name="workingDataLocation">Working data location</param>
        /// <returns>Returns the instrument data</returns>
        public override string[] GetRunData(int numberOfModules, string workingDataLocation)
        {
            // One slot per module index is created. If the device fails on one module, the loop
            // stops and the remaining slots stay null. For example, with 3 modules and a failure
            // on index 1, the result is [data0, null, null].
            string[] moduleRunData = new string[numberOfModules];

            try
            {
                for (int i = 0; i < numberOfModules; i++)
                {
                    moduleRunData[i] = Owner.HardwareLayer.GetRunData(workingDataLocation, i);
                }
            }
            catch (WebException ex)
            {
                LogTraces.Driver.Error("OnlineState.GetRunData() - " + ex.ToString() + " Response - " + this.ReadWebExceptionResponse(ex));
            }

            return moduleRunData;
        }

        /// <summary>
        /// This method Gets the run data location from the instrument
        /// </summary>
        /// <returns>Gets the run data location</returns>
        public override string GetRunDataLocation()
        {
            // No exception handling is done here, so a WebException reaches the caller directly.
            return Owner.HardwareLayer.GetRunDataLocation();
        }

        /// <summary>
        /// Resuming to the Online state, we should still see the driver state as not ready,
        /// until 5 GetStatus signals are triggered without an abort; this is to mitigate the
        /// fact that the instrument takes some time to start communicating after an abort
        /// </summary>
        public override void ForceStatusToNotReady()
        {
            using (ParametersProvider<ActualSettings>.Accessor parameters = Owner.ServiceProvider.Parameters.Lock)
            {
                // GetStatusFromInstrument decrements this counter once per successful poll and
                // forces NotReady while it is above zero. The value 5 therefore sets the number of
                // polls that report NotReady.
                parameters.Parameters.Status.ForceStatusRefreshToNotReady = 5;
                parameters.Parameters.Status.RunState.ValueAsEnum = InstrumentRunState.NotReady;
                parameters.Parameters.Status.RunStateChanged();
            }
        }

        /// <summary>
        /// This method will create the driver method with the model method example universal
        /// </summary>
        private void CreateDriverMethodFromModelMethod()
        {
            // The instrument's model method is fetched and sent straight back to create the driver
            // method. Downloaded settings are then written onto this method before it is loaded.
            string modelMethod = Owner.HardwareLayer.UploadModelMethodFromInstrument();
            Owner.HardwareLayer.CreateDriverMethodOnInstrumentWithModelMethod(modelMethod);
        }

        /// <summary>
        /// This method Sends an request to the device to download the modules Parameters.
        /// </summary>
        /// <param name="method">Method parameters to be downloaded.</param>
        private void DownloadModulesParameters(MethodParameters method)
        {
            // Module index i selects the same entry in the configuration's module names and
            // injector types and in method.ModuleParameters, so those collections must have at
            // least NumberOfModulesInstalled entries.
            int numberOfModules = method.Configuration.NumberOfModulesInstalled.Value;

            for (int i = 0; i < numberOfModules; i++)
            {
                var injectorType = method.Configuration.ModuleConfiguration.ModuleInjectorType.GetValueAsEnum(i);
                // Only the two back-flush injector types cause a back-flush time to be sent; every
                // other injector type skips it.
                var isBackFlush = injectorType == InjectorType.BackFlushZeroPointFourMicroLiter || injectorType == InjectorType.BackFlushOneMicroLiter;

                this.DownloadModuleParameters(method.Configuration.ModuleConfiguration.InstrumentModuleName.GetValueAsEnum(i), method.ModuleParameters[i], isBackFlush);
            }
        }

        /// <summary>
        /// Adopt to change of module configuration. That is given structure, set actual
        /// detector type from device to method.
        /// </summary>
        /// <param name="method">Method with required module configuration</param>
        private void UpdateModuleStructure(MethodParameters method)
        {
            // Each module's detector type is read from the device and stored in its
            // ModuleMethodParameters. UploadModuleParameters later relies on that stored
            // DetectorType, while DownloadModuleParameters asks the device again.
            int numberOfModules = method.Configuration.NumberOfModulesInstalled.Value;
            int detectorType = 0;

            for (int i = 0; i < numberOfModules; i++)
            {
                detectorType = Owner.HardwareLayer.GetDetectorType(method.Configuration.ModuleConfiguration.InstrumentModuleName.
                    GetValueAsEnum(i));
                method.ModuleParameters[i].UpdateModuleDetectorType(detectorType);
            }
        }

        /// <summary>
        /// This method Sends an request to the device to download the all Module Parameters.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="moduleMethodParameters">Module Method Parameters to be downloaded.</param>
        /// <param name="isBackFlush">to check if it is backflush type or not</param>
        private void DownloadModuleParameters(ModuleName moduleName, ModuleMethodParameters moduleMethodParameters, bool isBackFlush)
        {
            // The disable flag is always sent. The remaining settings are sent only for enabled
            // modules, so a disabled module keeps whatever values the instrument already had.
            Owner.HardwareLayer.DownloadDisableModuleValue(moduleName, moduleMethodParameters.DisableModule.Value);

            if (!moduleMethodParameters.DisableModule.Value)
            {
                this.DownloadModuleInjectorParameters(moduleName, moduleMethodParameters, isBackFlush);
                Owner.HardwareLayer.DownloadColumnPressureValue(moduleName, moduleMethodParameters.ColumnPressure.Value.ConvertDoubleToInteger());
                // The column temperature ramp program is sent as the JSON form produced by
                // ModuleMethodParameters.
                Owner.HardwareLayer.DownloadTemperatureProgram(moduleName, ModuleMethodParameters.GetRampTimeProgramInJsonForm(moduleMethodParameters.ColumnTemperatureProgram));
                try
                {
                    // The detector type reported by the device, not the value stored in the
                    // method, decides which data-rate set is sent. Type 3 uses the TCD2 rates and
                    // any other type uses the first set.
                    if (Owner.HardwareLayer.GetDetectorType(moduleName) == DetectorTypeTCD2)
                    {
                        Owner.HardwareLayer.DownloadDataRateValue(moduleName, this.GetDataRateStringTCD2(moduleMethodParameters.TCDDataRate2.ValueAsEnum));
                    }
                    else
                    {
                        Owner.HardwareLayer.DownloadDataRateValue(moduleName, this.GetDataRateString(moduleMethodParameters.TCDDataRate1.ValueAsEnum));
                    }
                }
                catch (System.Exception e)
                {
                    // The error is logged with the module context and rethrown.
                    // DownloadMethodSettings handles it only if it is a WebException.
                    LogTraces.Driver.Error("OnlineState.DownloadModuleParameters() - " + e.ToString());
                    throw;
                }
                
                Owner.HardwareLayer.DownloadSensitivityValue(moduleName, this.GetSensitivityValue(moduleMethodParameters.TCDSensitivity.ValueAsEnum));
                // The total time is the ramp time rounded to two decimals plus one. For example, a
                // ramp time of 12.3456 gives Math.Round(12.3456, 2) + 1 = 13.35.
                Owner.HardwareLayer.DownloadTotalTimeForModule(moduleName, System.Math.Round(moduleMethodParameters.ColumnTemperatureProgram.TotalRampTime, 2) + 1);
            }
        }

        /// <summary>
        /// Maps the sensitivity to the device's lowercase string; every value other than High
        /// becomes "standard".
        /// </summary>
        private string GetSensitivityValue(Sensitivity sensitivity)
        {
            return sensitivity == Sensitivity.High ? "high" : "standard";
        }

        /// <summary>
        /// Converts a first-set data rate to the device's text form. An enum value outside the
        /// three cases returns an empty string, which is sent unchanged.
        /// </summary>
        private string GetDataRateString(DataRate dataRate)
        {
            string returnValue = string.Empty;

            switch (dataRate)
            {
                case DataRate.FiftyFive:
                    returnValue = "55Hz";
                    break;

                case DataRate.HundredAndTen:
                    returnValue = "110Hz";
                    break;

                case DataRate.TwentySevenAndHalf:
                    returnValue = "27.5Hz";
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Converts a TCD2 data rate to the device's text form. Like GetDataRateString, any value
        /// outside the four cases yields an empty string.
        /// </summary>
        private string GetDataRateStringTCD2(DataRateTCD2 dataRate)
        {
            string returnValue = string.Empty;

            switch (dataRate)
            {
                case DataRateTCD2.Fifty:
                    returnValue = "50Hz";
                    break;

                case DataRateTCD2.Hundred:
                    returnValue = "100Hz";
                    break;

                case DataRateTCD2.TwoHundred:
                    returnValue = "200Hz";
                    break;

                case DataRateTCD2.FourHundred:
                    returnValue = "400Hz";
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// This method Sends an request to the device to download the Module injector Parameters.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="moduleMethodParameters">Module Method Parameters to be downloaded.</param>
        /// <param name="isBackFlush">to check if it is backflush type or not</param>
        private void DownloadModuleInjectorParameters(ModuleName moduleName, ModuleMethodParameters moduleMethodParameters, bool isBackFlush)
        {
            // The injector temperature and inject time are sent for every enabled module. The
            // back-flush time is sent only when the caller marked the module's injector as
            // back-flush.
            Owner.HardwareLayer.DownloadInjectorTemperatureValue(moduleName, moduleMethodParameters.InjectorTemperature.Value);
            Owner.HardwareLayer.DownloadInjectTimeValue(moduleName, moduleMethodParameters.InjectTime.Value);

            if (isBackFlush)
            {
                Owner.HardwareLayer.DownloadBackFlushTimeValue(moduleName, moduleMethodParameters.BackFlushTime.Value);
            }
        }

        /// <summary>
        /// This method Sends an request to the device to Upload the Modules Parameters.
        /// </summary>
        /// <param name="method">Method parameters to be uploaded.</param>
        private void UploadModulesParameters(MethodParameters method)
        {
            // This mirrors DownloadModulesParameters by index and injector type, but it reads
            // every installed module whether or not it is disabled.
            int numberOfModules = method.Configuration.NumberOfModulesInstalled.Value;

            for (int i = 0; i < numberOfModules; i++)
            {
                InjectorType injectorType = method.Configuration.ModuleConfiguration.ModuleInjectorType.GetValueAsEnum(i);
                var isBackFlush = injectorType == InjectorType.BackFlushZeroPointFourMicroLiter || injectorType == InjectorType.BackFlushOneMicroLiter;

                this.UploadModuleParameters(method.Configuration.ModuleConfiguration.InstrumentModuleName.GetValueAsEnum(i), method.ModuleParameters[i], isBackFlush);
            }
        }

        /// <summary>
        /// This method Sends an request to the device to Upload the Module Parameters.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="moduleMethodParameters">Module Method Parameters to be uploaded.</param>
        /// <param name="isBackFlush">to check if it is backflush type or not</param>
        private void UploadModuleParameters(ModuleName moduleName, ModuleMethodParameters moduleMethodParameters, bool isBackFlush)
        {
            // The disable flag is read first, but the other fields are read for the module
            // regardless of its value.
            moduleMethodParameters.DisableModule.Value = Owner.HardwareLayer.UploadDisableModuleValue(moduleName);
            this.UploadModuleInjectorParameters(moduleName, moduleMethodParameters, isBackFlush);
            moduleMethodParameters.ColumnPressure.Value = Owner.HardwareLayer.UploadColumnPressureValue(moduleName);
            ModuleMethodParameters.SetRampTimeProgramInJsonForm(moduleMethodParameters.ColumnTemperatureProgram, Owner.HardwareLayer.UploadTemperatureProgram(moduleName));

            // The data-rate set is chosen from the DetectorType held on moduleMethodParameters
            // rather than from a device query. A value of 3 fills TCDDataRate2 and any other value
            // fills TCDDataRate1.
            if (moduleMethodParameters.DetectorType == DetectorTypeTCD2)
            {
                moduleMethodParameters.TCDDataRate2.ValueAsEnum = this.GetDataRateTCD2(Owner.HardwareLayer.UploadDataRateValue(moduleName));
            }
            else
            {
                moduleMethodParameters.TCDDataRate1.ValueAsEnum = this.GetDataRate(Owner.HardwareLayer.UploadDataRateValue(moduleName));
            }

            // A substring test on the device reply: any reply containing "high" becomes High, and
            // everything else becomes Standard.
            moduleMethodParameters.TCDSensitivity.ValueAsEnum = Owner.HardwareLayer.UploadSensitivityValue(moduleName).Contains("high") ? Sensitivity.High : Sensitivity.Standard;
        }

        /// <summary>
        /// This method Sends an request to the device to Upload the Module injector Parameters.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="moduleMethodParameters">Module Method Parameters to be uploaded.</param>
        /// <param name="isBackFlush">To check if it is back flush type or not.</param>
        private void UploadModuleInjectorParameters(ModuleName moduleName, ModuleMethodParameters moduleMethodParameters, bool isBackFlush)
        {
            moduleMethodParameters.InjectorTemperature.Value = Owner.HardwareLayer.UploadInjectorTemperatureValue(moduleName);
            moduleMethodParameters.InjectTime.Value = Owner.HardwareLayer.UploadInjectTimeValue(moduleName);

            if (isBackFlush)
            {
                moduleMethodParameters.BackFlushTime.Value = Owner.HardwareLayer.UploadBackFlushTimeValue(moduleName);
            }
        }

        /// <summary>
        /// Parses a first-set data rate by substring. "110Hz" gives HundredAndTen and "55Hz" gives
        /// FiftyFive. Anything else, including "27.5Hz", an empty string or an unexpected value,
        /// gives TwentySevenAndHalf. A null reply throws NullReferenceException.
        /// </summary>
        private DataRate GetDataRate(string dataRate)
        {
            if (dataRate.Contains("110"))
            {
                return DataRate.HundredAndTen;
            }
            else if (dataRate.Contains("55"))
            {
                return DataRate.FiftyFive;
            }
            else
            {
                return DataRate.TwentySevenAndHalf;
            }
        }

        /// <summary>
        /// Parses a TCD2 data rate by substring, testing "50" first. "50Hz" gives Fifty, "100Hz"
        /// gives Hundred and "200Hz" gives TwoHundred. "400Hz" and any unrecognised reply both fall
        /// through to FourHundred.
        /// </summary>
        private DataRateTCD2 GetDataRateTCD2(string dataRate)
        {
            if (dataRate.Contains("50"))
            {
                return DataRateTCD2.Fifty;
            }
            else if (dataRate.Contains("100"))
            {
                return DataRateTCD2.Hundred;
            }
            else if (dataRate.Contains("200"))
            {
                return DataRateTCD2.TwoHundred;
            }
            else
            {
                return DataRateTCD2.FourHundred;
            }
        }

        /// <summary>
        /// This method Sends an request to the device to upload the Instrument Parameters.
        /// </summary>
        /// <param name="method">Method parameters to be downloaded.</param>
        private void UploadInstrumentParameters(MethodParameters method)
        {
            // The sampling time is read from the front-inlet setting when a front inlet exists,
            // otherwise from the rear. DownloadGeneralParameters, by contrast, writes to every
            // inlet that is present.
            if (method.Configuration.IsFrontInletPresent())
            {
                method.SamplingTime.Value = Owner.HardwareLayer.UploadScanEventsSamplingTimeValue();
            }
            else
            {
                method.SamplingTime.Value = Owner.HardwareLayer.UploadScanEventsSamplingTimeRearValue();
            }

            // The value is true only if the device reply contains "true".
            method.ContinuousScanEvents.Value = Owner.HardwareLayer.UploadScanEventsContinuousValue().Contains("true");

            if (method.Configuration.IsSampleInletHeaterPresent())
            {
                string sampleInletHeaterTemperature = Owner.HardwareLayer.UploadSampleInletHeaterTemperatureValue();

                // The heater is assumed off unless the reply lacks "off". In that case the reply
                // is parsed as an invariant-culture integer; for example, "120" gives 120. A
                // non-numeric reply throws FormatException, which UploadMethodSettings reports as
                // an invalid method.
                method.EnableSampleHeater.Value = false;
                if (!sampleInletHeaterTemperature.Contains("off"))
                {
                    method.EnableSampleHeater.Value = true;
                    method.SampleInletHeaterTemperature.Value = System.Convert.ToInt32(sampleInletHeaterTemperature, CultureInfo.InvariantCulture.NumberFormat);
                }
            }

            if (method.Configuration.IsIntegratedSampleConditionerInstalled.Value)
            {
                // Each conditioner value is read by substring: "true" enables the heater, and
                // "high" selects the High flow rate while any other reply selects Low.
                method.EnableSampleConditionerHeater.Value = Owner.HardwareLayer.UploadSampleConditionerEnableHeaterValue().Contains("true");
                method.PurgeFlowRate.ValueAsEnum = Owner.HardwareLayer.UploadSampleConditionerFlowRateValue().Contains("high") ? SampleConditionerFlowRate.High : SampleConditionerFlowRate.Low;
                method.PurgeTime.Value = Owner.HardwareLayer.UploadPurgeTimeValue();
            }
        }

        /// <summary>
        /// This method Sends an request to the device to download the General Parameters.
        /// </summary>
        /// <param name="methodParameters">Method parameters to be downloaded.</param>
        private void DownloadGeneralParameters(MethodParameters methodParameters)
        {
            // With both inlets present, the same sampling time is written to both. With neither
            // present, no sampling time is sent.
            if (methodParameters.Configuration.IsFrontInletPresent())
            {
                Owner.HardwareLayer.DownloadScanEventsSamplingTimeValue(methodParameters.SamplingTime.Value);
            }

            if (methodParameters.Configuration.IsRearInletPresent())
            {
                Owner.HardwareLayer.DownloadScanEventsSamplingTimeRearValue(methodParameters.SamplingTime.Value);
            }

            // Booleans are sent to the device as the lowercase strings "true" and "false",
            // matching the substring checks used on upload.
            string continuousScanEvents = methodParameters.ContinuousScanEvents.Value ? "true" : "false";
            Owner.HardwareLayer.DownloadScanEventsContinuousValue(continuousScanEvents);

            // "off" is sent unless the heater is enabled. An enabled heater at 150 is sent as
            // "150", formatted with the invariant culture. Nothing is sent when no sample inlet
            // heater is present.
            string sampleInletHeaterTemperature = "off";

            if (methodParameters.Configuration.IsSampleInletHeaterPresent())
            {
                if (methodParameters.EnableSampleHeater.Value)
                {
                    sampleInletHeaterTemperature = System.Convert.ToString(methodParameters.SampleInletHeaterTemperature.Value, CultureInfo.InvariantCulture);
                }

                Owner.HardwareLayer.DownloadSampleInletHeaterTemperatureValue(sampleInletHeaterTemperature);
            }

            this.DownloadSampleConditionerParameters(methodParameters);
        }

        /// <summary>
        /// This method Sends an request to the device to download the sample condition parameters.
        /// </summary>
        /// <param name="methodParameters">Method parameters to be downloaded.</param>
        private void DownloadSampleConditionerParameters(MethodParameters methodParameters)
        {
            // Conditioner settings are written only when an integrated sample conditioner is
            // installed. The flow rate is sent as "high" for High and "low" for any other value.
            if (methodParameters.Configuration.IsIntegratedSampleConditionerInstalled.Value)
            {
                string enableSampleConditioner = methodParameters.EnableSampleConditionerHeater.Value ? "true" : "false";
                Owner.HardwareLayer.DownloadSampleConditionerEnableHeaterValue(enableSampleConditioner);

                string sampleConditionerFlowRate = methodParameters.PurgeFlowRate.ValueAsEnum == SampleConditionerFlowRate.High ? "high" : "low";
                Owner.HardwareLayer.DownloadSampleConditionerFlowRateValue(sampleConditionerFlowRate);

                Owner.HardwareLayer.DownloadPurgeTimeValue(methodParameters.PurgeTime.Value);
            }
        }

        /// <summary>
        /// This method Fills Status parameters for Instrument
        /// </summary>
        /// <param name="status">Instrument Status</param>
        [CodeAnalysisAttribute.NDependExclude]
        private void FillInstrumentStatusValues(StatusParameters status)
        {
            // Every successful poll marks the instrument as Online, whatever run state follows.
            status.CommunicationState.ValueAsEnum = InstrumentCommunicationState.Online;
            status.ActualInletTemperature.Value = Owner.HardwareLayer.GetSampleInletHeaterTemperatureValue();
            status.SetInletTemperature.Value = Owner.HardwareLayer.GetSampleInletHeaterTemperatureSetPointValue();

            string state = Owner.HardwareLayer.GetInstrumentStatusValue();

            // The device returns its states as a JSON array of strings. A reply that is not valid
            // JSON, or not an array, fails here before any run state is set.
            string[] gcStatus = JsonHelper.Deserialize<string[]>(state);

            bool isInstrumentInErrorState = false;

            // Entries are processed from last to first, and each recognised entry overwrites
            // RunState, so the earliest recognised entry in the array wins. For example,
            // ["public:ready", "public:method-running"] sets Running and then Ready. Entries
            // matching nothing leave the run state copied from the previous status.
            for (int gcstateIndex = gcStatus.Length - 1; gcstateIndex >= 0; gcstateIndex--)
            {
                if (gcStatus[gcstateIndex].Contains("public:ready"))
                {
                    status.RunState.ValueAsEnum = InstrumentRunState.Ready;
                }
                else if (gcStatus[gcstateIndex].Contains("public:method-running"))
                {
                    status.RunState.ValueAsEnum = InstrumentRunState.Running;
                }
                else if (gcStatus[gcstateIndex].Contains("public:standby"))
                {
                    status.RunState.ValueAsEnum = InstrumentRunState.Standby;
                }
                else if (gcStatus[gcstateIndex].Contains("public:preparing"))
                {
                    status.RunState.ValueAsEnum = InstrumentRunState.Preparing;
                }
                else if (gcStatus[gcstateIndex].Contains("public:loading-method"))
                {
                    status.RunState.ValueAsEnum = InstrumentRunState.LoadingMethod;
                }
                else if (gcStatus[gcstateIndex].Contains("public:shutdown"))
                {
                    status.RunState.ValueAsEnum = InstrumentRunState.Shutdown;
                }
                else if (gcStatus[gcstateIndex].Contains("public:uninitialized"))
                {
                    status.RunState.ValueAsEnum = InstrumentRunState.Uninitialized;
                }
                else if (gcStatus[gcstateIndex].Contains("public:waiting-for-modules"))
                {
                    status.RunState.ValueAsEnum = InstrumentRunState.WaitingForModules;
                }
                else if (gcStatus[gcstateIndex].Contains("public:error"))
                {
                    // Each error entry is passed to HandleError in turn, and each one sets
                    // RunState again. A non-error entry earlier in the array can still overwrite
                    // that value later in the loop.
                    this.HandleError(gcStatus[gcstateIndex], status);
                    isInstrumentInErrorState = true;
                }
            }

            // The error history is cleared only when this poll saw no error entry, so an error
            // that persists across polls stays recorded in mErrorManager.
            if (!isInstrumentInErrorState)
            {
                this.mErrorManager.ClearError();
            }

            // The change event is raised on every poll, even when the run state has not changed.
            status.RunStateChanged();
        }

        /// <summary>
        /// This method Handles all different types of error received from device
        /// </summary>
        /// <param name="states">Instrument States</param>
        /// <param name="status">Instrument Status</param>
        [CodeAnalysisAttribute.NDependExclude]
        private void HandleError(string states, StatusParameters status)
        {
            // Each error string is recorded before it is classified.
            // mErrorManager.IsErrorLogRequired below then decides whether the kernel is notified,
            // and ErrorLogged is reported back after each notification.
            this.mErrorManager.PushError(states);

            string resourceString = string.Empty;
            string resourceStringEnglish = string.Empty;

            bool isError = true;

            // The first matching substring in this chain decides both the run state and the
            // message. Any error string not matched by the specific checks falls to the generic
            // Error state.
            if (states.Contains("public:error-method-load-failed"))
            {
                status.RunState.ValueAsEnum = InstrumentRunState.MethodLoadingFailed;
                resourceString = Resources.MethodLoadFailed;
                resourceStringEnglish = Resources.ResourceManager.GetEnglishResource(() => Resources.MethodLoadFailed);
            }
            else if (states.Contains("public:error-carrier-gas-pressure"))
            {
                status.RunState.ValueAsEnum = InstrumentRunState.ErrorCarrierGasPressure;
                resourceString = Resources.ErrorCarrierGasPressure;
                resourceStringEnglish = Resources.ResourceManager.GetEnglishResource(() => Resources.ErrorCarrierGasPressure);
                // Carrier gas pressure errors are not logged as
                // LogType.LogAndAbortSequenceAfterRunCompletes. They fall back to the default LogType.
                isError = false;
            }
            else if (states.Contains("public:error-running-too-long"))
            {
                status.RunState.ValueAsEnum = InstrumentRunState.ErrorRunningTooLong;
                resourceStringEnglish = Resources.ResourceManager.GetEnglishResource(() => Resources.ErrorRunningTooLong);
                resourceString = Resources.ErrorRunningTooLong;
            }
            else if (states.Contains("public:error-sequence-load-failed"))
            {
                status.RunState.ValueAsEnum = InstrumentRunState.ErrorSequenceLoadFailed;
                resourceString = Resources.ErrorSequenceLoadFailed;
                resourceStringEnglish = Resources.ResourceManager.GetEnglishResource(() => Resources.ErrorSequenceLoadFailed);
            }
            else if (states.Contains("public:error-trying-to-resume-sequence-after-error"))
            {
                status.RunState.ValueAsEnum = InstrumentRunState.ErrorTryingToResumeSequenceAfterError;
                resourceString = Resources.ErrorTryingToResumeSequenceAfterError;
                resourceStringEnglish = Resources.ResourceManager.GetEnglishResource(() => Resources.ErrorTryingToResumeSequenceAfterError);
            }
            else
            {
                // The generic case, like carrier gas pressure, clears isError so that its log uses
                // default(LogType) rather than requesting a sequence abort.
                status.RunState.ValueAsEnum = InstrumentRunState.Error;
                resourceString = Resources.GenericError;
                resourceStringEnglish = Resources.ResourceManager.GetEnglishResource(() => Resources.GenericError);
                isError = false;
            }

            if (this.mErrorManager.IsErrorLogRequired())
            {
                // Only method load, running too long, sequence load and resume-after-error states
                // are logged as LogType.LogAndAbortSequenceAfterRunCompletes.
                LogType type = isError ? LogType.LogAndAbortSequenceAfterRunCompletes : default(LogType);
                Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(type, resourceString, resourceStringEnglish);
                this.mErrorManager.ErrorLogged();
            }
        }

        /// <summary>
        /// This method Fills Status parameters for Modules
        /// </summary>
        /// <param name="numberOfModules">Number of modules connected to the instrument</param>
        /// <param name="status">Instrument Status</param>
        private void FillModuleStatusValues(int numberOfModules, StatusParameters status)
        {
            // A fixed four slots are walked, with the index cast to ModuleName. Only indices below
            // numberOfModules are polled, so slots for uninstalled modules keep the values copied
            // from the previous status, and counts above four are not polled beyond index 3.
            for (int i = 0; i < 4; i++)
            {
                ModuleName moduleName = (ModuleName)i;

                if (i < numberOfModules)
                {
                    status.ModulesStatus[i].ExternalColumnTemperature.Value = Owner.HardwareLayer.GetExternalColumnHeaterStatusValue(moduleName);
                    status.ModulesStatus[i].FlowManifoldHeater.Value = Owner.HardwareLayer.GetFlowManifoldHeaterStatusValue(moduleName);
                    status.ModulesStatus[i].InjectorTemperature.Value = Owner.HardwareLayer.GetInjectorTemperatureStatusValue(moduleName);
                    status.ModulesStatus[i].InjectorTemperatureSetPoint.Value = Owner.HardwareLayer.GetInjectorTemperatureSetPointStatusValue(moduleName);
                    status.ModulesStatus[i].SetColumnHeadPressure.Value = Owner.HardwareLayer.GetColumnHeadPressureSetPointStatusValue(moduleName);
                    status.ModulesStatus[i].SetColumnTemperature.Value = Owner.HardwareLayer.GetColumnHeaderTemperatureSetPointStatusValue(moduleName);
                    status.ModulesStatus[i].TCDTemperature.Value = Owner.HardwareLayer.GetTCDHeaterTemperatureStatusValue(moduleName);
                    status.ModulesStatus[i].ActualColumnHeadPressure.Value = Owner.HardwareLayer.GetColumnHeadPressureStatusValue(moduleName);
                    status.ModulesStatus[i].ActualColumnTemperature.Value = Owner.HardwareLayer.GetColumnHeaderTemperatureStatusValue(moduleName);
                    // The module's overall status is derived only after all nine readings above
                    // have been set for this poll.
                    status.ModulesStatus[i].DetermineModuleStatus(i);
                    // A polled module is marked online. This method never sets the flag to false,
                    // so an unpolled slot keeps its previous value.
                    status.ModulesStatus[i].IsModuleOnline.Value = true;
                }
            }
        }

        /// <summary>
        /// This method reads a web exception response.
        /// </summary>
        /// <param name="ex">The web exception to be read.</param>
        /// <returns>string containing the response exception in string.</returns>
        private string ReadWebExceptionResponse(WebException ex)
        {
            // An exception without a response, such as a connection failure, yields an empty
            // string. Otherwise the whole response body is read as text.
            var webResponse = ex.Response;
            string exceptionReceived = string.Empty;

            if (webResponse != null)
            {
                using (Stream response = webResponse.GetResponseStream())
                {
                    StreamReader reader = new StreamReader(response);
                    exceptionReceived = reader.ReadToEnd();
                }
            }

            return exceptionReceived;
        }

        /// <summary>
        /// Parses the aux trace data and pushes it to the collector.
        /// </summary>
        /// <param name="collector">The collector.</param>
        private void PushAuxTraceData(IDataCollectorInput collector)
        {
            // The index is passed by reference and shared across modules, so each call continues
            // from where the previous module's data ended. The trace manager is called once per
            // installed module, using the stored Status under the lock.
            int index = 0;

            using (ParametersProvider<ActualSettings>.Accessor parameters = Owner.ServiceProvider.Parameters.Lock)
            {
                for (int module = 0; module < parameters.Parameters.Configuration.NumberOfModulesInstalled.Value; module++)
                {
                    this.mTraceManager.PushColumnAuxTraceData(ref index, collector, parameters.Parameters.Status);
                }
            }
        }
    }
}
