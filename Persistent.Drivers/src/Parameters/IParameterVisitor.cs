/*
 * Double-dispatch visitor over the parameter tree. Each parameter's Accept calls the Visit
 * overload that matches its own type, as ParameterList.Accept does with visitor.Visit(this), so
 * one visitor handles every parameter kind.
 */
using System;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Visitor of the parameter tree (see BaseParameter.Accept).
    /// </summary>
    public interface IParameterVisitor
    {
        void Visit(ContainerParameter parameterCollection);

        void Visit(BooleanParameter parameter);

        void Visit<T>(NumericalParameter<T> parameter) where T : IConvertible, IComparable;

        void Visit(EnumParameter parameter);

        void Visit(StringParameter parameter);

        void Visit<T>(ParameterList<T> parameterList) where T : BaseParameter;

        void Visit(TableParameter tableParameter);
    }
}
