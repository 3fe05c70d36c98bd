/*
 * Shared base for a key that stands for one cell of a table column: it keeps the column and the
 * row index, takes ID and Name from the column, and leaves SetKeyValue to subclasses, which know
 * the cell's value type.
 */
using Agilent.RapidControl.KeyValueInterfaces;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Libraries.RCnet
{
    public abstract class RCCellKeyValueBase : IKeyValue, IRCKeySetValue
    {
        /// <summary>
        /// Row of the cell within its column, fixed at construction and used for every read and
        /// write.
        /// </summary>
        protected int CellIndex { get; private set; }

        private BaseParameter mBaseColumn;

        protected RCCellKeyValueBase(BaseParameter baseParameter, int cellIndex)
        {
            mBaseColumn = baseParameter;
            CellIndex = cellIndex;
        }

        #region IRCKeyIdentification Members

        public string ID
        {
            get
            {
                return mBaseColumn.Identifier;
            }
            set
            {
            }
        }

        public string Name
        {
            get
            {
                return mBaseColumn.Name;
            }
        }

        #endregion

        #region IRCKeySetValue Members

        public abstract void SetKeyValue(IRCKeyValue keyValue);

        #endregion
    }

}
