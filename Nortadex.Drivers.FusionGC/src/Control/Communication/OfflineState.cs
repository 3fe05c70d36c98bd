/*
 * Represents the state with no link to the instrument. On entry it tells the kernel the state is
 * Offline and marks the instrument and each installed module offline. A request to activate
 * communication hands the address and the authentication flag to a new ConnectingState. Attempts
 * to download or upload method settings are refused with kernel log messages, and an upload
 * returns null.
 */
using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Helper;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Utilities;
using Persistent.Drivers.Libraries.RCnet.Notification;
using Persistent.Drivers.Parameters;
using System.Globalization;
using System.Threading;

namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    internal class OfflineState : BaseCommunicationState
    {
        /// <summary>
        /// Constructor for offlineState
        /// </summary>
        /// <param name="owner">Owner of offline state</param>
        public OfflineState(ICommunicationStateMachine owner)
            : base(owner)
        {
            // Aligns the UI culture with the formatting culture, as ConnectingState does, so
            // localized messages match formatted values.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>
        /// Activates communication with the instrument 
        /// </summary>
        /// <param name="IPAddress">IPAddress of the instrumentId</param>
        /// <param name="authenticationRequired">Whether authentication is required</param>
        public override void ActivateCommunication(string IPAddress, bool authenticationRequired)
        {
            LogTraces.Driver.Trace("OfflineState.ActivateCommunication()");
            // Each activation builds a new ConnectingState, which takes the single-attempt path,
            // not the reconnect loop.
            ChangeState(new ConnectingState(Owner, IPAddress, authenticationRequired));
        }

        /// <summary>
        /// Gets the type of the communication state
        /// </summary>
        public override CommunicationState CurrentCommunicationStateType
        {
            get { return CommunicationState.Offline; }
        }

        /// <summary>
        /// Marks the instrument and its modules as offline. 
        /// </summary>
        public override void EnterState()
        {
            // Unlike ConnectingState.EnterState, this does not create a hardware layer and does
            // not call base.EnterState.
            Owner.ServiceProvider.KernelEventDispatcher.KernelCommunicationStateChanged(CommunicationStateType.Offline);

            ConfigurationParameters configurationParameters = new ConfigurationParameters();
            StatusParameters statusParameters = new StatusParameters(configurationParameters);

            using (var instrumentSettings = Owner.ServiceProvider.Parameters.Lock)
            {
                instrumentSettings.Parameters.Status.CommunicationState.ValueAsEnum = InstrumentCommunicationState.Offline;
                instrumentSettings.Parameters.Status.StatusHeaderParameter.Value = (int)StatusIconOrdinal.Offline;

                // Only module online flags and module status are updated here; the run state keeps
                // whatever value ConnectingState or earlier states left.
                for (int i = 0; i < instrumentSettings.Parameters.Configuration.NumberOfModulesInstalled.Value; i++)
                {
                    instrumentSettings.Parameters.Status.ModulesStatus[i].IsModuleOnline.Value = false;
                    instrumentSettings.Parameters.Status.ModulesStatus[i].DetermineModuleStatus(i);
                }
            }
        }

        /// <summary>
        /// Gets executed when instrument is not online. 
        /// </summary>
        public override void DownloadMethodSettings()
        {
            // A failed download is only a warning, while a failed upload below aborts the sequence
            // after the current run completes.
            Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(LogType.LogWarningMessage, string.Format(CultureInfo.CurrentCulture, Resources.FailedToApplyMethodSettings, Resources.ConnectionLost), ResourcesHelper.GetEnglishResource(Resources.ResourceManager, () => Resources.FailedToApplyMethodSettings, Resources.ConnectionLost));
        }

        /// <summary>
        /// Gets executed when instrument is not online. 
        /// </summary>
        public override MethodParameters UploadMethodSettings()
        {
            Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(LogType.LogAndAbortSequenceAfterRunCompletes, string.Format(CultureInfo.CurrentCulture, Resources.FailedToReceiveMethodSettins, Resources.ConnectionLost), ResourcesHelper.GetEnglishResource(Resources.ResourceManager, () => Resources.FailedToReceiveMethodSettins, Resources.ConnectionLost));

            // Callers must handle null, which means no method settings could be read while
            // offline.
            return null;
        }
    }
}
