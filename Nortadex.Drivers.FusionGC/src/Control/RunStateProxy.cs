/*
 * Exposes the run state machine to callers on other threads by running each call as a delegate on
 * the ServiceProvider dispatcher. Each call waits up to DispatcherTimeout, rethrows any exception
 * the delegate raised and converts its result. The proxy also listens to the communication state
 * machine: going Online starts a periodic request that calls Heartbeat on the current run state,
 * and going Offline cancels it. Dispose detaches the listener, stops the periodic request and
 * disposes the run state machine.
 */
using System;
using System.Globalization;
using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Control.Communication;
using Nortadex.Drivers.FusionGC.Control.Run;
using Nortadex.Drivers.FusionGC.Logs;
using Persistent.Drivers.Utilities.Control;

namespace Nortadex.Drivers.FusionGC.Control
{
    internal class RunStateProxy : IRunStateProxy,Nortadex.Drivers.FusionGC.Control.Run.IRunState, IDisposable
    {
        /// <summary>
        /// Passed to WaitForCompletion by every dispatched call in this class.
        /// </summary>
        private const int DispatcherTimeout = 10000;
        
        private ServiceProvider mServiceProvider;

        /// <summary>
        /// Its states are called from dispatcher delegates, so they run on the dispatcher thread.
        /// </summary>
        private IUserSideStateMachine<IRunState> mRunStateMachine;

        /// <summary>
        /// Handle of the active periodic Heartbeat request, or null when none is active; this lets
        /// Start and Cancel be called repeatedly.
        /// </summary>
        private IInvokePeriodicallyResult mPeriodicalRefreshStatusRequest;

        /// <summary>
        /// Builds its own RunStateMachine, and with it a communication state machine, from the
        /// service provider.
        /// </summary>
        public RunStateProxy(ServiceProvider serviceProvider) :
            this(serviceProvider, new RunStateMachine(serviceProvider))
        {
            mServiceProvider = serviceProvider;
        }

        public RunStateProxy(ServiceProvider serviceProvider, IUserSideStateMachine<IRunState> runStateMachine)
        {
            // The injected machine must also implement IRunStateMachine, because the result of the
            // as-cast is dereferenced at once to subscribe to communication state changes.
            mRunStateMachine = runStateMachine;
            mServiceProvider = serviceProvider;
            (mRunStateMachine as IRunStateMachine).CommunicationStateMachine.StateChanged += CommunicationStateMachine_StateChanged;
        }

        #region IRunStateProxy implementation

