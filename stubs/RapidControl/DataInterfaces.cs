// Stand-in for the host program's SDK (Agilent.RapidControl.DataInterfaces), written from the
// driver's own code: only the types and members that parts 001 and 003 implement, call or name.
namespace Agilent.RapidControl.DataInterfaces
{
    using Agilent.RapidControl.Types;

    public enum EDriverRequestReturnValue
    {
        Ok
    }

    /// <summary>
    /// Supplied by the host; the driver only passes arrays of it around.
    /// </summary>
    public interface IRCDriverRequest
    {
    }

    public interface IRCDriverRequestBoolean : IRCDriverRequest
    {
        EDriverRequestReturnValue ReturnValue { get; }
        bool RequestValue { get; }
    }

    public interface IRCDownloadInfo
    {
        bool DownloadOnly { get; }
    }

    public interface IRCInitializeDeviceFlags
    {
    }

    public interface IRCConnectionInfo
    {
        string Address { get; set; }
        string Details { get; set; }
        bool SharedPort { get; set; }
        string SubAddress { get; set; }
        string Type { get; set; }
    }

    public interface IRCConfigOptions
    {
        string ASTrayLabel { get; set; }
        bool EnableBaselineCheck { get; set; }
        bool EnablePDA { get; set; }
        bool EnableSEC { get; set; }
        bool EnableSystemCheck { get; set; }
        bool EnableSystemSuitability { get; set; }
        string FirmwareRevision { get; set; }
        bool HideExpectedTraceGraph { get; set; }
        string ModuleID { get; set; }
        bool SampleIdentification { get; set; }
        string SerialNumber { get; set; }
        string TabLabel { get; set; }
        string UniqueStorageName { get; set; }
        bool WantDownloadTabSupport { get; set; }
        bool WantFractionCollection { get; set; }
        bool WantPrePostSequencePhases { get; set; }
        bool WantUploadMethodSupport { get; set; }
    }

    public interface IRCChromTraceDataInfo
    {
        bool EndOfData { get; set; }
    }

    public interface IRCAuxTraceDataInfo
    {
        bool EndOfData { get; set; }
    }

    public interface IRCMonitorTraceDataInfo
    {
        bool ContainsStart { get; set; }
        bool ResetData { get; set; }
        int StartIndex { get; set; }
        string TraceName { get; set; }
        double YAxisMult { get; set; }
        string YAxisTitle { get; set; }
    }

    public interface IRCChemStationTraceInfo
    {
    }

    public interface IRCTraceInfoBase
    {
        string DetectorName { get; set; }
        string TraceName { get; set; }
        double YAxisMult { get; set; }
        string YAxisTitle { get; set; }
    }

    public interface IRCChromTraceInfo : IRCTraceInfoBase
    {
        IRCChemStationTraceInfo ChemStationTraceInfo { get; set; }
        bool IsEquidistant { get; set; }
        bool IsIntegrable { get; set; }
        bool WantMultiChannnel { get; set; }
    }

    public interface IRCMonitorTraceInfo : IRCTraceInfoBase
    {
    }

    public interface IRCExpectedTraceInfo : IRCTraceInfoBase
    {
    }

    public interface IRCAuxTraceInfo : IRCTraceInfoBase
    {
        IRCChemStationTraceInfo ChemStationTraceInfo { get; set; }
        string DetectorPositionID { get; set; }
        string DeviceShortName { get; set; }
        string SignalID { get; set; }
        int SignalIndex { get; set; }
    }

    public interface IRCTraceRunInfoBase
    {
        double RunTime { get; set; }
        double SampleFreq { get; set; }
        string TraceName { get; set; }
        double YAxisMult { get; set; }
        string YAxisTitle { get; set; }
    }

    public interface IRCTraceRunInfoPostRunACQ
    {
        bool ClearData { get; set; }
        bool EnablePostRunACQ { get; set; }
    }

    public interface IRCTraceRunInfoScaling
    {
        double TraceMaxScaleRange { get; set; }
        double TraceMinScaleRange { get; set; }
        int TraceScaleType { get; set; }
    }

    public interface IRCChromTraceRunInfoSignalAssociation
    {
        int SignalAssociation { get; set; }
    }

    public interface IRCChromTraceRunInfo : IRCTraceRunInfoBase
    {
        bool Acquire { get; set; }
        bool IsEquidistant { get; set; }
        bool IsIntegrable { get; set; }
        IRCTraceRunInfoPostRunACQ PostRunACQ { get; set; }
        double RunDelayTime { get; set; }
        IRCChromTraceRunInfoSignalAssociation SignalAssociation { get; set; }
    }

    public interface IRCAuxTraceRunInfo : IRCTraceRunInfoBase
    {
        bool AdjustRunTime { get; set; }
        IRCTraceRunInfoPostRunACQ PostRunACQ { get; set; }
        IRCTraceRunInfoScaling Scaling { get; set; }
        string DetectorPositionID { get; set; }
        string DeviceShortName { get; set; }
        string SignalID { get; set; }
        int SignalIndex { get; set; }
    }

    public interface IRCBasicStates
    {
        EDeviceConnectionStates ConnectionState { get; set; }
        EDeviceErrorStates ErrorState { get; set; }
        EDeviceReadyStates ReadyState { get; set; }
        EDeviceRunStates RunState { get; set; }
    }

    public interface IRCBasicStateInfos
    {
        string[] ErrorInfo { get; set; }
        string[] NotReadyInfo { get; set; }
        string[] OfflineInfo { get; set; }
    }

    public interface IRCInjectorDescriptionIcon
    {
        int Index { get; set; }
        string Source { get; set; }
    }

    public interface IRCInjectorDescription
    {
        string ID { get; set; }
        IRCInjectorDescriptionIcon Icon { get; set; }
        string Name { get; set; }
    }

    public interface IRCInjectLocationType
    {
        string AllInjectorsName { get; set; }
        IRCInjectorDescription[] InjectorDescriptions { get; set; }
        string LocationID { get; set; }
        bool MultiInjectSupport { get; set; }
        string Name { get; set; }
    }

    public interface IRCInjectorInfo
    {
        IRCInjectLocationType[] InjectLocation { get; set; }
    }
}
