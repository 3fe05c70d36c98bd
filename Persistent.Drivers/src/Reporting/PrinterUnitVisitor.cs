using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Physics;
using System;

namespace Persistent.Drivers.Reporting
{
    internal class PrinterUnitVisitor : IColumnParameterVisitor
    {
        // The table parameter.
        private static string mUnit;

        /// <summary>
        /// Vists the specified parameter.
        /// </summary>
        /// <typeparam name="T">The column parameter type.</typeparam>
        /// <param name="parameter">The parameter.</param>
        public void Visit<T>(NumericalColumnParameter<T> parameter) where T : IConvertible, IComparable
        {
            mUnit = Persistent.Drivers.Utilities.Units.Tools.UnitToString(parameter.Unit);
        }

        /// <summary>
        /// Vists the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Visit(BooleanColumnParameter parameter)
        {
            mUnit = "";
        }

        /// <summary>
        /// Vists the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Visit(StringColumnParameter parameter)
        {
            mUnit = "";
        }

        /// <summary>
        /// Vists the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Visit(EnumColumnParameter parameter)
        {
            mUnit = Persistent.Drivers.Utilities.Units.Tools.UnitToString(parameter.Unit);
        }

        /// <summary>
        /// Vists the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Visit(PhysicColumnParameter parameter)
        {
            // Physic columns report units exactly as double numerical columns do.
            Visit(parameter as NumericalColumnParameter<double>);
        }

        /// <summary>
        /// Returns the unit text that the matching Visit overload stored, or an empty string for
        /// boolean and string columns.
        /// </summary>
        internal static string GetParameterUnit(ColumnParameter columnParameter)
        {
            var visitor = new PrinterUnitVisitor();
            columnParameter.Accept(visitor);
            return mUnit;
        }
    }
}
