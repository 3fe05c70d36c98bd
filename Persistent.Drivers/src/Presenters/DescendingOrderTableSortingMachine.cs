/*
 * Sorts table rows by one column in descending order, using the comparer that ComparerFactory
 * builds for that column.
 */
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Presenters {
	public class DescendingOrderTableSortingMachine : TableSortingMachine {
		public DescendingOrderTableSortingMachine(TableParameter table, int columnIndex) : base(table, columnIndex, ComparerFactory.NewComparer(table[columnIndex], ComparerOrder.Descending)) {}
	}
}
