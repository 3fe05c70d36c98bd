/*
 * Builds an IRCConnectionInfo from plain settable properties; address, sub-address, type and
 * details are stored as given and stay null until set.
 */
using System;
using Agilent.RapidControl.DataInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
    /// <summary>
    /// Simple helper class to make the IRCConnectionInfo interface instance
    /// </summary>
    public class RCConnectionInfoHelper : IRCConnectionInfo
    {
        #region IRCConnectionInfo Members

        public string Address
        {
            get;
            set;
        }

        public string Details
        {
            get;
            set;
        }

        /// <summary>
        /// Starts false until set.
        /// </summary>
        public bool SharedPort
        {
            get;
            set;
        }

        public string SubAddress
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        #endregion
    }
}
