/*
 * Maps a driver run state to the RapidControl run state through a table built on each call,
 * matching Idle, PreRun, Injection, Run and PostRun by name; any other value gives NotDefined.
 */
using Agilent.RapidControl.Types;
using System.Collections.Generic;

namespace Persistent.Drivers.Libraries.RCnet.Notification
{
    internal static class RunStateConverter
    {
        public static EDeviceRunStates DriverToRCNet(this RunStateType state)
        {
            Dictionary<RunStateType, EDeviceRunStates> toRCNET = new Dictionary<RunStateType, EDeviceRunStates>()
           {
               { RunStateType.Idle , EDeviceRunStates.Idle},
               { RunStateType.PreRun , EDeviceRunStates.PreRun},
               { RunStateType.Injection , EDeviceRunStates.Injection},
               { RunStateType.Run , EDeviceRunStates.Run},
               { RunStateType.PostRun , EDeviceRunStates.PostRun},
           };

            if (!toRCNET.ContainsKey(state))
            {
                return EDeviceRunStates.NotDefined;
            }

            return toRCNET[state];
        }
    }
}
