using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
    /// <summary>
    /// Plain data holder for module identity shown in the framework; every property stores its
    /// value, with no validation or change notification.
    /// </summary>
    public class RCConfigModuleDescriptionDriverVersion : IRCConfigModuleDescriptionDriverVersion
    {
        /// <summary>
        /// A freely defined description of the current values, e.g. module status
        /// </summary>
        public IRCKeyValueString[] AdditionalDescriptions { get; set; }

        /// <summary>
        /// A describing string to identify the connection, e.g. the TCP/IP address
        /// </summary>
        public IRCConnectionInfo ConnectionInfo { get; set; }

        /// <summary>
        /// A describing string to identify the firmware revision, e.g. "B0500"
        /// </summary>
        public string FirmwareRevision { get; set; }

        /// <summary>
        /// A string which identifies the type of the hardware module for GUI display, e.g. "G1116A"
        /// </summary>
        public string ModuleDisplayName { get; set; }

        /// <summary>
        /// A string which identifies the type of the hardware module, e.g. "G1116-60003"
        /// </summary>
        public string ModuleID { get; set; }

        /// <summary>
        /// A string which identifies the hardware module
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Returns the vendor's name string in the internal RapidControl syntax.
        /// </summary>
        public string Vendor { get; set; }

        /// <summary>
        /// Driver version string shown with the module description; it is stored as given, with no
        /// format rule.
        /// </summary>
        public string DriverVersion { get; set; }
    }
}
