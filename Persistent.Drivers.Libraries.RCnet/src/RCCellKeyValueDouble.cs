/*
 * Exposes one double cell of a numerical column as a key. Value reads and writes the column at
 * CellIndex, and SetKeyValue copies the value of another double key into that cell. MinValue,
 * MaxValue and Unit report the allowed range and the unit, all taken from the column.
 */
using System;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.KeyValueIdentificationInterfaces;

    public class RCCellKeyValueDouble : RCCellKeyValueBase, IRCKeyValueDouble, IRCKeyIdentificationDouble
    {
        private NumericalColumnParameter<double> mColumn;

        public RCCellKeyValueDouble(NumericalColumnParameter<double> column, int cellIndex)
            : base(column, cellIndex)
        {
            mColumn = column;
        }
        
        #region IRCKeyValue Members

        public override void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must implement IRCKeyValueDouble; its Value is written straight to this
            // row's cell, and its ID is not compared.
            mColumn.SetValue(CellIndex, ((keyValue as IRCKeyValueDouble).Value));
        }

        #endregion

        #region IRCKeyValueDouble Members

        public double Value
        {
            get
            {
                return mColumn.GetValue(CellIndex);
            }
            set
            {
                mColumn.SetValue(CellIndex, value);
            }
        }

        #endregion

        #region IRCKeyIdentificationLimitDouble Members

        public double MaxValue
        {
            get 
            {
                // With no bounds set on the column, the largest finite double is reported as the
                // upper limit.
                if (mColumn.Bounds == null)
                {
                    return Double.MaxValue;
                }
                return mColumn.Bounds.Max;
            }
        }

        public double MinValue
        {
            get 
            {
                // Double.MinValue is the most negative finite double, not the smallest positive
                // one, so an unbounded column reports the full negative range.
                if (mColumn.Bounds == null)
                {
                    return Double.MinValue;
                }
                return mColumn.Bounds.Min;
            }
        }

        #endregion

        #region IRCKeyIdentificationUnit Members

        public string Unit
        {
            get 
            {
                return Tools.UnitToString(mColumn.Unit);
            }
        }

        #endregion
    }
}
