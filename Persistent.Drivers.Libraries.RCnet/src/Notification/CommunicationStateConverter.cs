/*
 * Maps a driver communication state to the RapidControl connection state through a lookup table
 * built on each call; Connecting and Offline both become Offline, and any value not in the table
 * yields NotDefined instead of throwing.
 */
using Agilent.RapidControl.Types;
using System.Collections.Generic;

namespace Persistent.Drivers.Libraries.RCnet.Notification
{
    internal static class CommunicationStateConverter
    {
        public static EDeviceConnectionStates DriverToRCNet(this CommunicationStateType state)
        {
            Dictionary<CommunicationStateType, EDeviceConnectionStates> toRCNET = new Dictionary<CommunicationStateType, EDeviceConnectionStates>()
            {
                { CommunicationStateType.Connecting , EDeviceConnectionStates.Offline},
                { CommunicationStateType.Offline , EDeviceConnectionStates.Offline},
                { CommunicationStateType.Online , EDeviceConnectionStates.Online},
            };

            if (!toRCNET.ContainsKey(state))
            {
                return EDeviceConnectionStates.NotDefined;
            }

            return toRCNET[state];
        }
    }
}
