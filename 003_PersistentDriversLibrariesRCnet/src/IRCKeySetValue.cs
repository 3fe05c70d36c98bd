using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
    /// <summary>
    /// Lets a component accept a single key/value pair pushed to it.
    /// </summary>
    public interface IRCKeySetValue
    {
        void SetKeyValue(IRCKeyValue keyValue);
    }
}
