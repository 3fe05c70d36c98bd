/*
 * Exposes one cell of an integer numerical column as a key. Value and SetKeyValue read and write
 * the column at CellIndex, while MinValue, MaxValue and Unit come from the column's bounds and
 * unit.
 */
using System;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities.Units;


namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.KeyValueIdentificationInterfaces;

    public class RCCellKeyValueInt : RCCellKeyValueBase, IRCKeyValueInt, IRCKeyIdentificationInt
    {
        private NumericalColumnParameter<int> mColumn;
        public RCCellKeyValueInt(NumericalColumnParameter<int> column, int cellIndex)
            : base(column, cellIndex)
        {
            mColumn = column;
        }
        #region IRCKeyValue Members

        public override void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must implement IRCKeyValueInt; its Value goes to this row's cell.
            mColumn.SetValue(CellIndex, (keyValue as IRCKeyValueInt).Value);
        }

        #endregion

        #region IRCKeyIdentificationLimitInt Members

        public int MaxValue
        {
            get 
            { 
                // A column without bounds reports the full Int32 range: Int32.MaxValue here and
                // Int32.MinValue for the lower limit.
                if (mColumn.Bounds == null) 
                {
                    return Int32.MaxValue;
                }
                return mColumn.Bounds.Max;
            }
        }

        public int MinValue
        {
            get 
            {
                if (mColumn.Bounds == null)
                {
                    return Int32.MinValue;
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
                // The column's unit is turned into text by Tools.UnitToString, the same helper
                // that the double and enum cells use.
                return Tools.UnitToString(mColumn.Unit);
            }
        }

        #endregion

        #region IRCKeyValueInt Members

        public int Value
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
    }
}
