using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using Persistent.Drivers.Parameters.Physics;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Class used to convert some parameters to XML
    /// </summary>
    internal class XmlSerializationVisitor : IParameterVisitor, IColumnParameterVisitor
    {
        #region Members

        /// <summary>
        /// The XmlDocument to use
        /// </summary>
        XmlDocument mXmlDocument;

        /// <summary>
        /// The XmlElement in which the data will be serialized
        /// </summary>
        XmlElement mRootNode;

        #endregion Members

        #region IParameterVisitor

        /// <summary>
        /// Creates a new XmlSerializationVisitor
        /// </summary>
        /// <param name="xmlDocument">The document in which the data will be serialized</param>
        /// <param name="rootNode">The xml element in which the data will be serialized</param>
        public XmlSerializationVisitor(XmlDocument xmlDocument, XmlElement rootNode)
        {
            // The visitor keeps references to the caller's document and element and appends to
            // them directly, so the caller sees the output without any copy step.
            mXmlDocument = xmlDocument;
            mRootNode = rootNode;
        }

        /// <summary>
        /// Converts a boolean into it's xml value
        /// </summary>
        /// <param name="value">The boolean value to convert</param>
        /// <returns>A string representation of the boolean value</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        static string BoolToXmlBoolean(bool value)
        {
            // bool.ToString gives "True" or "False"; lowering it yields "true" or "false", the
            // form the xs:boolean type accepts.
            return value.ToString(CultureInfo.InvariantCulture).ToLowerInvariant();
        }

        /// <summary>
        /// Writes a parameter in it's own element containing it's value as inner text
        /// </summary>
        /// <param name="typeName">The type name of the parameter</param>
        /// <param name="parameter">The parameter itself</param>
        /// <param name="value">The parameter's value</param>
        void WriteParameter(string typeName, BaseParameter parameter, string value)
        {
            // A null parameter writes nothing, so callers may pass it without a guard.
            if (parameter != null)
            {
                // The element name is the type tag, so the identifier attribute is what tells two
                // parameters of one type apart.
                XmlElement newChild = mXmlDocument.CreateElement(typeName);
                WriteIdentifierAttribute(newChild, parameter);
                newChild.InnerText = value;
                mRootNode.AppendChild(newChild);
            }
        }

        /// <summary>
        /// Writes an identifier attribute on an xml element
        /// </summary>
        /// <param name="node">The xml element that will have this attribute</param>
        /// <param name="parameter">The parameter from which we want the identifier</param>
        static void WriteIdentifierAttribute(XmlElement node, BaseParameter parameter)
        {
            node.SetAttribute("identifier", parameter.Identifier);
        }

        /// <summary>
        /// Writes a count attribute on an xml element
        /// </summary>
        /// <param name="node">The xml element that will have this attribute</param>
        /// <param name="count">The count value</param>
        static void WriteCountAttribute(XmlElement node, int count)
        {
            node.SetAttribute("count", count.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes a cell element in a column element
        /// </summary>
        /// <param name="columnNode">The xml column element that will contain the cell</param>
        /// <param name="isEmpty">The empty property of the cell</param>
        /// <param name="value">The value of the cell</param>
        void WriteCell(XmlElement columnNode, bool isEmpty, string value)
        {
            // Every row gets a Cell even when it is empty, so the Nth Cell in a column always
            // stands for row N.
            XmlElement newCell = mXmlDocument.CreateElement("Cell");
            newCell.SetAttribute("empty", BoolToXmlBoolean(isEmpty));
            newCell.InnerText = value;
            columnNode.AppendChild(newCell);
        }

        #endregion IParameterVisitor

        #region IParameterVisitor Members

        // Visit for a ContainerParameter
        public void Visit(ContainerParameter parameterCollection)
        {
            // mRootNode is swapped to the new Container so that nested Accept calls append inside
            // it; the finally block puts it back even if a child throws.
            XmlElement parentNode = mRootNode;
            try
            {
                mRootNode = mXmlDocument.CreateElement("Container");
                WriteIdentifierAttribute(mRootNode, parameterCollection);
                // The container is attached before its children are visited, so a partly written
                // container stays in the tree if a child fails.
                parentNode.AppendChild(mRootNode);

                foreach (BaseParameter parameter in parameterCollection.Parameters)
                {
                    parameter.Accept(this);
                }
            }
            finally
            {
                // Restoring the parent lets later siblings land next to this container instead of
                // inside it.
                mRootNode = parentNode;
            }
        }

        // Visit for a BooleanParameter
        public void Visit(BooleanParameter parameter)
        {
            WriteParameter("Boolean", parameter, BoolToXmlBoolean(parameter.Value));
        }

        // Visit for a NumericalParameter
        public void Visit<T>(NumericalParameter<T> parameter) where T : IConvertible, IComparable
        {
            // Invariant culture keeps the decimal separator a dot, e.g. 1.5 and never "1,5",
            // whatever the machine's locale is.
            WriteParameter("Numerical", parameter, parameter.Value.ToString(CultureInfo.InvariantCulture));
        }

        // Visit for a Boolean ColumnParameter
        public void Visit(BooleanColumnParameter parameter)
        {
            XmlElement newChild;
            int i;

            newChild = mXmlDocument.CreateElement("BooleanColumn");
            WriteIdentifierAttribute(newChild, parameter);
            mRootNode.AppendChild(newChild);
            // RowCount of zero writes a column element with no cells.
            for (i = 0; i < parameter.RowCount; ++i)
            {
                WriteCell(newChild, parameter.IsEmpty(i), BoolToXmlBoolean(parameter.GetValue(i)));
            }
        }

        // Visit for a NumericalColumnParameter
        public void Visit<T>(NumericalColumnParameter<T> parameter) where T : IConvertible, IComparable
        {
            XmlElement newChild;
            int i;

            newChild = mXmlDocument.CreateElement("NumericalColumn");
            WriteIdentifierAttribute(newChild, parameter);
            mRootNode.AppendChild(newChild);
            for (i = 0; i < parameter.RowCount; ++i)
            {
                WriteCell(newChild, parameter.IsEmpty(i), parameter.GetValue(i).ToString(CultureInfo.InvariantCulture));
            }
        }

        // Visit for a PhysicColumnParameter
        public void Visit(PhysicColumnParameter parameter)
        {
            // Treat a physics column like a normal double column.
            Visit<double>((NumericalColumnParameter<double>)parameter);
        }

        // Visit for EnumParameter
        public void Visit(EnumParameter parameter)
        {
            WriteParameter("Enum", parameter, parameter.Value.ToString(CultureInfo.InvariantCulture));
        }

        // Visit for EnumColumnParameter
        public void Visit(EnumColumnParameter parameter)
        {
            XmlElement newChild;
            int i;

            newChild = mXmlDocument.CreateElement("EnumColumn");
            WriteIdentifierAttribute(newChild, parameter);
            mRootNode.AppendChild(newChild);
            for (i = 0; i < parameter.RowCount; ++i)
            {
                WriteCell(newChild, parameter.IsEmpty(i), parameter.GetValue(i).ToString(CultureInfo.InvariantCulture));
            }
        }

        // Visit for StringParameter
        public void Visit(StringParameter parameter)
        {
            WriteParameter("String", parameter, parameter.Value);
        }

        // Visit for StringColumnParameter
        public void Visit(StringColumnParameter parameter)
        {
            XmlElement newChild;
            int i;

            newChild = mXmlDocument.CreateElement("StringColumn");
            WriteIdentifierAttribute(newChild, parameter);
            mRootNode.AppendChild(newChild);
            for (i = 0; i < parameter.RowCount; ++i)
            {
                WriteCell(newChild, parameter.IsEmpty(i), parameter.GetValue(i));
            }
        }

        // Visit for a ParameterList
        public void Visit<T>(ParameterList<T> parameterList) where T : BaseParameter
        {
            // Only mRootNode is replaced per item; the list node itself is written through a
            // local, so each item goes into its own ListItem.
            XmlElement parent = mRootNode;
            try
            {
                XmlElement listNode = mXmlDocument.CreateElement("ParameterList"); //this is the node of the list itself
                WriteIdentifierAttribute(listNode, parameterList);
                // The count attribute is written before the items and equals the number of
                // ListItem children that follow.
                WriteCountAttribute(listNode, parameterList.Count);
                parent.AppendChild(listNode); //Insert the node in the document

                for (int i = 0; i < parameterList.Count; ++i)
                {
                    XmlElement listItem = mXmlDocument.CreateElement("ListItem"); // node for the list item
                    listNode.AppendChild(listItem); // insert the item in the document
                    // Each item writes into a fresh ListItem, so a parameter that writes no
                    // element still leaves an empty ListItem to keep its index.
                    mRootNode = listItem; // create sub nodes in the item
                    T parameter = parameterList[i];
                    parameter.Accept(this);
                }
            }
            finally
            {
                // This restore also undoes the last ListItem redirect made inside the loop.
                mRootNode = parent;
            }
        }


        // Visit for TableParameter
        public void Visit(TableParameter tableParameter)
        {
            XmlElement newChild;

            newChild = mXmlDocument.CreateElement("Table");
            WriteIdentifierAttribute(newChild, tableParameter);
            mRootNode.AppendChild(newChild);
            // Column and row counts go on the Table element so a reader can check them against
            // what it expects.
            newChild.SetAttribute("column_count", tableParameter.ColumnCount.ToString(CultureInfo.InvariantCulture));
            newChild.SetAttribute("row_count", tableParameter.RowCount.ToString(CultureInfo.InvariantCulture));
            XmlElement parentNode = mRootNode;
            mRootNode = newChild;
            try
            {
                foreach (ColumnParameter column in tableParameter)
                {
                    // The cast picks the column overload of Accept, so cells are written as
                    // columns and not as single parameters.
                    column.Accept((IColumnParameterVisitor)this);
                }
            }
            finally
            {
                // Columns are written inside the Table element; restoring here sends later
                // siblings back to the outer parent.
                mRootNode = parentNode;
            }
        }

        #endregion IParameterVisitor Members
    }
}
