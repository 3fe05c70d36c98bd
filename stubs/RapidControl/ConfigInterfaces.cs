// Stand-in for the host program's SDK (Agilent.RapidControl.ConfigInterfaces), written from the
// driver's own code: only the types and members that parts 001 and 003 implement, call or name.
namespace Agilent.RapidControl.ConfigInterfaces
{
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.KeyValueInterfaces;

    public interface IRCConfigModuleDescriptionDriverVersion
    {
        IRCKeyValueString[] AdditionalDescriptions { get; set; }
        IRCConnectionInfo ConnectionInfo { get; set; }
        string FirmwareRevision { get; set; }
        string ModuleDisplayName { get; set; }
        string ModuleID { get; set; }
        string SerialNumber { get; set; }
        string Vendor { get; set; }
        string DriverVersion { get; set; }
    }

    public interface IRCConfigIFFormatConfigSettings
    {
        string FormatConfigSettings();
    }

    public interface IRCConfigIFFormatConfigSettingsXML
    {
        string FormatConfigSettingsXML();
    }

    public interface IRCConfigIFConfigAuditTrail
    {
        string GetConfigAuditTrail(string oldSettings, string newSettings);
    }

    public interface IRCConfigIFConfigAuditTrailXML
    {
        string GetConfigAuditTrailXML(string xmlOldSettings, string xmlNewSettings);
    }

    public interface IRCConfigIFExpectedTrace
    {
        void GetExpectedTraceInfo(int traceNumber, out IRCExpectedTraceInfo traceConfig);
        int GetTotalNumberOfExpectedTraces();
    }

    public interface IRCConfigIFChromTrace
    {
        void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceConfig);
        int GetTotalNumberOfChromTraces();
    }

    public interface IRCConfigIFAuxTrace
    {
        void GetAuxTraceInfo(int traceNumber, out IRCAuxTraceInfo traceConfig);
        int GetTotalNumberOfAuxTraces();
    }
}
