/*
 * Exposes one cell of an enumeration column as an integer key. The cell's value is the index of
 * the chosen element, read and written through the column at CellIndex. The limits run from zero
 * to the last element index.
 */
using System.Diagnostics.CodeAnalysis;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.KeyValueIdentificationInterfaces;

    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public class RCCellKeyValueEnum : RCCellKeyValueBase, IRCKeyValueInt, IRCKeyIdentificationInt
    {
        private EnumColumnParameter mColumn;
        public RCCellKeyValueEnum(EnumColumnParameter column, int cellIndex)
            : base(column, cellIndex)
        {
            mColumn = column;
        }
        #region IRCKeyValue Members

        public override void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must implement IRCKeyValueInt; the integer is stored as the element index.
            mColumn.SetValue(CellIndex, (keyValue as IRCKeyValueInt).Value);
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

        #region IRCKeyIdentificationLimitInt Members

        public int MaxValue
        {
            get 
            { 
                // Highest valid index: with three elements this gives 2, and with no elements it
                // gives -1, which is below MinValue.
                return mColumn.Elements.Count - 1; 
            }
        }

        public int MinValue
        {
            get
            {
                // Element indices start at zero.
                return 0;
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
