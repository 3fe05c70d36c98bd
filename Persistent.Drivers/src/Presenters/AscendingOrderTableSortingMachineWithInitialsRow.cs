/*
 * Sorts table rows by one column in ascending order but keeps row 0 first: the comparer handles
 * row 0 itself and passes every other pair to the column's ascending comparer.
 */
using System.Collections.Generic;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Presenters {
	public class AscendingOrderTableSortingMachineWithInitialsRow : TableSortingMachine {
		public AscendingOrderTableSortingMachineWithInitialsRow(TableParameter table, int columnIndex) : base(table, columnIndex, new AscendingOrderTableSortingMachineWithInitialsRowComparer(table, columnIndex)) {}
	}

	internal class AscendingOrderTableSortingMachineWithInitialsRowComparer : IComparer<int> {
		private readonly IComparer<int> mInternalComparer;

		public AscendingOrderTableSortingMachineWithInitialsRowComparer(TableParameter table, int columnIndex) {
			mInternalComparer = ComparerFactory.NewComparer(table[columnIndex], ComparerOrder.Ascending);
		}

		public int Compare(int x, int y) {
			if (x == y) {
				return 0;
			}
			// Row 0 precedes any other row: Compare(0, 5) gives -1, Compare(5, 0) gives 1.
			if (x == 0) {
				return -1;
			}
			if (y == 0) {
				return 1;
			}
			return mInternalComparer.Compare(x, y);
		}
	}
}
