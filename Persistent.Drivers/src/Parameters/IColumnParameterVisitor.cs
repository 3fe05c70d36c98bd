using System;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Visitor of the columns of a table (see ColumnParameter.Accept).
    /// </summary>
    public interface IColumnParameterVisitor
    {
        void Visit(BooleanColumnParameter parameter);

        void Visit<T>(NumericalColumnParameter<T> parameter) where T : IConvertible, IComparable;

        void Visit(Physics.PhysicColumnParameter parameter);

        void Visit(EnumColumnParameter parameter);

        void Visit(StringColumnParameter parameter);
    }
}
