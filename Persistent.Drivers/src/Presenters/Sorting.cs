using System;
using System.Collections.Generic;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Parameters.Physics;

namespace Persistent.Drivers.Presenters {
	/// <summary>
	/// The goal here is to provide an object that is able to sort a column on demand.
	/// Most likely the sort on demand will be on the click on a column header.
	/// </summary>
	public class TableSortingMachine : ITableSortingMachine, IDisposable {

		#region Fields

		TableParameter mTable = null;
		ColumnParameter mColumn = null;
		IComparer<int> mComparer = null;
		List<int> mSortedIndexes = null;
		bool mDirty;
		#endregion


		#region Helper Methods

		bool Connected {
			get { return mTable != null; }
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Changes only mark the order as stale; it is rebuilt when Update is called, so the order
		/// is not rebuilt on every edit.
		/// </summary>
		private void mColumn_CellValueAsStringChanged (object sender, CellValueAsStringChangedEventArgs e) {
			mDirty = true;
		}

		private void table_RowCountChanged (object sender, RowCountChangedEventArgs e) {
			mDirty = true;
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// Initialize indexes and sorts them with the comparer.
		/// </summary>
		void InitializeOrderedIndexes () {
			mSortedIndexes.Clear ();
			for (int index = 0; index < mColumn.RowCount; index++) {
				mSortedIndexes.Add (index);
			}
			// mSortedIndexes[k] holds the original row shown at sorted position k; the comparer
			// compares original row indexes.
			mSortedIndexes.Sort (mComparer);
			mDirty = false;
		}
		#endregion
		#region Constructor

		public TableSortingMachine (TableParameter table, int columnIndex, IComparer<int> comparer) {
			Connect (table, columnIndex, comparer);
		}

		/// <summary>
		/// Does not unhook an earlier column or table, so call Disconnect before connecting again.
		/// </summary>
		public void Connect (TableParameter table, int columnIndex, IComparer<int> comparer) {
			mComparer = comparer;
			mTable = table;
			mColumn = mTable[columnIndex];
			mSortedIndexes = new List<int> (mColumn.RowCount);
			InitializeOrderedIndexes ();
			mColumn.CellValueAsStringChanged += mColumn_CellValueAsStringChanged;
			mTable.RowCountChanged += table_RowCountChanged;
		}
		#endregion
		#region ITableSortingMachine Implementation Members
		public void Disconnect () {
			if (!Connected) {
				return;
			}
			mColumn.CellValueAsStringChanged -= mColumn_CellValueAsStringChanged;
			mTable.RowCountChanged -= table_RowCountChanged;
			mTable = null;
			mColumn = null;
		}

		/// <summary>
		/// No rebuild happens here; while IsDirty is true the mapping may be stale or out of range.
		/// </summary>
		public int SortedRowIndexesToOriginalIndexes (int sortedIndex) {
			//
			//	[2] <-- 0
			//	[0] <-- 1
			//	[3] <-- 2
			//	[1] <-- 3
			//
			// For SortIndexes == 2
			// We return 3
			return mSortedIndexes[sortedIndex];
		}

		///	<remarks>
		///	we need to walk the OrderedIndexes list for the input index and return its position (if any) or -1
		///	</remarks>
		public int OriginalRowIndexToSortedIndex (int originalIndex) {
			// 0	->	[1]
			// 1	->	[3]
			// 2	->	[0]
			// 3	->	[2]
			// For Original Index == 1 return 3
			return mSortedIndexes.FindIndex (index => index == originalIndex);
		}


		public bool IsSortedColumn (int columnIndex) {
			// Fails after Disconnect because mColumn becomes null.
			return columnIndex == mColumn.ColumnIndex;
		}

		/// <summary>
		/// Does one need to sort the table ? i.e. the column is dirty
		/// and we should sort it.
		/// </summary>
		public bool IsDirty () {
			return mDirty;
		}

		/// <summary>
		/// Forces acknowledgement of dirty state. Typically it will be forced at
		/// Refresh time on the view. Called once ensure that the sort is handled.
		/// Not for public use.
		/// </summary>
		public void Update () {
			InitializeOrderedIndexes ();
		}
		#endregion
		#region IDisposable Members

		public void Dispose () {
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool cleanManaged) {
			if (cleanManaged) {
				Disconnect ();
			}
		}
		#endregion
	}



	public class AscendingOrderTableSortingMachine : TableSortingMachine {

		public AscendingOrderTableSortingMachine (TableParameter table, int columnIndex)
			: base (table, columnIndex, ComparerFactory.NewComparer (table[columnIndex], ComparerOrder.Ascending)) {
		}
	}


}
