/*
 * Presents an enumeration parameter as a boolean key: any element index other than 0 reads as
 * true, and writing maps true to index 1 and false to index 0.
 */
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.KeyValueIdentificationInterfaces;

    public class RCKeyEnumWrappedToBool : IRCKeyValueBool, IRCKeyIdentificationBool, IKeyValue
    {
        private EnumParameter mParameter;

        public RCKeyEnumWrappedToBool(EnumParameter parameter)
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
                // For example, index 2 reads as true, and writing true back stores 1, not 2.
                return (mParameter.Value != 0);
            }
            set
            {
                mParameter.Value = value ? 1 : 0;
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
            set
            {
            }
        }

        public void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must implement IRCKeyValueBool; the same mapping as the Value setter
            // applies, with true stored as 1 and false as 0.
            mParameter.Value = (keyValue as IRCKeyValueBool).Value ? 1 : 0;
        }
        #endregion
    }
}
