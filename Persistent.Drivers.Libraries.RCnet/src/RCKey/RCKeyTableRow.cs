/*
 * Presents one row of a table parameter as a collection of keys, one for each column. The
 * constructor runs a column visitor over each column to build a typed cell key for this row, and
 * indexes that key by the column's ID. SetKeyValue matches incoming entries to those cells by ID
 * and lets each cell write its own value. Entries returns the cell keys.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Persistent.Drivers.Parameters;
using System.Globalization;

namespace Persistent.Drivers.Libraries.RCnet.RCKey
{
    using Agilent.RapidControl.KeyValueInterfaces;
	using Agilent.RapidControl.KeyValueIdentificationInterfaces;

	public class RCKeyTableRow : ICollectionValueAndDescription, IRCKeyValueCollection, IRCKeyIdentificationCollection
	{
		private TableParameter mTable;
        private int mRowIndex;
		/// <summary>
		/// Keyed by column ID, so two columns with the same ID make the constructor throw on Add.
		/// </summary>
		private Dictionary<String,IKeyValue> mMap;

        public RCKeyTableRow(TableParameter table, int rowIndex)
		{
			mTable = table;
            mRowIndex = rowIndex;
            mMap = new Dictionary<string, IKeyValue>();
            foreach (ColumnParameter column in mTable)
            {
                // A new visitor is made for each column, because each visit leaves its result in
                // that visitor's CellKeyValue.
                RCKeyColumnCellVisitor columnCellvisitor = new RCKeyColumnCellVisitor(mRowIndex);
                column.Accept(columnCellvisitor);
                // The cell's ID is the column's identifier, which it gets through
                // RCCellKeyValueBase.
                mMap.Add((columnCellvisitor.CellKeyValue as IRCKeyValue).ID, columnCellvisitor.CellKeyValue);
            }
		}

        #region IRCKeyValue Members

        public void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must be a collection. Entries whose ID matches no column of this row are
            // skipped, and columns missing from the input keep their current value.
            IRCKeyValueCollection keyValueCollection = keyValue as IRCKeyValueCollection;
            foreach (IRCKeyValue entry in keyValueCollection.Entries)
            {
                if (mMap.ContainsKey(entry.ID))
                {
                    (mMap[entry.ID] as IKeyValue).SetKeyValue(entry);
                }
            }
        }

        public string ID
        {
            get
            {
                // A row has no identifier of its own; it is known by its index through Name.
                return string.Empty;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region IRCKeyIdentification Members

        public string Name
        {
            // Row index as text in the invariant culture; for example, row 3 gives "3".
            get { return mRowIndex.ToString(CultureInfo.InvariantCulture); }
        }

        #endregion

        #region IRCKeyValueCollection Members

        public void Add(IRCKeyValue entry)
        {
            throw new NotImplementedException();
        }

        public IRCKeyValue AddNewEntry(string ID)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public IRCKeyValue[] Entries
        {
            get
            {
                // A new array is built on every read.
                return mMap.Values.ToArray();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void InsertAt(int entryIndex, IRCKeyValue entry)
        {
            throw new NotImplementedException();
        }

        public IRCKeyValue InsertNewEntry(int entryIndex, string ID)
        {
            throw new NotImplementedException();
        }

        public void RemoveAt(int entryIndex)
        {
            throw new NotImplementedException();
        }

        public void RemoveID(string ID)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IRCKeyIdentificationCollection Members

        IRCKeyIdentification[] IRCKeyIdentificationCollection.Entries
        {
            get 
            {
                // The same cell keys as Entries, exposed as identifications.
                return mMap.Values.ToArray();
            }
        }

        #endregion
	}
}
