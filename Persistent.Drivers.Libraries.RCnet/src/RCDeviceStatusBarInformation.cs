/*
 * Plain settable holder for the status-bar text and tooltip, the device states, the state info
 * lists and the EMF information of an IRCDeviceStatusBarInformation, with no checks.
 */
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
    public class RCDeviceStatusBarInformation : IRCDeviceStatusBarInformation
    {
        public string AdditionalText { get; set; }


        public string AdditionalTextToolTip { get; set; }


        public IRCBasicStateInfos DeviceStateInfos { get; set; }


        public IRCBasicStates DeviceStates { get; set; }


        public IRCEMFInformation EMFInformation { get; set; }
    }
}
