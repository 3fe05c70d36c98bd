/*
 * Shared helpers for the job tests. One builds a serialized activate-communication driver request;
 * the other returns the configuration XML that a ControlIF sends back when that request succeeds
 * against a running InstrumentServer.
 */
namespace FusionGC.Tests.Jobs
{
    using System;
    using InstrumentStandIn;
    using Nortadex.Drivers.FusionGC.RC.Net.Control;
    using Persistent.Drivers.Utilities;

    /// <summary>What the job tests share: the host's driver request and the configuration read from the instrument stand-in.</summary>
    internal static class Host
    {
        /// <summary>
        /// The three arguments are the values the driver request carries. UseIPAddress is sent as
        /// bool.ToString text, so it is either "True" or "False".
        /// </summary>
        public static string ActivateRequest(string address = "127.0.0.1", bool useIPAddress = true, string hostName = "")
        {
            var request = new DriverRequest("DriverRequestActivateCommunication");
            request.Arguments.Add("UseIPAddress", useIPAddress.ToString());
            request.Arguments.Add("IPAddress", address);
            request.Arguments.Add("HostName", hostName);
            return DriverRequestSerializationHelper.Serialize(request);
        }

        /// <summary>The two-module configuration the stand-in reports, read as the host does it.</summary>
        public static string ConfigurationFrom(InstrumentServer instrument)
        {
            using (var control = new ControlIF())
            {
                string response;
                control.DoRequestResponse(ActivateRequest(), out response);
                var reply = DriverRequestSerializationHelper.Deserialize(response);
                // Success is a text comparison with "True". Any other reply turns the driver's
                // error string into an InvalidOperationException, so the calling test fails with
                // the driver's own reason.
                if (reply.Arguments["DriverRequestSuccessParameters"] != "True")
                {
                    throw new InvalidOperationException(reply.Arguments["DriverRequestErrorStringParameters"]);
                }
                return reply.Arguments["DriverRequestXmlParameters"];
            }
        }
    }
}
