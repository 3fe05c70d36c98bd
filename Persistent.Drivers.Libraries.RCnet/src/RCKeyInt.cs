/*
 * Wraps an integer numerical parameter as a key, in the same way as the double version. Value and
 * SetKeyValue read and write the parameter, and MinValue, MaxValue and Unit report its bounds and
 * unit.
 */
using System;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.KeyValueIdentificationInterfaces;

    public class RCKeyInt : IRCKeyValueInt, IRCKeyIdentificationInt, IKeyValue
    {
        private NumericalParameter<int> mParameter;

        public RCKeyInt(NumericalParameter<int> parameter)
        {
            mParameter = parameter;
        }

        #region IRCKeyIdentification Members

        public string Name
        {
            get { return mParameter.Name; }
        }

        #endregion

        #region IRCKeyIdentificationLimitInt Members

        public int MinValue
        {
            get 
            {
                // Without bounds the whole Int32 range is reported, from Int32.MinValue
                // (-2147483648) to Int32.MaxValue (2147483647).
                if (mParameter.Bounds == null)
                {
                    return Int32.MinValue;
                }
                return mParameter.Bounds.Min; 
            }
        }

        public int MaxValue
        {
            get 
            {
                if (mParameter.Bounds == null)
                {
                    return Int32.MaxValue;
                }
                return mParameter.Bounds.Max; 
            }
        }

        #endregion

        #region IRCKeyIdentificationUnit Members

        public string Unit
        {
            // The parameter formats its own unit text.
            get { return mParameter.UnitToString(); }
        }

        #endregion

        #region IRCKeyValueInt Members

        public int Value
        {
            get
            {
                // The value is read through on every access, so the key always shows the
                // parameter's current value.
                return mParameter.Value;
            }
            set
            {
                mParameter.Value = value;
            }
        }

        #endregion

        #region IRCKeyIdentificationInt Members

        public string ID
        {
            get
            {
                return mParameter.Identifier;
            }
            // Setting ID does nothing; the identifier is always the parameter's.
            set
            {
            }
        }

        public void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must implement IRCKeyValueInt; only its Value is used.
            mParameter.Value = (keyValue as IRCKeyValueInt).Value;
        }
        #endregion
    }
}
