/*
 * Plain settable holder for the connection, error, ready and run states of an IRCBasicStates, with
 * no checks.
 */
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Persistent.Drivers.Libraries.RCnet
{
    public class RCBasicStates : IRCBasicStates
    {
        public EDeviceConnectionStates ConnectionState { get; set; }
        public EDeviceErrorStates ErrorState { get; set; }
        public EDeviceReadyStates ReadyState { get; set; }
        public EDeviceRunStates RunState { get; set; }
    }
}
