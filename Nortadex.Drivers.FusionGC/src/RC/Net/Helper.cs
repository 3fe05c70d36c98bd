/*
 * Builds the connection description that the RC.Net layer receives for the instrument from the
 * driver's configuration. The result is a TCP/IP connection that takes its address from the
 * configured IP address.
 */
namespace Nortadex.Drivers.FusionGC.RC.Net
{
	using System;
	using Agilent.RapidControl.DataInterfaces;
	using Agilent.RapidControl.Types;
	using Nortadex.Drivers.FusionGC.Control;
	using Nortadex.Drivers.FusionGC.Logs;
	using Persistent.Drivers.Libraries.RCnet;
    using Persistent.Drivers.Libraries.RCnet.Notification;

	internal static class Helper
	{
		public static RCConnectionInfoHelper GetConnectionInfo(Nortadex.Drivers.FusionGC.BusinessObjects.ConfigurationParameters configuration)
		{
			// Details and SubAddress are empty and SharedPort is false, so only Address changes
			// with the configuration. The configuration and its IPAddress are dereferenced
			// unchecked, so both must be non-null.
			RCConnectionInfoHelper connInfo = new RCConnectionInfoHelper
			{
				Address = configuration.IPAddress.Value,
				Details = string.Empty,
				SharedPort = false,
				SubAddress = string.Empty,
				Type = "TCPIP"
			};

			return connInfo;
		}
	}
}
