/*
 * Walks a parameter tree and forwards each node to a printer builder. Containers become sections
 * whose children are visited recursively between a start call and an end call. Scalar parameters
 * become one parameter line, and tables are handed to Printer.PrintTable.
 */
using System;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Presenters;

namespace Persistent.Drivers.Reporting
{
    internal class PrinterParameterVisitor : IParameterVisitor
    {
        private IPrinterBuilder mBuilder;

        public PrinterParameterVisitor(IPrinterBuilder builder)
        {
            mBuilder = builder;
        }

        public void Visit(ContainerParameter parameterCollection)
        {
            mBuilder.PrintStartSection(parameterCollection.Identifier, parameterCollection.Name);

            // Each child dispatches back through Accept, so nested containers produce nested
            // sections; the end call after the loop keeps every start section matched.
            foreach (BaseParameter parameter in parameterCollection.Parameters)
            {
                parameter.Accept(this);
            }

            mBuilder.PrintEndSection();
        }

        public void Visit(BooleanParameter parameter)
        {
            // Booleans carry no unit, so an empty string is passed where numeric and enum
            // parameters supply UnitToString.
            mBuilder.PrintParameter(parameter.Identifier, parameter.Name, parameter.ValueToString(), string.Empty);
        }

        public void Visit<T>(Parameters.NumericalParameter<T> parameter) where T : IConvertible, IComparable
        {
            mBuilder.PrintParameter(parameter.Identifier, parameter.Name, parameter.ValueToString(), parameter.UnitToString());
        }

        public void Visit(StringParameter parameter)
        {
            // String values are passed as they are rather than through ValueToString, and with no
            // unit.
            mBuilder.PrintParameter(parameter.Identifier, parameter.Name, parameter.Value, string.Empty);
        }

        public void Visit(EnumParameter parameter)
        {
            mBuilder.PrintParameter(parameter.Identifier, parameter.Name, parameter.ValueToString(), parameter.UnitToString());
        }

        public void Visit(TableParameter tableParameter)
        {
            Printer.PrintTable(mBuilder, new TableDataPresenter(tableParameter, null));
        }

        public void Visit<T>(ParameterList<T> parameterList) where T : BaseParameter
        {
            // Parameter lists are not printed; visiting one throws NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
