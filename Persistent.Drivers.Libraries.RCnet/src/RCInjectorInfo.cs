/*
 * Holds the array of injection location types, stored and returned as given.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
	public class RCInjectorInfo : IRCInjectorInfo
    {       
        public IRCInjectLocationType[] InjectLocation
        {
            get;
            set;
        }
    }
}
