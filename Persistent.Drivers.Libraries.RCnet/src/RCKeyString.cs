/*
 * Wraps a string parameter as a key, passing Name, ID and Value through to the parameter;
 * SetKeyValue copies the text of another string key into it.
 */
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.KeyValueIdentificationInterfaces;

    public class RCKeyString : IRCKeyValueString, IRCKeyIdentificationString, IKeyValue
    {
        private StringParameter mStringParameter;

        public RCKeyString(StringParameter stringParameter)
        {
            mStringParameter = stringParameter;
        }

        #region IRCKeyIdentification Members

        public string Name
        {
            get { return mStringParameter.Name; }
        }

        #endregion

        #region IRCKeyValueString Members

        public string Value
        {
            get
            {
                // No copy is held; each read and write goes to the parameter.
                return mStringParameter.Value;
            }
            set
            {
                mStringParameter.Value = value;
            }
        }

        #endregion

        #region IRCKeyIdentificationString Members

        public string ID
        {
            get
            {
                return mStringParameter.Identifier;
            }
            // Assigning ID is ignored; the parameter's identifier is always returned.
            set
            {
            }
        }

        #endregion

        public void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must implement IRCKeyValueString; its ID is not checked against this key's
            // ID.
            mStringParameter.Value = (keyValue as IRCKeyValueString).Value;
        }
    }
}
