namespace Nortadex.Drivers.FusionGC.Control.Run
{
    using Persistent.Drivers.Utilities.Control;
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Nortadex.Drivers.FusionGC.Control.Communication;
    using Nortadex.Drivers.FusionGC.Control.Run;

    /// <summary>The base of run state</summary>
    internal abstract class BaseRunState : IRunState, IState
    {
        /// <summary>Gets the current run state type.</summary>
        /// <value>A RunState.</value>
        public abstract RunState CurrentRunStateType { get; }

        /// <summary>Gets the station side state machine.</summary>
        /// <value>The owner.</value>
        protected IRunStateMachine Owner { get; private set; }

        /// <summary>Initializes a new instance of the BaseRunState class.</summary>
        /// <param name="runStatemachine">The run state machine to run.</param>
        public BaseRunState(IRunStateMachine runStatemachine)
        {
            // All states share this machine; transitions and device calls go through it.
            Owner = runStatemachine;
        }

        /// <summary>Executes the 'enter state' action.</summary>
        public virtual void EnterState()
        {
        }

        /// <summary>Executes the 'leave state' action.</summary>
        public virtual void LeaveState()
        {
        }

        /// <summary>Executes abortion of the run.</summary>
        public virtual void AbortRun()
        {
            // The default abort, like completion below, returns to Idle without sending anything
            // to the device.
            ChangeState(new IdleState(Owner));
        }

        /// <summary>Executes start of the run.</summary>
        public virtual void StartRun()
        {
        }

        /// <summary>Determines whether device Is ready for run.</summary>
        /// <returns>True if device Is ready for run, false if not.</returns>
        public virtual bool IsDeviceReadyForRun()
        {
            // States are not ready unless they override this.
            return false;
        }

        /// <summary>Initializes the device for run.</summary>
        public virtual void InitializeDeviceForRun()
        {
        }

        /// <summary>Determines whether device Is initialized for run.</summary>
        /// <returns>True if device Is initialized for run, false if not.</returns>
        public virtual bool IsDeviceInitializedForRun()
        {
            return false;
        }

        /// <summary>Precess when Acquisition Is complete.</summary>
        public virtual void AcquisitionIsComplete()
        {
            ChangeState(new IdleState(Owner));
        }

        /// <summary>Gets ip address from host name.</summary>
        /// <param name="hostName">Name of the host.</param>
        /// <returns>The ip address from host name.</returns>
        public string GetIPAddressFromHostName(string hostName)
        {
            string ipAddress = null;

            // Any resolution failure is normalized to null, whatever the out value was.
            if (!Owner.CommunicationStateMachine.CurrentState.GetIPAddressFromHostName(hostName, out ipAddress))
            {
                ipAddress = null;
            }

            return ipAddress;
        }

        /// <summary>Changes the state.</summary>
        /// <param name="newState">State of the new.</param>
        protected void ChangeState(IRunState newState)
        {
            ((IStatesideStateMachine<IRunState>)Owner).ChangeState(newState);
        }

        /// <summary>Activates the communication.</summary>
        /// <param name="IPAddress">The IP address.</param>
        /// <param name="authenticationRequired">If true, the authentication required.</param>
        public void ActiveCommunication(string IPAddress, bool authenticationRequired)
        {
            Owner.CommunicationStateMachine.CurrentState.ActivateCommunication(IPAddress, authenticationRequired);
        }

        /// <summary>Gets a configuration from the instrument.</summary>
        /// <returns>The configuration from the instrument.</returns>
        public ConfigurationParameters GetConfigurationFromInstrument()
        {
            return Owner.CommunicationStateMachine.CurrentState.GetConfigurationFromInstrument();
        }

        /// <summary>Gets the type of the current communication state.</summary>
        /// <value>The type of the current communication state.</value>
        public CommunicationState CurrentCommunicationStateType
        {
            get
            {
                return Owner.CommunicationStateMachine.CurrentState.CurrentCommunicationStateType;
            }
        }

        /// <summary>Executes the heartbeat action.</summary>
        public virtual void Heartbeat()
        {
            // Refreshes the stored instrument status; subclass heartbeats call this first so their
            // checks read fresh status.
            Owner.CommunicationStateMachine.CurrentState.GetStatusFromInstrument();
        }

        /// <summary>Download method settings.</summary>
        public virtual void DownloadMethodSettings()
        {
            Owner.CommunicationStateMachine.CurrentState.DownloadMethodSettings();
        }

        /// <summary>Reads back the method settings.</summary>
        public MethodParameters UploadMethodSettings()
        {
            return Owner.CommunicationStateMachine.CurrentState.UploadMethodSettings();
        }
    }
}
