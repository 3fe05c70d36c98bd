/*
 * Wraps a boolean parameter as a key: Name and ID come from the parameter, and Value and
 * SetKeyValue read and write the parameter's Value directly.
 */
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.KeyValueIdentificationInterfaces;

    public class RCKeyBool : IRCKeyValueBool, IRCKeyIdentificationBool, IKeyValue
    {
        private BooleanParameter mParameter;

        public RCKeyBool(BooleanParameter parameter)
        {
            mParameter = parameter;
        }

        #region IRCKeyIdentification Members

        public string Name
        {
            get { return mParameter.Name; }
        }

        public bool Value
        {
            get
            {
                return mParameter.Value;
            }
            set
            {
                mParameter.Value = value;
            }
        }

        #endregion

        #region IRCKeyIdentificationBool Members

        public string ID
        {
            get
            {
                return mParameter.Identifier;
            }
            // Assigning ID has no effect; the identifier always comes from the parameter.
            set
            {
            }
        }

        public void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must implement IRCKeyValueBool; its value is copied into the parameter.
            mParameter.Value = (keyValue as IRCKeyValueBool).Value;
        }
        #endregion
    }
}
