using System.Collections.Generic;
using System.Globalization;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Presenters {
	internal abstract class BaseComparer : IComparer<int> {
		protected ColumnParameter mColumn;
		private readonly int mOrder;

		public BaseComparer(ColumnParameter column, ComparerOrder order) {
			mColumn = column;
			// Stored as +1 or -1, so Compare can turn the order around with a single multiply.
			mOrder = ((ComparerOrder.Ascending == order) ? 1 : -1);
		}

		protected abstract int CompareNonEmptyCells(int nonEmptyX, int nonEmptyY);

		/// <summary>
		/// Return the index of the first non empty item of the column, with a min of 'row'.
		/// If all the cells of the mColumn are empty, the function return -1.
		/// </summary>
		/// <remarks>
		/// Algorithm in O(n) in the worst case.
		/// </remarks>
		private int GetIndexOfFirstNonEmptyItem(int row) {
			int result = -1;
			// Skips forward over empty cells. The row that is actually compared may therefore lie
			// below the requested one.
			for (int i = row; i < mColumn.RowCount; ++i) {
				if (!mColumn.IsEmpty(i)) {
					return i;
				}
			}
			return result;
		}

		public int Compare(int x, int y) {
			int result = 0;
			int xFirstValid = GetIndexOfFirstNonEmptyItem(x);
			int yFirstValid = GetIndexOfFirstNonEmptyItem(y);

			// When one side has no non-empty cell from that point down, rows fall back to index
			// order. For example, rows 4 and 2 give 4 - 2 = 2.
			if (xFirstValid < 0 || yFirstValid < 0) {
				result = x - y;
			}
			else {
				result = CompareNonEmptyCells(xFirstValid, yFirstValid);
				if (result == 0) {
					// Equal values are broken by row index, so the order is total and stable, and
					// 0 comes back only when x equals y.
					result = x - y;
				}
				
			}
			// Descending flips the sign, which also reverses the index tie-break.
			return result * mOrder;
		}
	}

	internal class NumericalComparer<T> : BaseComparer where T : System.IConvertible, System.IComparable {
		public NumericalComparer(NumericalColumnParameter<T> column, ComparerOrder order) : base(column, order) {}

		protected override int CompareNonEmptyCells(int nonEmptyX, int nonEmptyY) {
			var column = mColumn as NumericalColumnParameter<T>;
			return column.GetValue(nonEmptyX).CompareTo(column.GetValue(nonEmptyY));
		}
	}

	internal class StringComparer : BaseComparer {
		public StringComparer(ColumnParameter column, ComparerOrder order) : base(column, order) {}

		protected override int CompareNonEmptyCells(int nonEmptyX, int nonEmptyY) {
			// An ordinal comparison is case-sensitive and ignores culture rules. Only the text
			// itself is culture-formatted.
			return string.CompareOrdinal(mColumn.ValueToString(nonEmptyX, CultureInfo.CurrentCulture), mColumn.ValueToString(nonEmptyY, CultureInfo.CurrentCulture));
		}
	}
}
