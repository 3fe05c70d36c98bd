using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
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

    /// <summary>
    /// A key bound to a parameter: read as key/value and identification, written through SetKeyValue.
    /// </summary>
    public interface IKeyValue : IRCKeyValue, IRCKeyIdentification, IRCKeySetValue
    {
    }
}
