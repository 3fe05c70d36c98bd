/*
 * Event argument types passing one value each to handlers: a request XML string, a configuration
 * XML string (both fixed at construction), and a settable flag a handler fills in for the sender.
 */
using System;

namespace Nortadex.Drivers.FusionGC.Views.Configuration
{
    public class DriverRequestEventArgs :EventArgs
    {
        public DriverRequestEventArgs(string xmlRequest)
        {
            XmlRequest = xmlRequest;
        }

        public string XmlRequest { get; private set; }
    }

    public class ConfigurationEventArgs: EventArgs
    {
        public ConfigurationEventArgs(string configuration)
        {
            ConfigurationXml = configuration;
        }

        public string ConfigurationXml { get;  private set; }
    }

    public class UseIPAddressEventArgs : EventArgs
    {
        public bool UseIPAddress { get; set;}

        public UseIPAddressEventArgs()
        {
        }
    }
}
