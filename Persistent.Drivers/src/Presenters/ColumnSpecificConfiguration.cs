using System;
using System.Collections.Generic;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Physics;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Handles specific view configuration for each type of column.
    /// <para>
    /// Goes along with the <see cref="IColumnParameterVisitor"/> interface.
    /// </para>
    /// </summary>
    internal class ColumnSpecificConfiguration : IColumnParameterVisitor
    {
        #region Static interface

        /// <summary>
        /// Do the visitor pattern to retrieve the column and do the configuration
        /// on the view.
        /// </summary>
        public static void DoViewConfiguration(ColumnParameter column, ITableView view)
        {
            // The visitor only forwards per-kind settings to the view; it keeps no result, so
            // nothing is returned.
            ColumnSpecificConfiguration visitor = new ColumnSpecificConfiguration(view);

            column.Accept(visitor);
        }

        #endregion Static Interface

        // *********************************************************************

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected ColumnSpecificConfiguration(ITableView view)
        {
            mView = view;
        }

        #endregion Constructor

        // *********************************************************************

        #region Members

        /// <summary>
        /// <see cref="ITableView"/>
        /// </summary>
        private ITableView mView;

        #endregion Members

        // *********************************************************************

        #region IColumnParameterVisitor

        /// <summary>
        /// Visit a enum column.
        /// </summary>
        public void Visit(EnumColumnParameter parameter)
        {
            // The list is built even when no element is visible, so the view then receives an
            // empty array and the column offers no choices.
            List<string> enums = new List<string>();

            // Only use visible enumeration as column item.
            foreach (EnumString item in parameter.Elements)
            {
                if (item.Visible)
                {
                    // Hidden elements are dropped, so item positions in the view can differ from
                    // positions in parameter.Elements.
                    enums.Add(item.Value);
                }
            }

            // Settings are keyed by ColumnIndex, so the index must match the view's column order.
            mView.SetEnumerationColumnItems(parameter.ColumnIndex, enums.ToArray());
        }

        /// <summary>
        /// Visit a string column.
        /// </summary>
        public void Visit(StringColumnParameter parameter)
        {
            // Do nothing
        }

        /// <summary>
        /// Visit a boolean column.
        /// </summary>
        public void Visit(BooleanColumnParameter parameter)
        {
            mView.SetBooleanStringValues(parameter.ColumnIndex, parameter.TrueValue, parameter.FalseValue);
        }

        /// <summary>
        /// Visit a numerical column
        /// </summary>
        public void Visit<T>(NumericalColumnParameter<T> parameter)
            where T : IConvertible, IComparable
        {
            // Every numerical column turns on decimal separator replacement for its keypad.
            mView.SetNumericalPadDecimalSeparatorReplacement(parameter.ColumnIndex, true);
        }

        /// <summary>
        /// Visit a physic column
        /// </summary>
        public void Visit(PhysicColumnParameter parameter)
        {
            // The cast routes physic columns through the double numerical overload, so they get
            // the same keypad setting; without it this overload would recurse into itself.
            Visit((NumericalColumnParameter<double>)parameter);
        }

        #endregion IColumnParameterVisitor
    }
}
