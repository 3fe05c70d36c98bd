/*
 * Supplies status dashboard basic states by creating one RCBasicStates and one RCBasicStateInfos
 * at construction and exposing each both as its concrete type and through the interface
 * properties.
 */
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
    public class RCStatusDashboardPlugInProviderBasicStates : IRCStatusDashboardPlugInProviderBasicStates
    {
        public RCStatusDashboardPlugInProviderBasicStates()
        {
            ConcreteBasicStates = new RCBasicStates();
            ConcreteBasicStateInfo = new RCBasicStateInfos();
        }

        #region IRCStatusDashboardPlugInProviderBasicStates Members

        /// <summary>
        /// Set only in the constructor, so the interface properties return the same objects the
        /// driver fills through these.
        /// </summary>
        public RCBasicStates ConcreteBasicStates { get; private set; }

        public RCBasicStateInfos ConcreteBasicStateInfo { get; private set; }

        public IRCBasicStateInfos BasicStateInfos
        {
            get { return ConcreteBasicStateInfo; }
        }

        public IRCBasicStates BasicStates
        {
            get { return ConcreteBasicStates; }
        }

        #endregion
    }
}
