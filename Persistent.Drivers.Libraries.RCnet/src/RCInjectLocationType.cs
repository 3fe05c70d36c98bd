/*
 * Settable data holder for one injection location: LocationID and Name, the injector descriptions
 * it offers, the AllInjectorsName text and the MultiInjectSupport flag; no value is checked.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
    public class RCInjectLocationType : IRCInjectLocationType
    {
        public string AllInjectorsName
        {
            get;
            set;
        }

        public IRCInjectorDescription[] InjectorDescriptions
        {
            get;
            set;
        }

        public string LocationID
        {
            get;
            set;
        }

        public bool MultiInjectSupport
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
