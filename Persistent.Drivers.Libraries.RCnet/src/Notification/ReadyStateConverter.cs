/*
 * Maps a driver ready state to the RapidControl ready state through a table built on each call;
 * only NotReady and Ready are listed, so every other value gives NotDefined.
 */
using Agilent.RapidControl.Types;
using System.Collections.Generic;

namespace Persistent.Drivers.Libraries.RCnet.Notification
{
    internal static class ReadyStateConverter
    {
        public static EDeviceReadyStates DriverToRCNet(this ReadyStateType state)
        {
            Dictionary<ReadyStateType, EDeviceReadyStates> toRCNET = new Dictionary<ReadyStateType, EDeviceReadyStates>()
           {
               {ReadyStateType.NotReady , EDeviceReadyStates.NotReady},
               { ReadyStateType.Ready , EDeviceReadyStates.Ready},
           };

            if (!toRCNET.ContainsKey(state))
            {
                return EDeviceReadyStates.NotDefined;
            }

            return toRCNET[state];
        }
    }
}
