// Stand-in for the host program's SDK (Agilent.RapidControl), written from the driver's own code:
// only the types and members that parts 001 and 003 implement, call or name.
namespace Agilent.RapidControl
{
    /// <summary>
    /// Marker implemented by the host entry classes (ProcessIF, MethodUI, StatusUI).
    /// </summary>
    public interface IRCIFBase
    {
    }
}

namespace Agilent.RapidControl.Types
{
    using Agilent.RapidControl.DataInterfaces;

    public delegate void DriverRequestEventHandler(string[] identifiers, ref IRCDriverRequest[] driverRequestList);

    public delegate void LogEntryEventHandler(string message, string invariantMessage);

    public delegate void RequestResponseEventHandler(string xmlRequest);

    public delegate void DirectControlEventHandler(string xmlDirectInfo);

    public delegate void DirtyEventHandler();

    public delegate void UpdateExpectedTraceEventHandler(int traceNumber, double[] time, double[] data);

    public enum EDeviceConnectionStates
    {
        NotDefined,
        Offline,
        Online
    }

    public enum EDeviceErrorStates
    {
        NotDefined,
        Error,
        NoError
    }

    public enum EDeviceReadyStates
    {
        NotDefined,
        NotReady,
        Ready
    }

    public enum EDeviceRunStates
    {
        NotDefined,
        Idle,
        PreRun,
        Injection,
        Run,
        PostRun
    }

    public enum ELogErrorCodes
    {
        NotDefined,
        Alert,
        Critical,
        Error,
        Warning,
        Notice,
        Info,
        Debug
    }

    /// <summary>
    /// The code names no member.
    /// </summary>
    public enum EDeviceNotification
    {
    }

    public enum EDeviceReadyForInjection
    {
        FALSE,
        CONSERVATIVE_TRUE
    }
}
