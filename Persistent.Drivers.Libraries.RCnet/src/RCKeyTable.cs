/*
 * Presents a table parameter as a key that holds one row collection per table row. The constructor
 * builds an RCKeyTableRow for each existing row, and the list of row keys is kept in step with the
 * table's row count. SetKeyValue makes the table match an incoming collection of rows. It adds
 * rows where the input has more, writes each input row into the row at the same index, then trims
 * surplus rows from the end.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Libraries.RCnet
{
    using Agilent.RapidControl.KeyValueInterfaces;
	using Agilent.RapidControl.KeyValueIdentificationInterfaces;


    public class RCKeyTable : ICollectionValueAndDescription, IRCKeyValueCollection, IRCKeyIdentificationCollection
    {
        private TableParameter mTableParameters;
        /// <summary>
        /// One row key per table row, in row order; its count must equal RowCount, because
        /// SetKeyValue indexes both with the same r.
        /// </summary>
        private Collection<ICollectionValueAndDescription> mKeyValueCollection;

		public RCKeyTable(TableParameter tableParameter)
		{
			mTableParameters = tableParameter;
			mKeyValueCollection = new Collection<ICollectionValueAndDescription>();
			for (int r = 0; r < mTableParameters.RowCount; r++)
			{
				RCKey.RCKeyTableRow row = new RCKey.RCKeyTableRow(mTableParameters, r);
				mKeyValueCollection.Add(row);
			}
		}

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
                return mKeyValueCollection.ToArray();
            }
            set
            {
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

        public string ID
        {
            get
            {
                return mTableParameters.Identifier;
            }
            set
            {
            }
        }

        public void SetKeyValue(IRCKeyValue keyValue)
        {
            // keyValue must be a collection whose entries are row collections; rows are matched by
            // position, not by ID.
            IRCKeyValueCollection keyValueCollection = keyValue as IRCKeyValueCollection;
            for (int r = 0; r < keyValueCollection.Entries.Length; r++)
            {
                if (r >= mTableParameters.RowCount)
                {
                    // The table gets its new row before the row key is built, because the
                    // RCKeyTableRow constructor creates a cell key for row r of each column.
                    mTableParameters.AddRow();
                    var tableRow = new RCKey.RCKeyTableRow(mTableParameters, r);
                    mKeyValueCollection.Add(tableRow);
                }
                (mKeyValueCollection[r] as IKeyValue).SetKeyValue(keyValueCollection.Entries[r]);
            }
            // extra rows in this table that need to be removed ?
            if (keyValueCollection.Entries.Length < mTableParameters.RowCount)
            {
                // For example, an input of 2 rows against a table of 5 leaves 3 rows to remove,
                // starting at index 2, and the same number of row keys are dropped from the end.
                int rowCountToRemove = mTableParameters.RowCount - keyValueCollection.Entries.Length;
                mTableParameters.RemoveRows(mTableParameters.RowCount - rowCountToRemove, rowCountToRemove);

                // The key list shrinks from its end in step with the table, so both stay the same
                // length.
                for (int r = 0; r < rowCountToRemove; r++)
                {
                    mKeyValueCollection.RemoveAt(mKeyValueCollection.Count - 1);
                }
            }
        }
        #endregion

        #region IRCKeyIdentificationCollection Members

        IRCKeyIdentification[] IRCKeyIdentificationCollection.Entries
        {
            get 
            {
                return mKeyValueCollection.ToArray();
            }
        }

        #endregion

        #region IRCKeyIdentification Members

        public string Name
        {
            get { return mTableParameters.Name; }
        }

        #endregion
    }
}
