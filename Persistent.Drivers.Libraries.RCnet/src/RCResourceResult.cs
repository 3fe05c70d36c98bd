/*
 * Pairs a resource result code with a result string as settable properties, so a driver can return
 * an IRCResourceResult.
 */
using Agilent.RapidControl.ResourceInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
    public class RCResourceResult : IRCResourceResult
    {
        #region IRCResourceResult Members

        public EResourceResult ResourceResult
        {
            get;
            set;
        }

        public string ResultString
        {
            get;
            set;
        }

        #endregion
    }
}
