using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    /// <summary>
    /// Hardware Layer connection specific implementation
    /// </summary>
    public partial class HardwareLayer
    {
        #region [ -- Public Member Methods-- ]

        /// <summary>
        /// Gets IP Address of the instrument based on host name of instrument.
        /// </summary>
        /// <param name="hostName">Host name of the instrument.</param>
        /// <param name="instrumentIPAddress">IP Address of instrument.</param>
        /// <returns></returns>
        public bool GetIPAddressFromHostName(string hostName, out string instrumentIPAddress)
        {
            bool status = true;
            instrumentIPAddress = string.Empty;

            // The plain name is tried first; only if it does not resolve is the ".local" suffix
            // tried.
            if (!this.CheckIfHostExists(hostName, out instrumentIPAddress))
            {
                // Try appending .local to host name and resolve.
                if (!this.CheckIfHostExists(hostName + ".local", out instrumentIPAddress))
                {
                    // On total failure the address is null, not empty, so callers must check the
                    // return value.
                    instrumentIPAddress = null;
                    status = false;
                }
            }
            LogTraces.Driver.Trace("HardwareLayer.GetIPAddressFromHostName() - mIsOperationSuccessful - " + status);
            return status;
        }

        /// <summary>
        /// Check if the host exists. If so get an IPv4 address corresponding to the host.
        /// </summary>
        /// <param name="hostName">Host name of the instrument.</param>
        /// <param name="instrumentIPAddress">IP Address of the instrument based on host name.</param>
        /// <returns>Returns true if the host exists, else false.</returns>
        private bool CheckIfHostExists(string hostName, out string instrumentIPAddress)
        {
            bool status = false;
            instrumentIPAddress = string.Empty;

            try
            {
                // Get the IP address list that resolves to the host names contained in the Name property.
                IPAddress[] resolvedIPAddresses = System.Net.Dns.GetHostEntry(hostName).AddressList;
                foreach (IPAddress ipAddress in resolvedIPAddresses)
                {
                    // Only IPv4 addresses count; when several exist the last one in the list wins
                    // because the loop does not stop.
                    if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
                    {
                        instrumentIPAddress = ipAddress.ToString();
                        status = true;
                    }
                }
            }
            catch (SocketException)
            {
                instrumentIPAddress = null;
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Form the command by appending additional subsystem commands to the command.
        /// </summary>
        /// <param name="IPAddress">IP Address of the instrument.</param>
        /// <param name="commandString">command</param>
        /// <returns>Returns the appended command.</returns>
        private string FormCommand(string IPAddress, string commandString)
        {
            // No port or trailing slash is added, so every command path must start with "/".
            return "http://" + IPAddress + commandString;
        }
        #endregion
    }
}
