using System;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Physics;
using Units = Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Build a name for the column with its unit, if any.
    /// <br/><br/>
    /// Uses the following visit pattern:
    /// <code>
    ///    Column->Accept(this);
    /// </code>
    /// </summary>
    internal class BuildColumnName : IColumnParameterVisitor
    {
        #region Static interface

        /// <summary>
        /// Retrieve the unit for a column, with a custom unit.
        /// <remarks>For columns without units, the returned unit will always be
        /// <see cref="Units.Unit.None"/>.</remarks>.
        /// </summary>
        /// <param name="column">The column</param>
        /// <param name="unit">Unit override for physic columns.</param>
        public static Units.Unit GetUnit(ColumnParameter column, Units.Unit unit)
        {
            // A fresh visitor per call keeps Name and ResultUnit from leaking between columns, so
            // the static helpers can be called repeatedly on one column without stale state.
            BuildColumnName visitor = new BuildColumnName(unit);

            // Accept dispatches to the Visit overload for the column's concrete kind, which fills
            // ResultUnit; only the physic overload reads the custom unit.
            column.Accept(visitor);

            return visitor.ResultUnit;
        }

        /// <summary>
        /// Retrieve the unit for a column, without any custom unit.
        /// <remarks>For columns without units, the returned unit will always be
        /// <see cref="Units.Unit.None"/>.</remarks>.
        /// </summary>
        /// <param name="column">The column</param>
        public static Units.Unit GetUnit(ColumnParameter column)
        {
            // Unit.None as the override means "no override", so physic columns fall back to their
            // own unit.
            return GetUnit(column, Units.Unit.None);
        }

        /// <summary>
        /// Retrieve the name for a column, with a custom unit.
        /// </summary>
        /// <param name="column">The column</param>
        /// <param name="unit">Unit override for physic columns.</param>
        public static string GetName(ColumnParameter column, Units.Unit unit)
        {
            // Same per-call visitor as GetUnit; the name and unit come from one visit, so they
            // always agree for the same arguments.
            BuildColumnName visitor = new BuildColumnName(unit);

            column.Accept(visitor);

            return visitor.Name;
        }

        /// <summary>
        /// Retrieve the name for a column, without any custom unit.
        /// </summary>
        public static string GetName(ColumnParameter column)
        {
            return GetName(column, Units.Unit.None);
        }

        #endregion Static interface

        // *************************************************************************

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        protected BuildColumnName(Units.Unit customUnit)
        {
            CustomUnit = customUnit;
        }

        #endregion Constructor

        // *************************************************************************

        #region members

        /// <summary>
        /// <see cref="Name" />
        /// </summary>
        protected string Name { get; private set; }

        /// <summary>
        /// Unit override for physic parameters.
        /// </summary>
        protected Units.Unit CustomUnit { get; private set; }

        /// <summary>
        /// <see cref="ResultUnit" />
        /// </summary>
        protected Units.Unit ResultUnit { get; private set; }

        #endregion members

        // *************************************************************************

        #region Visit Methods

        /// <summary>
        /// Visit an enumeration column.
        /// </summary>
        public void Visit(EnumColumnParameter parameter)
        {
            // Enumeration columns ignore the custom unit; only their own unit is appended.
            Name = parameter.Name;

            if (parameter.Unit != Units.Unit.None)
            {
                // Example: a column named "Speed" with a unit gives "Speed (" + unit text + ")".
                Name += " (" + Units.Tools.UnitToString(parameter.Unit) + ")";
            }

            ResultUnit = parameter.Unit;
        }

        /// <summary>
        /// Visit a string column.
        /// </summary>
        public void Visit(StringColumnParameter parameter)
        {
            // String columns never carry a unit, whatever override is passed.
            Name = parameter.Name;

            ResultUnit = Units.Unit.None;
        }

        /// <summary>
        /// Visit a boolean column.
        /// </summary>
        public void Visit(BooleanColumnParameter parameter)
        {
            Name = parameter.Name;

            ResultUnit = Units.Unit.None;
        }

        /// <summary>
        /// Visit a numerical column
        /// </summary>
        public void Visit<T>(NumericalColumnParameter<T> parameter)
            where T : IConvertible, IComparable
        {
            Name = parameter.Name;

            if (parameter.Unit != Units.Unit.None)
            {
                Name += " (" + Units.Tools.UnitToString(parameter.Unit) + ")";
            }

            ResultUnit = parameter.Unit;
        }

        /// <summary>
        /// Visit a physic column
        /// </summary>
        public void Visit(PhysicColumnParameter parameter)
        {
            // The override wins over the column's own unit; a non-None custom unit replaces the
            // parameter unit in both the title and ResultUnit.
            Name = parameter.Name;

            if (CustomUnit != Units.Unit.None)
            {
                Name += " (" + Units.Tools.UnitToString(CustomUnit) + ")";
                ResultUnit = CustomUnit;
            }
            else if (parameter.Unit != Units.Unit.None)
            {
                // When both units are None, neither branch runs: the title is the bare name and
                // ResultUnit stays at its default value.
                Name += " (" + Units.Tools.UnitToString(parameter.Unit) + ")";
                ResultUnit = parameter.Unit;
            }
        }

        #endregion Visit Methods
    }
}
