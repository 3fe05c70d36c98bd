using System;

using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Physics;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Used to convert between the parameter column types (in the Parameters namespace) and the view column types (in the Views namespace).
    /// </summary>
    class ConvertColumnTypeToViewColumnType : IColumnParameterVisitor
    {
        #region Methods
        /// <summary>
        /// A new visitor is used for each call, so no state carries over between columns.
        /// </summary>
        public static TableViewColumnType GetViewColumnType(ColumnParameter column)
        {
            ConvertColumnTypeToViewColumnType visitor =
                new ConvertColumnTypeToViewColumnType();

            column.Accept(visitor);
            return visitor.ViewColumnType; 
        }
        #endregion

        #region Constructors
        protected ConvertColumnTypeToViewColumnType()
        {
        }
        #endregion

        #region Properties
        protected TableViewColumnType ViewColumnType
        {
            get;
            private set;
        }
        #endregion
        // Implement IColumn visitor methods.
        #region Interface methods
        public void Visit(EnumColumnParameter parameter)
        {
            ViewColumnType = TableViewColumnType.Enumeration;
        }

        public void Visit(StringColumnParameter parameter)
        {
            ViewColumnType = TableViewColumnType.String;
        }

        public void Visit(BooleanColumnParameter parameter)
        {
            ViewColumnType = TableViewColumnType.Boolean;
        }


        public void Visit<T>(NumericalColumnParameter<T> parameter) where T : IConvertible, IComparable
        {
            // Numerical columns are shown as String columns, so the view handles them as text.
            ViewColumnType = TableViewColumnType.String;
        }
        public void Visit(PhysicColumnParameter parameter)
        {
            // Interprete as a double parameter, from the
            // point of view of the table model.
            Visit(parameter as NumericalColumnParameter<double>);
        }
        #endregion
    }
}
