using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
    /// <summary>
    /// A key that is itself a collection of keys (a table or a table row).
    /// </summary>
    public interface ICollectionValueAndDescription : IKeyValue, IRCKeyValueCollection, IRCKeyIdentificationCollection
    {
    }
}
