/*
 * Drives the pre-run phase of the run state machine. Entering reports PreRun and resets the start
 * flags; StartRun asks the instrument to start, retrying with doubling pauses. Each heartbeat
 * refreshes the instrument status and moves to RunningState, with the run data location, once the
 * instrument reports Running. Abort and acquisition complete send an abort to the instrument only
 * if a run may be active, then return to IdleState; a method download request hands over to
 * DownloadState.
 */
namespace Nortadex.Drivers.FusionGC.Control.Run
{
    using System;
    using System.Globalization;
    using System.Net;
    using System.Threading;
    using Persistent.Drivers.Libraries.RCnet.Notification;
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Nortadex.Drivers.FusionGC.Control.Communication;
    using Nortadex.Drivers.FusionGC.Logs;
    using Nortadex.Drivers.FusionGC.Resource;
    using System.IO;

    /// <summary>The run state of prerun.</summary>
    internal class PrerunState : BaseRunState
    {
        /// <summary>
        /// Filled by the instrument's StartRun or, failing that, fetched in Heartbeat; handed to
        /// RunningState.
        /// </summary>
        private string mWorkingDataLocation;
        /// <summary>
        /// These two are reset only in EnterState, so retries are counted per entry into this
        /// state.
        /// </summary>
        private bool mRunStarted;
        private int mRunTriggerTryCount;

