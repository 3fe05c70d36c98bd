/*
 * Settable data holder for an injector icon, pairing a Source string with an Index; both are
 * stored as given.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
	public class RCInjectorDescriptionIcon : IRCInjectorDescriptionIcon
    {
        public int Index
        {
            get;
            set;
        }

        public string Source
        {
            get;
            set;
        }
	}
}
