/*
 * Holds a device's header data, namely its icon and module descriptions, and reports changes to
 * the plugin-area visibility through an event whose arguments carry the new value.
 */
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using System;

namespace Persistent.Drivers.Libraries.RCnet
{
    public class RCDeviceHeaderInformation : IRCDeviceHeaderInformation
    {
        public object DeviceIcon { get; set; }

        public Agilent.RapidControl.ConfigInterfaces.IRCConfigModuleDescriptionDriverVersion ModuleDescription { get; set; }

        private PluginAreaVisibilityEnum mPlugInAreaVisibility;
        public PluginAreaVisibilityEnum PluginAreaVisibility
        {
            get
            {
                return mPlugInAreaVisibility;
            }
            // The field is stored before the event is raised, so handlers that read the property
            // see the new value; the event fires on every set, even when the value does not
            // change.
            set
            {
                mPlugInAreaVisibility = value;

                if (PlugInAreaVisibilityChanged != null)
                    PlugInAreaVisibilityChanged(this, new PlugInAreaVisibilityChangedEventArgs(value));
            }
        }

        public IRCConfigModuleDescriptionDriverVersion[] SubModuleDescriptions { get; set; }

        public event EventHandler<PlugInAreaVisibilityChangedEventArgs> PlugInAreaVisibilityChanged;
    }

    /// <summary>
    /// Immutable carrier of the visibility value passed to PlugInAreaVisibilityChanged.
    /// </summary>
    public class PlugInAreaVisibilityChangedEventArgs : EventArgs
    {
        public PlugInAreaVisibilityChangedEventArgs(PluginAreaVisibilityEnum plugInAreaVisibility)
        {
            PlugInAreaVisibility = plugInAreaVisibility;
        }
        public PluginAreaVisibilityEnum PlugInAreaVisibility
        {
            get;
            private set;
        }
    }
}
