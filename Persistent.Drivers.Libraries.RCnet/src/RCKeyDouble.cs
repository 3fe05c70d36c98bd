/*
 * Wraps a double numerical parameter as a key. Value and SetKeyValue go straight to the parameter,
 * while MinValue, MaxValue and Unit describe its range and unit to the caller.
 */
using System;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.KeyValueIdentificationInterfaces;

    public class RCKeyDouble : IRCKeyValueDouble, IRCKeyIdentificationDouble, IKeyValue
    {
        private NumericalParameter<double> mParameter;

        public RCKeyDouble(NumericalParameter<double> parameter)
        {
            mParameter = parameter;
        }

        #region IRCKeyIdentification Members

        public string Name
        {
            get { return mParameter.Name; }
        }
        #endregion

        #region IRCKeyIdentificationLimitDouble Members

        public double MinValue
        {
            get 
            {
                // No bounds means the full finite double range; Double.MinValue is the most
                // negative double, about -1.8e308, not the smallest positive one.
                if (mParameter.Bounds == null)
                {
                    return Double.MinValue;
                }
                return mParameter.Bounds.Min; 
            }
        }

        public double MaxValue
        {
            get 
            {
                if (mParameter.Bounds == null)
                {
                    return Double.MaxValue;
                }
                return mParameter.Bounds.Max; 
            }
        }
        #endregion

        #region IRCKeyIdentificationUnit Members

        public string Unit
        {
            // The unit text comes from the parameter itself, unlike the column cells, which use
            // Tools.UnitToString.
            get { return mParameter.UnitToString(); }
        }

        #endregion

        #region IRCKeyValueDouble Members

        public double Value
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

        #region IRCKeyIdentificationDouble Members

        public string ID
        {
            get
            {
                return mParameter.Identifier;
            }
            // Assignments to ID are ignored; the identifier always comes from the parameter.
            set
            {
            }
        }

        public void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must implement IRCKeyValueDouble; only its Value is taken, and its ID is
            // not compared.
            mParameter.Value = (keyValue as IRCKeyValueDouble).Value;
        }
        #endregion
    }
}
