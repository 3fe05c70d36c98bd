/*
 * A simple settable string key that holds an ID and a Value, with no parameter behind it.
 */
namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;

    public class RCKeyValueString : IRCKeyValueString
    {
        public string Value { get; set; }

        public string ID { get; set; }
    }
}
