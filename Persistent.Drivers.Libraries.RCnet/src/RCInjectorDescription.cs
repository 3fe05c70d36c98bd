/*
 * Settable data holder for one injector: its ID, display name and icon, with no checks or
 * defaults.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
	public class RCInjectorDescription : IRCInjectorDescription
    {
		public string ID
		{
		    get;
		    set;
		}

		public IRCInjectorDescriptionIcon Icon
		{
		    get;
		    set;
		}

	    public string Name
		{
		    get;
		    set;
		}
    }
}
