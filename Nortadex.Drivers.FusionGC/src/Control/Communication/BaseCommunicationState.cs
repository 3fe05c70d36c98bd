using System;
using System.Linq;
using System.Threading;

using Persistent.Drivers.Utilities.Control;

using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Control.Hardware;

namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    /// <summary>
    /// Base class for computing the action to be performed by the driver in a particular communication state.
    /// This class implements the "command" pattern.
    /// </summary>
    internal abstract class BaseCommunicationState : ICommunicationState, IState
    {
        #region Constructor
        /// <summary>
        /// Create a new command.
        /// </summary>
        /// <param name="owner">The virtual machine.</param>
        public BaseCommunicationState(ICommunicationStateMachine owner)
        {
            Owner = owner;
        }
        #endregion

        #region Virtual Machine
        /// <summary>
        /// Command identification (for debuging purpose).
        /// </summary>
        public abstract CommunicationState CurrentCommunicationStateType { get; }

        /// <summary>
        /// Command invoked when the state is entered.
        /// </summary>
        public virtual void EnterState()
        {
        }

        /// <summary>
        /// Command invoked when the state is left.
        /// </summary>
        public virtual void LeaveState()
        {
        }
        #endregion

        #region Action interface
        /// <summary>
        /// Create communication layer and connect to instrument.
        /// </summary>
        public virtual void ActivateCommunication(string IPAddress, bool authenticationRequired)
        {
        }
        /// <summary>
        /// Get the instrument configuration.
        /// </summary>
        public virtual ConfigurationParameters GetConfigurationFromInstrument()
        {
            // The base state returns null, so callers must handle states that cannot read
            // configuration.
            return null;
        }
        /// <summary>
        /// Get the instrument status from the instrument (i.e. last reported status).
        /// </summary>
        public virtual void GetStatusFromInstrument()
        {
        }
        /// <summary>
        /// Download the method from instrument.
        /// </summary>
        public virtual void DownloadMethodSettings()
        {
        }
        /// <summary>
        /// Upload the method to instrument.
        /// </summary>
        public virtual MethodParameters UploadMethodSettings()
        {
            return null;
        }
        /// <summary>
        /// Start the instrument.
        /// </summary>
        public virtual bool StartRun(out string workDataLocation)
        {
            // Returns false with an empty location in every state that does not override it, so a
            // run cannot start there.
            workDataLocation = string.Empty;
            return false;
        }
        /// <summary>
        /// Get the data of the run.
        /// </summary>
        public virtual string[] GetRunData(int numberOfModules, string workingDataLocation)
        {
            // Null means no data; only states that override this return any.
            return null;
        }
        /// <summary>
        /// Abort the instrument.
        /// </summary>
        public virtual void AbortRun()
        {
        }
        /// <summary>
        /// Get the data path of the run.
        /// </summary>
        public virtual string GetRunDataLocation()
        {
            return null;
        }
        /// <summary>
        /// Get the IP address of the Fusion instrument from the host name.
        /// </summary>
        /// <param name="hostName">The name of the host.</param>
        /// <param name="instrumentIPAddress">The instrument's IP address as an out parameter.</param>
        /// <returns>A boolean indicating if the host name of the instrument was successfully translated to a proper IP address</returns>
        public bool GetIPAddressFromHostName(string hostName, out string instrumentIPAddress)
        {
            // The parameter lock is held during the whole host name lookup, so other parameter
            // access waits for it.
            using (Owner.ServiceProvider.Parameters.Lock)
            {
                // A fresh hardware layer is created just for this lookup and disposed afterwards;
                // the owner's current layer is not touched.
                using (HardwareLayer hardwareLayer = Owner.HardwareLayerFactory.CreateNewHardwareLayer() as HardwareLayer)
                {
                    return hardwareLayer.GetIPAddressFromHostName(hostName, out instrumentIPAddress);
                }
            }
        }

        /// <summary>
        /// Force the instrument status to be not ready.
        /// </summary>
        public virtual void ForceStatusToNotReady()
        {
        }
        #endregion

        #region Protected members
        /// <summary>
        /// About the virtual machine holding this command.
        /// </summary>
        protected ICommunicationStateMachine Owner { get; private set; }

        /// <summary>
        /// Switch the virtual machine to the given state.
        /// </summary>
        protected void ChangeState(ICommunicationState newState)
        {
            ((IStatesideStateMachine<ICommunicationState>)Owner).ChangeState(newState);
        }
        #endregion
    }
}
