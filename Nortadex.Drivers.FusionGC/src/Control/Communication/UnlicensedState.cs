using System.Globalization;
using System.Resources;
using System.Threading;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using Persistent.Drivers.Libraries.RCnet.Notification;

namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    /// <summary>
    /// Represents the state in which the system goes offline
    /// </summary>
    internal class UnlicensedState : OfflineState
	{
	    /// <summary>
		/// Creates an instance of this class
		/// </summary>
		public UnlicensedState(ICommunicationStateMachine owner) : base(owner)
		{
            // Makes localized resources follow the thread's formatting culture for the messages
            // raised when this state is entered.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
		}

        public override CommunicationState CurrentCommunicationStateType
        {
            get { return CommunicationState.Unlicensed; }
        }

        /// <summary>
        /// No way out for this kernel: unlike Offline, no new connection is started.
        /// </summary>
        public override void ActivateCommunication(string IPAddress, bool authenticationRequired)
        {
        }

        /// <summary>
		/// Operations that need to be done on entering this state
		/// </summary>
		public override void EnterState()
		{
			LogTraces.Driver.Trace("OfflineState.EnterState() - Entry");
            
			// There is no unlicensed state reported to the kernel, so an unlicensed instrument
			// shows up there as offline.
			this.Owner.ServiceProvider.KernelEventDispatcher.KernelCommunicationStateChanged(CommunicationStateType.Offline);
			// The message is sent both localized and in English.
			this.Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(
					LogType.LogAndAbortSequenceAfterRunCompletes,
                    string.Format(CultureInfo.CurrentCulture, Resources.UnlicensedInstrument), 
                    ResourcesHelper.GetEnglishResource<string>(Resources.ResourceManager, ()=>Resources.UnlicensedInstrument));
            
			LogTraces.Driver.Trace("OfflineState.EnterState() - Exit");
		}
	}
}
