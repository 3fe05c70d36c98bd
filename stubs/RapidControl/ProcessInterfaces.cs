// Stand-in for the host program's SDK (Agilent.RapidControl.ProcessInterfaces), written from the
// driver's own code: only the types and members that parts 001 and 003 implement, call or name.
namespace Agilent.RapidControl.ProcessInterfaces
{
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.Types;

    public enum EConsistentMethod
    {
        eRCConsistentMethod,
        eRCNeedsResolution
    }

    public interface IRCProcessDeviceGroupRuntime
    {
        void GetDeviceRuntime(out double deviceRuntime, out string manufacturerDeviceGroupID);
        void SetDeviceRuntime(double deviceRuntime);
    }

    public interface IRCProcessIFBase
    {
        void GetDefaultMethodSettings(out string xmlMethodSettings);
        void GetMethodSettings(out string xmlMethodSettings);
        void SetMethodSettings(string xmlMethodSettings);
        bool ValidateEntireMethod();
        double GetDeviceMaximumRunTime();
        bool IsOKToExit(string status, out string whyNot);
        void SetConfigSettings(string xmlConfigSettings);
    }

    public interface IRCProcessIFMethod
    {
    }

    public interface IRCProcessIFBaseEvents
    {
        event DriverRequestEventHandler DriverRequest;
        event LogEntryEventHandler LogEntry;
    }

    public interface IRCProcessIFFormatMethodSettings
    {
        string FormatMethodSettings();
    }

    public interface IRCProcessIFFormatMethodSettingsXML
    {
        string FormatMethodSettingsXML();
    }

    public interface IRCProcessIFMethodSettingsAuditTrail
    {
        string GetMethodSettingsAuditTrail(string oldSettings, string newSettings);
    }

    public interface IRCProcessIFMethodSettingsAuditTrailXML
    {
        string GetMethodSettingsAuditTrailXML(string xmlOldSettings, string xmlNewSettings);
    }

    public interface IRCProcessIFExpectedTrace
    {
        bool GetExpectedTraceData(int traceNumber, out double[] time, out double[] data);
        void GetExpectedTraceScaling(int traceNumber, out int scaleType, out double minScaleRange, out double maxScaleRange);
    }

    public interface IRCProcessIFChromTrace
    {
        void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo traceRunInfo);
    }

    public interface IRCProcessIFAuxTrace
    {
        void GetAuxTraceRunInfo(int traceNumber, out IRCAuxTraceRunInfo traceRunInfo);
    }

    public interface IRCProcessIFMethodResolution
    {
        void AutomaticallyResolveMethod(string oldMethod, out string resolvedMethod);
        EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies);
    }
}
