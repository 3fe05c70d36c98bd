using Agilent.RapidControl.DataInterfaces;
using System.Globalization;

namespace Persistent.Drivers.Libraries.RCnet
{
    /// <summary>
    /// Sends one QueryId to the driver and reads a boolean reply.
    /// </summary>
    public static class RCDriverRequest
    {
        /// <summary>
        /// Helper method to request a simple boolean driver request.
        /// </summary>
        /// <param name="queryIdItem"></param>
        /// <param name="eventHandler"></param>
        /// <returns>True is request successful</returns>
        public static bool DriverRequestHelper(QueryId queryIdItem, RCDriverRequestEventHandler eventHandler)
        {
            // Stays false when the driver gives no result or the first result is null.
            bool returnValue = false;

            IRCDriverRequest[] driverRequests = null;

            /// Fill query id item in string array
            string queryIdItemName = ((int)queryIdItem).ToString(CultureInfo.InvariantCulture);
            string[] queryIdItemsName = new string[] { queryIdItemName };

            /// Request to driver
            eventHandler(queryIdItemsName, ref driverRequests);

            /// Seek result
            returnValue = (driverRequests != null)
                          && (driverRequests.Length > 0)
                          && (driverRequests[0] != null);

            if (returnValue)
            {
                IRCDriverRequestBoolean cancelRequest = driverRequests[0] as IRCDriverRequestBoolean;

                if (cancelRequest.ReturnValue == EDriverRequestReturnValue.Ok)
                {
                    // Only an Ok reply replaces the result with RequestValue; any other reply
                    // makes it false.
                    returnValue = cancelRequest.RequestValue;
                }
                else
                {
                    returnValue = false;
                }
            }

            return returnValue;
        }
    }
}
