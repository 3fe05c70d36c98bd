/*
 * Maps a driver error state to the RapidControl error state through a lookup table rebuilt on each
 * call.
 */
using Agilent.RapidControl.Types;
using System.Collections.Generic;

namespace Persistent.Drivers.Libraries.RCnet.Notification
{
    internal static class ErrorStateConverter
    {
        /// <summary>
        /// Conversion of driver class to RCNet
        /// </summary>
        /// <param name="state">State to convert</param>
        /// <returns>Converted state</returns>
        public static EDeviceErrorStates DriverToRCNet(this ErrorStateType state)
        {
            Dictionary<ErrorStateType, EDeviceErrorStates> toRCNET = new Dictionary<ErrorStateType, EDeviceErrorStates>()
            {
                { ErrorStateType.Unknown , EDeviceErrorStates.NotDefined},
                { ErrorStateType.Error , EDeviceErrorStates.Error},
                { ErrorStateType.NoError, EDeviceErrorStates.NoError},
            };

            // Unknown, which is listed, and any value missing from the table both end up as
            // NotDefined, so the indexer below never throws.
            if (!toRCNET.ContainsKey(state))
            {
                return EDeviceErrorStates.NotDefined;
            }
            return toRCNET[state];
        }
    }
}
