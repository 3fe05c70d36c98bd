/*
 * Exposes one cell of a string column as a key, with Value and SetKeyValue both reading or writing
 * the column at CellIndex; string cells carry no limits or unit.
 */
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.KeyValueIdentificationInterfaces;

    public class RCCellKeyValueString : RCCellKeyValueBase, IRCKeyValueString, IRCKeyIdentificationString
    {
        private StringColumnParameter mColumn;

        public RCCellKeyValueString(StringColumnParameter stringColumn, int cellIndex)
            : base(stringColumn, cellIndex)
        {
            mColumn = stringColumn;
        }

        #region IRCKeyValue Members

        public override void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must implement IRCKeyValueString; its text replaces the cell's content.
            mColumn.SetValue(CellIndex, (keyValue as IRCKeyValueString).Value);
        }

        #endregion

        #region IRCKeyValueString Members

        public string Value
        {
            get
            {
                // Each read goes to the column, so the value shows the current cell content.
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
