/*
 * Builds a column parameter's help text by double dispatch. The static GetDescription creates a
 * visitor that holds an optional target unit, relies on the column's Accept to call the matching
 * Visit overload, and then reads back the Description that overload wrote. Enum columns list their
 * visible element values, string and boolean columns keep the plain description, and numeric and
 * physical columns get min/max bounds appended through Message when bounds exist. Only the
 * physical overload uses the custom unit.
 */
using System;

using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Physics;
using Persistent.Drivers.Utilities.Units;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Builds the description of a column parameter, including its bounds and unit.
    /// </summary>
    class BuildColumnDescription : IColumnParameterVisitor
    {
        #region Methods
        /// <summary>
        /// Same as passing Unit.None, so physical columns label their bounds with their own unit.
        /// </summary>
        public static String GetDescription(ColumnParameter column)
        {
            return GetDescription(column, Unit.None);
        }

        public static String GetDescription(ColumnParameter column, Unit unit)
        {
            // A fresh visitor per call keeps one column's Description from leaking into the next;
            // if no Visit overload runs, Description stays null.
            BuildColumnDescription visitor =
                new BuildColumnDescription(unit);

            column.Accept(visitor);
            return visitor.Description;
        }
        #endregion

        #region Constructors
        protected BuildColumnDescription(Unit customUnit)
        {
            CustomUnit = customUnit;
        }
        #endregion

        #region Properties
        protected String Description
        {
            get;
            private set;
        }
		
        protected Unit CustomUnit
        {
            get;
            private set;
        }
        #endregion
        // Implement IColumn visitor methods.
        #region Interface methods
        public void Visit(EnumColumnParameter parameter)
        {
            Description = parameter.Description + System.Environment.NewLine + TranslatableStrings.String_PosibleValues;

            foreach(EnumString element in parameter.Elements)
            {
                // Only shows the visible elements in the description.
                if(element.Visible)
                {
                    // Each visible element goes on its own line under the possible-values heading;
                    // hidden elements leave no line at all.
                    Description = Description + System.Environment.NewLine + element.Value;

                    // The parameter's unit is appended after every visible element, not once at
                    // the end.
                    if(Unit.None != parameter.Unit)
                    {
                        Description = Description + " " + Tools.UnitToString(parameter.Unit);
                    }
                }
            }
        }

        public void Visit(StringColumnParameter parameter)
        {
            Description = parameter.Description;
        }

        public void Visit(BooleanColumnParameter parameter)
        {
            Description = parameter.Description;
        }

        public void Visit<T>(NumericalColumnParameter<T> parameter) where T : IConvertible, IComparable
        {
            Description = parameter.Description;

            // Without bounds the plain description is the result; with bounds, min and max are
            // formatted with the parameter's own precision.
            if(null != parameter.Bounds)
            {
                if(Unit.None != parameter.Unit)
                {
                    Description = Message.NumericalBoundsDescription(Description,
                        parameter.Bounds.MinToString(parameter.Precision), parameter.Bounds.MaxToString(parameter.Precision), parameter.Unit);
                }
                else
                {
                    Description = Message.NumericalBoundsDescriptionWithoutUnit(Description, parameter.Bounds.MinToString(parameter.Precision), parameter.Bounds.MaxToString(parameter.Precision));
                }
            }
        }
        public void Visit(PhysicColumnParameter parameter)
        {
            Description = parameter.Description;

            if(null != parameter.Bounds)
            {
                // Bounds and precision are converted into CustomUnit before formatting, so the
                // numbers match the unit chosen below.
                Utilities.Bounds<Double> newBounds = parameter.ConvertBounds(CustomUnit);
                int newPrecision = parameter.ConvertPrecision(CustomUnit);

                String newMinString = newBounds.MinToString(newPrecision);
                String newMaxString = newBounds.MaxToString(newPrecision);

                // Label choice: CustomUnit when one was given, otherwise the parameter's own unit,
                // otherwise no unit text at all.
                if(Unit.None != CustomUnit)
                {
                    Description = Message.NumericalBoundsDescription(Description, newMinString, newMaxString, CustomUnit);
                }
                else if(Unit.None != parameter.Unit)
                {
                    Description = Message.NumericalBoundsDescription(Description, newMinString, newMaxString, parameter.Unit);
                }
                else
                {
                    Description = Message.NumericalBoundsDescriptionWithoutUnit(Description, newMinString, newMaxString.ToString());
                }
            }
        }
        #endregion
    }
}
