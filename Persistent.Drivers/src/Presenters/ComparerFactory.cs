/*
 * Builds a row-index comparer for a table column by double dispatch: NewComparer makes a factory
 * holding the order, the column's Accept calls back the Visit overload for its own type, and that
 * overload stores the comparer that NewComparer returns. Numerical columns compare their values;
 * boolean, string and enum columns compare their text.
 */
using System.Collections.Generic;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Physics;

namespace Persistent.Drivers.Presenters {
	internal class ComparerFactory : IColumnParameterVisitor {
		private IComparer<int> mResult;
		private readonly ComparerOrder mOrder;

		private ComparerFactory(ComparerOrder order) {
			mOrder = order;
		}

		/// <summary>
		/// Static Method to return a new IComparer base on the ColumnParameter received
		/// </summary>
		public static IComparer<int> NewComparer(ColumnParameter column, ComparerOrder order) {
			var factory = new ComparerFactory(order);
			column.Accept(factory);
			return factory.mResult;
		}

		public void Visit<T>(NumericalColumnParameter<T> parameter) where T : System.IConvertible, System.IComparable {
			mResult = new NumericalComparer<T>(parameter, mOrder);
		}

		public void Visit(BooleanColumnParameter parameter) {
			mResult = new StringComparer(parameter, mOrder);
		}

		public void Visit(StringColumnParameter parameter) {
			mResult = new StringComparer(parameter, mOrder);
		}

		public void Visit(EnumColumnParameter parameter) {
			mResult = new StringComparer(parameter, mOrder);
		}

		public void Visit(PhysicColumnParameter parameter) {
			// Physical columns reuse the double comparer through this cast.
			Visit((NumericalColumnParameter<double>)parameter);
		}
	}
}