        public bool ActivateCommunication(string IPAddress, bool authenticationRequired)
        {
            // Runs on the dispatcher thread and returns null, since only the side effect matters
            // here.
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x =>
                                                              {
                                                                  mRunStateMachine.CurrentState.ActiveCommunication(IPAddress, authenticationRequired);
                                                                  return null;
                                                              });
            // Every method here waits on the dispatched work and then calls ThrowExceptionIfAny,
            // so the caller blocks for the work and receives its failure as an exception.
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
            // True only when the communication state is Online after activation; Connecting or
            // Offline give false.
            return (mRunStateMachine.CurrentState.CurrentCommunicationStateType == CommunicationState.Online);
        }
        public ConfigurationParameters GetConfigurationFromInstrument()
        {
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x =>
                                                              {
                                                                   return mRunStateMachine.CurrentState.GetConfigurationFromInstrument();
                                                              });
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
            // The as-cast gives null if the result is not a ConfigurationParameters.
            return (rr.Result as ConfigurationParameters);
        }

        #endregion

        public void ActiveCommunication(string IPAddress, bool authenticateInstrument)
        {
        }
        public CommunicationState CurrentCommunicationStateType
        {
            get
            {
                IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x => { return mRunStateMachine.CurrentState.CurrentCommunicationStateType; });
                rr.WaitForCompletion(DispatcherTimeout);
                rr.ThrowExceptionIfAny();
                // The dispatched lambda returns the enum boxed as an object, so it is unboxed
                // here.
                return (CommunicationState)(rr.Result);
            }
        }
        public void Heartbeat()
        {
        }

        public void DownloadMethodSettings()
        {
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x =>
                                                              {
                                                                  mRunStateMachine.CurrentState.DownloadMethodSettings();
                                                                  return null;
                                                              });
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
        }

        public MethodParameters UploadMethodSettings()
        {
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x =>
                                                              {
                                                                  return mRunStateMachine.CurrentState.UploadMethodSettings();
                                                              });
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
            // The as-cast gives null if the result is not a MethodParameters.
            return (rr.Result as MethodParameters);
        }
        /// <summary>
        /// In RunningState this sends the abort to the instrument and switches to IdleState; other
        /// states handle it in their own way.
        /// </summary>
        public void AbortRun()
        {
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x =>
                                                              {
                                                                  mRunStateMachine.CurrentState.AbortRun();
                                                                  return null;
                                                              });
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
        }
        public void StartRun()
        {
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x =>
                                                              {
                                                                  mRunStateMachine.CurrentState.StartRun();
                                                                  return null;
                                                              });
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
        }

        public bool IsDeviceReadyForRun()
        {
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x =>
                                                              {
                                                                  return mRunStateMachine.CurrentState.IsDeviceReadyForRun();
                                                              });
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
            // Convert.ToBoolean turns a null result into false and a boxed bool into its value.
            return Convert.ToBoolean(rr.Result, CultureInfo.InvariantCulture);
        }

        public void InitializeDeviceForRun()
        {
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x =>
                                                              {
                                                                  mRunStateMachine.CurrentState.InitializeDeviceForRun();
                                                                  return null;
                                                              });
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
        }

        public bool IsDeviceInitializedForRun()
        {
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x =>
                                                              {
                                                                  return mRunStateMachine.CurrentState.IsDeviceInitializedForRun();
                                                              });
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
            return Convert.ToBoolean(rr.Result, CultureInfo.InvariantCulture);
        }

        public RunState CurrentRunStateType
        {
            get
            {
                IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x => { return mRunStateMachine.CurrentState.CurrentRunStateType; });
                rr.WaitForCompletion(DispatcherTimeout);
                rr.ThrowExceptionIfAny();
                return (RunState)(rr.Result);
            }
        }

        /// <summary>
        /// RunningState answers this by switching to IdleState.
        /// </summary>
        public void AcquisitionIsComplete()
        {
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x =>
                                                              {
                                                                  mRunStateMachine.CurrentState.AcquisitionIsComplete();
                                                                  return null;
                                                              });
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
        }

        public string GetIPAddressFromHostName(string hostName)
        {
            IInvokeResult rr = mServiceProvider.Dispatcher.Invoke(x => 
            {
                // Both the lookup and the trace logging run on the dispatcher thread.
                string ip = mRunStateMachine.CurrentState.GetIPAddressFromHostName(hostName);
                LogTraces.Driver.Trace("RunStateProxy.GetIPAddressFromHostName - " + ip);
                return ip;
             });
            rr.WaitForCompletion(DispatcherTimeout);
            rr.ThrowExceptionIfAny();
            // Convert.ToString gives an empty string when the result is null.
            return Convert.ToString(rr.Result, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Cancels the periodic request and clears the field, so a later Online event can start a
        /// fresh one; with nothing active it does nothing.
        /// </summary>
        private void CancelPeriodicStatusRequest()
        {
            if (mPeriodicalRefreshStatusRequest != null)
            {
                mPeriodicalRefreshStatusRequest.Cancel();
                mPeriodicalRefreshStatusRequest = null;
            }
        }

        private void StartPeriodicStatusRequest(int periodInMSec, int safeDelayinMSec)
        {
            // The null check keeps repeated Online notifications from stacking a second periodic
            // request.
            if (mPeriodicalRefreshStatusRequest == null)
            {
                // Each period the dispatcher calls Heartbeat on whatever run state is current,
                // which is how RunningState pulls data and detects the end of a run. The TimeSpan
                // arguments are days, hours, minutes, seconds and milliseconds, so 2000 is two
                // seconds.
                mPeriodicalRefreshStatusRequest = mServiceProvider.Dispatcher.InvokePeriodically(new TimeSpan(0, 0, 0, 0, periodInMSec), new TimeSpan(0, 0, 0, 0, safeDelayinMSec), true, x =>
                                                                                 {
                                                                                     mRunStateMachine.CurrentState.Heartbeat();
                                                                                     return null;
                                                                                 });
            }
        }
        /// <summary>
        /// Only Online and Offline change anything; Connecting and other values leave the periodic
        /// request as it is.
        /// </summary>
        private void CommunicationStateMachine_StateChanged(object sender, StateChangedEventArgs<ICommunicationState> e)
        {
            switch (e.NewState.CurrentCommunicationStateType)
            {
                case CommunicationState.Online:
                    // Heartbeat every 2000 ms, with 500 ms passed as the safe delay.
                    StartPeriodicStatusRequest(2000, 500);
                    break;
                case CommunicationState.Offline:
                    CancelPeriodicStatusRequest();
                    break;
                case CommunicationState.Connecting:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Unsubscribes first so a state change during teardown cannot restart the periodic
        /// request, then cancels it and disposes the run machine; for RunStateMachine that also
        /// disposes the communication machine.
        /// </summary>
        public void Dispose()
        {
            (mRunStateMachine as IRunStateMachine).CommunicationStateMachine.StateChanged -= CommunicationStateMachine_StateChanged;
            CancelPeriodicStatusRequest();
            mRunStateMachine.Dispose();
        }

        
    }
}
