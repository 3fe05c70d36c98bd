/*
 * Builds the cell key for one row of a column by double dispatch. A column's Accept calls the
 * Visit overload for its own type, which creates the matching cell key for the stored row index
 * and keeps it for CellKeyValue. Enum, string, double and int columns each map to their own cell
 * key type.
 */
using System;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Physics;

namespace Persistent.Drivers.Libraries.RCnet
{
    internal class RCKeyColumnCellVisitor : IColumnParameterVisitor
    {
        /// <summary>
        /// Result of the last Visit; it stays null until a column has accepted this visitor.
        /// </summary>
        private IKeyValue mCell;
        int mRowIndex;
        public RCKeyColumnCellVisitor(int rowIndex)
        {
            mRowIndex = rowIndex;
        }

        #region IParameterVisitor Members

        public void Visit(PhysicColumnParameter parameter)
        {
            throw new NotImplementedException();
        }

        public void Visit(EnumColumnParameter parameter)
        {
            mCell = new RCCellKeyValueEnum(parameter, mRowIndex);
        }

        public void Visit(StringColumnParameter parameter)
        {
            mCell = new RCCellKeyValueString(parameter, mRowIndex);
        }

        public void Visit(BooleanColumnParameter parameter)
        {
            throw new NotImplementedException();
        }

        public void Visit<T>(NumericalColumnParameter<T> parameter) where T : IConvertible, IComparable
        {
            // T is checked at run time because a generic method cannot be overloaded for each type
            // argument; only double and int columns map to a cell key here.
            Type bounndsType = typeof(T);
            if (bounndsType == typeof(Double))
            {
                NumericalColumnParameter<Double> doubleParameter = parameter as NumericalColumnParameter<Double>;
                mCell = new RCCellKeyValueDouble(doubleParameter, mRowIndex);
            }
            else if (bounndsType == typeof(Int32))
            {
                NumericalColumnParameter<Int32> intParameter = parameter as NumericalColumnParameter<Int32>;
                mCell = new RCCellKeyValueInt(intParameter, mRowIndex);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        public IKeyValue CellKeyValue
        {
            get { return mCell; }
        }
    }
}
