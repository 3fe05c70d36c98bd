/*
 * Defines the four run phases and the operations one run state offers. These cover communication
 * activation, configuration fetch, heartbeat, method download and upload, run start and abort,
 * readiness and initialization checks, and completion notice.
 */
using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Control.Communication;

namespace Nortadex.Drivers.FusionGC.Control.Run
{
    /// <summary>
    /// Idle is the first member, so default(RunState) is Idle.
    /// </summary>
    public enum RunState
    {
        Idle,
        PreRun,
        Run,
        Download
    }

    public interface IRunState
    {
        void ActiveCommunication(string IPAddress, bool authenticationRequired);
        CommunicationState CurrentCommunicationStateType { get; }
        ConfigurationParameters GetConfigurationFromInstrument();
        void Heartbeat();
        void DownloadMethodSettings();
        MethodParameters UploadMethodSettings();
        void AbortRun();
        void StartRun();
        bool IsDeviceReadyForRun();
        void InitializeDeviceForRun();
        bool IsDeviceInitializedForRun();
        RunState CurrentRunStateType { get; }        

       
        void AcquisitionIsComplete();
        string GetIPAddressFromHostName(string hostName);
    }
}
