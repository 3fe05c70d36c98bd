// Stand-in for the host program's SDK (Agilent.RapidControl.UI.*), written from the driver's own
// code: only the types and members that parts 001 and 003 implement, call or name.
namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using Agilent.RapidControl.ConfigInterfaces;
    using Agilent.RapidControl.DataInterfaces;

    /// <summary>
    /// The code names no member.
    /// </summary>
    public enum EMFStateEnum
    {
    }

    /// <summary>
    /// The code names no member.
    /// </summary>
    public enum PluginAreaVisibilityEnum
    {
    }

    public interface IRCEMFInformation
    {
        string Description { get; set; }
        EMFStateEnum EMFState { get; set; }
    }

    public interface IRCDeviceStatusBarInformation
    {
        string AdditionalText { get; set; }
        string AdditionalTextToolTip { get; set; }
        IRCBasicStateInfos DeviceStateInfos { get; set; }
        IRCBasicStates DeviceStates { get; set; }
        IRCEMFInformation EMFInformation { get; set; }
    }

    public interface IRCDeviceHeaderInformation
    {
        object DeviceIcon { get; set; }
        IRCConfigModuleDescriptionDriverVersion ModuleDescription { get; set; }
        PluginAreaVisibilityEnum PluginAreaVisibility { get; set; }
        IRCConfigModuleDescriptionDriverVersion[] SubModuleDescriptions { get; set; }
    }
}

namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    using Agilent.RapidControl.DataInterfaces;

    public interface IRCStatusDashboardPlugInProviderBasicStates
    {
        IRCBasicStateInfos BasicStateInfos { get; }
        IRCBasicStates BasicStates { get; }
    }
}

namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.Types;

    public interface IRCUIConfigControl
    {
        void GetConfigSettings(out string xmlConfigSettings);
        void GetConnectionInfo(out IRCConnectionInfo connectionInfo);
        void SetConfigSettings(string xmlConfigSettings);
        void SetConnectionInfo(IRCConnectionInfo connectionInfo);
        void ShowHelp();
        bool ValidateConfigSettings();
    }

    public interface IRCUIConfigControlEvents
    {
        event DriverRequestEventHandler DriverRequest;
        event LogEntryEventHandler LogEntry;
        event DirectControlEventHandler DirectControl;
        event RequestResponseEventHandler RequestResponse;

        /// <summary>
        /// The host hands back the response to a RequestResponse event.
        /// </summary>
        void ReturnedRequestResponse(string xmlResponse);
    }
}

namespace Agilent.RapidControl.UI.MethodInterfaces
{
    using Agilent.RapidControl.Types;

    public interface IRCUIMethodBase
    {
        void GetMethodSettings(out string xmlMethodSettings);
        void SetConfigSettings(string xmlConfigSettings);
        void SetMethodSettings(string xmlMethodSettings);
        void ShowHelp();
        bool ValidateMethodSettings();
    }

    public interface IRCUIMethodBaseEvents
    {
        event DriverRequestEventHandler DriverRequest;
        event LogEntryEventHandler LogEntry;
        event UpdateExpectedTraceEventHandler UpdateExpectedTrace;
    }

    public interface IRCUIMethodControlEvents
    {
        void ActivateTab(int deviceType, int data);
        event DirectControlEventHandler DirectControl;
        event RequestResponseEventHandler RequestResponse;
    }

    public interface IRCUIMethodModifyState
    {
        bool IsDirty();
        void SetReadOnlyMode(bool readOnly);
    }

    public interface IRCUIMethodModifyStateEvents
    {
        event DirtyEventHandler DirtyEvent;
    }

    public interface IRCUIMethodResolution
    {
        void ResolveMethod(string xmlMethodSettings);
    }
}

namespace Agilent.RapidControl.UI.StatusInterfaces
{
    using Agilent.RapidControl.Types;

    public interface IRCUIStatusBase
    {
        void SetConfigSettings(string xmlConfigSettings);
        void SetDeviceStatus(string xmlStatus);
        void ShowHelp();
    }

    public interface IRCUIStatusBaseEvents
    {
        event DriverRequestEventHandler DriverRequest;
        event LogEntryEventHandler LogEntry;
    }
}