        public PrerunState(IRunStateMachine runStateMachine)
            : base(runStateMachine)
        {
            mWorkingDataLocation = string.Empty;
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>Gets the current run state type.</summary>
        /// <value>A RunState.</value>
        public override RunState CurrentRunStateType
        {
            get
            {
                return RunState.PreRun;
            }
        }

        /// <summary>Executes the 'enter state' action.</summary>
        public override void EnterState()
        {
            Owner.ServiceProvider.KernelEventDispatcher.KernelRunStateChanged(RunStateType.PreRun);
            mRunStarted = false;
            mRunTriggerTryCount = 0;
            base.EnterState();
        }

        /// <summary>Executes start of the run.</summary>
        public override void StartRun()
        {
            var sleepTime = 1;
            // The count starts at 0 and the check allows up to 6, so there are at most 7 attempts.
            // After each failure the pause doubles: 1, 2, 4, 8, 16, 32, 64 times the multiplier,
            // all on the calling thread. A later StartRun call in the same state after all
            // attempts failed skips the loop and logs the error again.
            while (!mRunStarted && (mRunTriggerTryCount <= 6))
            {
                mRunTriggerTryCount++;

                try
                {
                    // The out argument writes mWorkingDataLocation on every attempt, failed or
                    // not.
                    if (!Owner.CommunicationStateMachine.CurrentState.StartRun(out mWorkingDataLocation))
                    {

                        mRunStarted = false;
                        Thread.Sleep(sleepTime * Constants.DriverConstants.SecondsToMillisecondsMultiplier);
                        sleepTime = sleepTime + sleepTime;
                    }
                    else
                    {
                        mRunStarted = true;
                    }
                }
                catch (InvalidOperationException invalidOperationException)
                {
                    // An invalid operation ends the retries at once and leads to the error below;
                    // other exceptions propagate to the caller.
                    LogTraces.Driver.Info("PrerunState.StartRun - Could not start run - Invalid operation - " + invalidOperationException.ToString());
                    break;
                }
            }

            if (!mRunStarted)
            {
                // The message is logged both localized and in English, and the log type asks for
                // the sequence to stop after the current run.
                Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(LogType.LogAndAbortSequenceAfterRunCompletes, string.Format(CultureInfo.CurrentCulture, Nortadex.Drivers.FusionGC.Resource.Resources.FailedToStartRunDevicePreparing), ResourcesHelper.GetEnglishResource<string>(Resources.ResourceManager, () => Nortadex.Drivers.FusionGC.Resource.Resources.FailedToStartRunDevicePreparing));
            }
        }

        /// <summary>Executes abortion of the run.</summary>
        public override void AbortRun()
        {
            try
            {
                // A web error is only logged, so the move to IdleState below still happens.
                AbortRunOnDevice();
            }
            catch (WebException webException)
            {
                LogTraces.Driver.Info("PrerunState.AbortRun - Aborting run which is not started - " + ReadWebExceptionResponse(webException));
            }

            base.AbortRun();
        }

        /// <summary>Precess when Acquisition Is complete</summary>
        public override void AcquisitionIsComplete()
        {
            try
            {
                AbortRunOnDevice();
            }
            catch (WebException webException)
            {
                LogTraces.Driver.Info("PrerunState.AcquisitionIsComplete - Aborting run which is not started - " + ReadWebExceptionResponse(webException));
            }

            base.AcquisitionIsComplete();
        }

        /// <summary>Determines whether Device Is ready for run.</summary>
        /// <returns>true if device Is ready for run, false if not.></returns>
        public override bool IsDeviceReadyForRun()
        {
            var ret = false;
            using (var instrumentParameters = Owner.ServiceProvider.Parameters.Lock)
            {
                ret = instrumentParameters.Parameters.Status.IsDeviceReadyForRun();
            }

            return ret;
        }

        /// <summary>Executes the heartbeat action.</summary>
        public override void Heartbeat()
        {
            base.Heartbeat();

            using (var instrumentParameters = Owner.ServiceProvider.Parameters.Lock)
            {
                // base.Heartbeat has just refreshed the status, so this sees the latest instrument
                // run state.
                if (instrumentParameters.Parameters.Status.RunState.ValueAsEnum == InstrumentRunState.Running)
                {
                    // Covers the case where StartRun returned no location.
                    if (string.IsNullOrEmpty(mWorkingDataLocation))
                    {
                        mWorkingDataLocation = Owner.CommunicationStateMachine.CurrentState.GetRunDataLocation();
                    }

                    ChangeState(new RunningState(Owner, mWorkingDataLocation));
                }
            }
        }

        /// <summary>Determines whether device Is initialized for run.</summary>
        /// <returns>True if device Is initialized for run, false if not.</returns>
        public override bool IsDeviceInitializedForRun()
        {
            using (var instrumentParameters = Owner.ServiceProvider.Parameters.Lock)
            {
                // Initialized means online and the instrument is not Running, LoadingMethod or
                // NotReady.
                if (CurrentCommunicationStateType == CommunicationState.Online &&
                    instrumentParameters.Parameters.Status.RunState.ValueAsEnum != InstrumentRunState.Running &&
                    instrumentParameters.Parameters.Status.RunState.ValueAsEnum != InstrumentRunState.LoadingMethod &&
                    instrumentParameters.Parameters.Status.RunState.ValueAsEnum != InstrumentRunState.NotReady)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>Executes download method settings.</summary>
        public override void DownloadMethodSettings()
        {
            // The download itself is done by DownloadState when it is entered, and that state
            // comes back here once the device reports ready.
            ChangeState(new DownloadState(Owner));
        }

        /// <summary>Reads the web exception response.</summary>
        /// <param name="ex">Web exception to response.</param>
        /// <returns>A parsed web exception response string.</returns>
        private string ReadWebExceptionResponse(WebException ex)
        {
            WebResponse response = ex.Response;
            string parsedResponse = string.Empty;
            // Without a response body the full exception text is returned instead.
            if (response == null)
            {
                return ex.ToString();
            }

            using (Stream responseStream = response.GetResponseStream())
            {
                StreamReader reader = new StreamReader(responseStream);
                parsedResponse = reader.ReadToEnd();
                LogTraces.Driver.Info("PrerunState.AbortRun - Could not start run - " + parsedResponse);
            }

            return parsedResponse;
        }

        /// <summary>Executes the 'abort run on device' operation.</summary>
        private void AbortRunOnDevice()
        {
            bool devicesOnRun = false;

            using (var instrumentParameters = Owner.ServiceProvider.Parameters.Lock)
            {
                devicesOnRun = instrumentParameters.Parameters.Status.RunState.ValueAsEnum == InstrumentRunState.Running;
            }

            // No abort request is sent when the instrument is not running and this state never
            // started a run.
            if (devicesOnRun || mRunStarted)
            {
                Owner.CommunicationStateMachine.CurrentState.AbortRun();
            }
        }
    }
}
