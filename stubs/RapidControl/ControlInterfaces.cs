// Stand-in for the host program's SDK (Agilent.RapidControl.ControlInterfaces), written from the
// driver's own code: only the types and members that parts 001 and 003 implement, call or name.
namespace Agilent.RapidControl.ControlInterfaces
{
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.Types;

    public delegate void DeviceNotificationEventHandler(EDeviceNotification notifyId, string xmlNotify);

    public delegate void LogErrorEventHandler(ELogErrorCodes errorCode, string displayMessage, string invariantMessage);

    public delegate void ConnectionStateEventHandler(EDeviceConnectionStates state);

    public delegate void ErrorStateEventHandler(EDeviceErrorStates state);

    public delegate void ReadyStateEventHandler(EDeviceReadyStates state);

    public delegate void RunStateEventHandler(EDeviceRunStates state);

    public interface IRCControlDeviceControl
    {
        void AbortRun();
        void DownloadConfigSettings(string xmlConfigSettings);
        void InitializeDevice();
        void SetConfigSettings(string xmlConfigSettings);
        void SetConnectionInfo(IRCConnectionInfo connectionInfo);
        void SetInstrumentInfo(string tempPath, string instID);
        void StartRun();
        void TerminateDevice();

        event DeviceNotificationEventHandler DeviceNotification;
        event DriverRequestEventHandler DriverRequest;
        event LogErrorEventHandler LogError;
    }

    public interface IRCControlDeviceStatus
    {
        void GetDeviceStatus(out string xmlStatus);
    }

    public interface IRCControlRun
    {
        void AcquisitionIsComplete();
        void DownloadSettings(string method, IRCDownloadInfo downloadInfo);
        void InitializeDeviceForRun(IRCInitializeDeviceFlags flags);
        bool IsDeviceInitializedForRun();
        EDeviceReadyForInjection IsDeviceReadyForInjection();
        bool IsDeviceRunComplete();
        void RunHasBeenTriggered();
        void SystemIsReadyForRun();
    }

    public interface IRCControlBasicRunStatesEvents
    {
        event ConnectionStateEventHandler SetDeviceConnectionState;
        event ErrorStateEventHandler SetDeviceErrorState;
        event ReadyStateEventHandler SetDeviceReadyState;
        event RunStateEventHandler SetDeviceRunState;
    }

    public interface IRCControlDeviceGroupRuntime
    {
        void SetDeviceRuntime(double deviceRuntime);
    }

    public interface IRCControlMethodUpload
    {
        void UploadSettings(out string xmlMethod);
    }

    public interface IRCControlChromTraces
    {
        void GetChromTraceData(int traceNumber, out double[] time, out double[] chromData, out IRCChromTraceDataInfo traceDataInfo);
        void GetChromTraceDataStartOffset(int traceNumber, out double offsetTime);
    }

    public interface IRCControlAuxTraces
    {
        void GetAuxTraceData(int traceNumber, out double[] time, out double[] data, out IRCAuxTraceDataInfo traceDataInfo);
        void SetCollectAuxTraceInfo(int traceNum, double auxRunTime);
    }
}
