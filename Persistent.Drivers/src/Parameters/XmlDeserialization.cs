/*
 * Reads parameter values from an XML string back into an existing parameter tree. The constructor
 * loads the text, validates it against an embedded schema and reads the version attributes of the
 * Root element. Problems at that stage go into ValidityErrors instead of being thrown as XML
 * errors. Deserialize then walks the target parameter with XmlDeserialisationVisitor, which finds
 * each parameter's element by kind and identifier under its parent's element and writes the parsed
 * text into the parameter. Problems found during the walk are added to one shared
 * DeserializationErrorCollection, and success means that collection is empty; the static overloads
 * wrap construction, an optional version check and disposal in a single call.
 */
using Persistent.Drivers.Parameters.resources;
using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml;
using Formatting = Persistent.Drivers.Utilities.Formatting;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Owns a StringReader over the input for its whole lifetime. Dispose the instance to close the
    /// reader; the static Deserialize overloads do this themselves.
    /// </summary>
    public class XmlDeserialization : IDisposable
    {
        StringReader mStringReader;
        XmlDocument mXmlDocument;

        internal XmlDocument Document { get { return mXmlDocument; } }
        /// <summary>
        /// The absolute XPath is evaluated on every access, so this returns null when the document
        /// element is not named Root.
        /// </summary>
        internal XmlNode RootNode { get { return mXmlDocument.SelectSingleNode("/Root"); } }

        /// <summary>
        /// Starts with a fresh error collection, which the caller can read afterwards through
        /// DeserializationErrors.
        /// </summary>
        public XmlDeserialization(string xmlValue)
            : this(xmlValue, new DeserializationErrorCollection())
        {
        }

        /// <summary>
        /// The collection reference is stored as given, so errors from Deserialize are added to the
        /// caller's collection next to any errors it already held.
        /// </summary>
        public XmlDeserialization(string xmlValue, DeserializationErrorCollection deserializationErrors)
        {
            DeserializationErrors = deserializationErrors;
            mStringReader = new System.IO.StringReader(xmlValue);
            mXmlDocument = new XmlDocument();
            // A null XmlResolver stops Load from resolving external DTDs or entities that the
            // input refers to.
            mXmlDocument.XmlResolver = null;

            try
            {
                mXmlDocument.Load(mStringReader);
                // When the schema check passes, CheckValidity already calls InitializeVersions.
                CheckValidity();

                // If the first InitializeVersions call rejected parameters_version, ValidityErrors
                // is no longer empty and this second call is skipped. Otherwise the same
                // attributes are read a second time.
                if (IsXmlValid)
                {
                    InitializeVersions();
                }
            }
            catch (XmlException exc)
            {
                // If Load fails, CheckValidity has not run yet and ValidityErrors is still null,
                // so the message is stored as it is. Otherwise it is appended on a new line. Only
                // XmlException is handled here.
                if (string.IsNullOrEmpty(ValidityErrors))
                {
                    ValidityErrors = exc.Message;
                }
                else
                {
                    ValidityErrors += Environment.NewLine + exc.Message;
                }
            }
        }

        /// <summary>
        /// Dispose(false) releases nothing, because the reader is closed only on the managed path.
        /// Dispose suppresses this finalizer.
        /// </summary>
        ~XmlDeserialization()
        {
            Dispose(false);
        }

        /// <summary>
        /// Uses IgnoreNonexistentParameters as it is set at the time of the call. The result
        /// reflects the whole shared collection, so errors from an earlier call, or from the
        /// version check in the static overload, also make it return false.
        /// </summary>
        public bool Deserialize(BaseParameter targetParameter, bool truncateOutOfBoundsValues)
        {
            XmlNode rootNode = RootNode;
            XmlDeserialisationVisitor visitor = new XmlDeserialisationVisitor(rootNode, IgnoreNonexistentParameters, truncateOutOfBoundsValues, DeserializationErrors);

            targetParameter.Accept(visitor);
            return DeserializationErrors.Count == 0;
        }

        public bool Deserialize(BaseParameter targetParameter)
        {
            // With this overload, out-of-range numbers are reported as errors instead of being
            // clamped.
            return Deserialize(targetParameter, false);
        }

        /// <summary>
        /// True when ValidityErrors is null or empty. That means the XML loaded, matched the schema
        /// and declared parameters_version 1.
        /// </summary>
        public bool IsXmlValid
        {
            get
            {
                return string.IsNullOrEmpty(ValidityErrors);
            }
        }

        public string ValidityErrors
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays 0 when the XML failed to load, failed the schema check or declared a
        /// parameters_version other than 1.
        /// </summary>
        public uint DriverParametersVersion
        {
            get;
            private set;
        }

        /// <summary>
        /// Only the instance Deserialize methods use this. The static overloads never set it, so
        /// they always report a missing element.
        /// </summary>
        public bool IgnoreNonexistentParameters
        {
            get;
            set;
        }

        public DeserializationErrorCollection DeserializationErrors
        {
            get;
            private set;
        }

        #region Statics
        /// <summary>
        /// uint.MaxValue serves as the marker for "no driver-version check".
        /// </summary>
        public static bool Deserialize(string xmlValue, BaseParameter targetParameter, out DeserializationErrorCollection errors, bool truncateOutOfBoundsValues)
        {
            return Deserialize(xmlValue, targetParameter, uint.MaxValue, out errors, truncateOutOfBoundsValues);
        }

        public static bool Deserialize(string xmlValue, BaseParameter targetParameter, out DeserializationErrorCollection errorCollection)
        {
            return Deserialize(xmlValue, targetParameter, uint.MaxValue, out errorCollection, false);
        }

        /// <summary>
        /// A version mismatch is recorded but does not stop deserialization. With expected version
        /// 3 and a file that declares 2, the values are still loaded and the method returns false.
        /// Invalid XML skips deserialization entirely.
        /// </summary>
        public static bool Deserialize(string xmlValue, BaseParameter targetParameter, uint expectedDriverParameterVersion, out DeserializationErrorCollection errorCollection, bool truncateOutOfBoundsValues)
        {
            errorCollection = new DeserializationErrorCollection();

            using (XmlDeserialization xmlDeserializer = new XmlDeserialization(xmlValue, errorCollection))
            {
                if (xmlDeserializer.IsXmlValid)
                {
                    if ((expectedDriverParameterVersion != uint.MaxValue) && (xmlDeserializer.DriverParametersVersion != expectedDriverParameterVersion))
                    {
                        errorCollection.Add(new DeserializationError(
                            targetParameter,
                            DeserializationErrorType.InvalidParameterVersion,
                            string.Format(CultureInfo.CurrentCulture, TranslatableStringsResources.String_InvalidXmlVersion, expectedDriverParameterVersion, xmlDeserializer.DriverParametersVersion)));
                    }

                    xmlDeserializer.Deserialize(targetParameter, truncateOutOfBoundsValues);
                }
                else
                {
                    // ValidityErrors may hold several messages joined by newlines, and all of them
                    // become a single InvalidXml error.
                    errorCollection.Add(new DeserializationError(targetParameter, DeserializationErrorType.InvalidXml, xmlDeserializer.ValidityErrors));
                }
            }

            return errorCollection.Count == 0;
        }

        public static bool Deserialize(string xmlValue, BaseParameter targetParameter, uint expectedDriverParameterVersion, out DeserializationErrorCollection errorCollection)
        {
            return Deserialize(xmlValue, targetParameter, expectedDriverParameterVersion, out errorCollection, false);
        }
        #endregion

        #region Check Validity
        /// <summary>
        /// Resets ValidityErrors to empty before validating, so after a successful load it is never
        /// null.
        /// </summary>
        void CheckValidity()
        {
            ValidityErrors = string.Empty;
            XmlValidation validation = new XmlValidation();
            // Validates against the serialized-parameters XSD taken from the embedded resources.
            // XmlValidation exposes the messages it collected through Errors.
            if (!validation.IsValid(mXmlDocument, EmbeddedFilesResources.SERIALIZEDPARAMETERS_XSD))
            {
                ValidityErrors = validation.Errors;
            }
            else
            {
                InitializeVersions();
            }
        }
        #endregion

        #region Initialization of versions
        /// <summary>
        /// Only parameters_version 1 is accepted. Any other value sets ValidityErrors and returns
        /// before driver_parameters_version is read, so DriverParametersVersion keeps its previous
        /// value.
        /// </summary>
        void InitializeVersions()
        {
            XmlNode rootNode = RootNode;
            XmlNode paramVersionNode = rootNode.Attributes.GetNamedItem("parameters_version");
            uint paramVersionUint = uint.Parse(paramVersionNode.Value, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat);

            if (paramVersionUint != 1u)
            {
                // The format arguments are the value found, then the expected 1. A file declaring
                // version 2 therefore gives a message built from 2 and 1.
                ValidityErrors = string.Format(CultureInfo.CurrentCulture, TranslatableStringsResources.String_InvalidXmlVersion, paramVersionUint, 1);
                return;
            }

            XmlNode driverVersionNode = rootNode.Attributes.GetNamedItem("driver_parameters_version");
            DriverParametersVersion = uint.Parse(driverVersionNode.Value, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed path closes the StringReader; the finalizer path has nothing of its own
        /// to release.
        /// </summary>
        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                mStringReader.Close();
                mStringReader.Dispose();
            }
        }

        #endregion
    }

    #region XmlDeserialisationVisitor
    /// <summary>
    /// There is one visitor for each XML nesting level. mCurrentNode is the element under which
    /// child elements are searched. Containers, tables and list items each create a new visitor
    /// rooted at their own element, which shares the truncation and ignore flags and the error
    /// collection.
    /// </summary>
    class XmlDeserialisationVisitor : IParameterVisitor, IColumnParameterVisitor
    {
        XmlNode mCurrentNode;
        bool mIgnoreNonexistentParameters;
        bool mTruncateOutOfBoundsValues;
        DeserializationErrorCollection mErrorCollection;

        XmlNode GetParameterNode(string parameterXmlType, BaseParameter parameter)
        {
            string xpathQuery = string.Format(CultureInfo.InvariantCulture, "{0}[@{1}=\"{2}\"]", parameterXmlType, "identifier", parameter.Identifier);

            XmlNode node = mCurrentNode.SelectSingleNode(xpathQuery);
            if (node == null && !mIgnoreNonexistentParameters)
            {
                mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.ParameterNotFound,
                    string.Format(CultureInfo.CurrentCulture, TranslatableStringsResources.String_ParameterNotFoundInXml, parameter.Name)));
            }
            return node;
        }

        public XmlDeserialisationVisitor(XmlNode rootNode, bool ignoreNonexistentParameters, bool truncateOutOfBoundsValues, DeserializationErrorCollection errorCollection)
        {
            mCurrentNode = rootNode;
            mIgnoreNonexistentParameters = ignoreNonexistentParameters;
            mErrorCollection = errorCollection;
            mTruncateOutOfBoundsValues = truncateOutOfBoundsValues;
        }
        #region IParameterVisitor Members

        /// <summary>
        /// Each child is visited with the container's element as its current node, so child
        /// elements must be nested inside the Container element. If the container itself is
        /// missing, all its children are skipped without any per-child errors.
        /// </summary>
        public void Visit(ContainerParameter parameterCollection)
        {
            XmlNode node = GetParameterNode("Container", parameterCollection);

            if (node != null)
            {
                foreach (BaseParameter parameter in parameterCollection.Parameters)
                {
                    XmlDeserialisationVisitor visitor = new XmlDeserialisationVisitor(node, mIgnoreNonexistentParameters, mTruncateOutOfBoundsValues, mErrorCollection);
                    parameter.Accept(visitor);
                }
            }
        }

        public void Visit(BooleanParameter parameter)
        {
            XmlNode node = GetParameterNode("Boolean", parameter);
            if (node != null)
            {
                // bool.Parse accepts True or False in any letter case and ignores surrounding
                // whitespace.
                parameter.Value = bool.Parse(node.InnerText);
            }
        }

        public void Visit<T>(NumericalParameter<T> parameter) where T : IConvertible, IComparable
        {
            XmlNode node = GetParameterNode("Numerical", parameter);

            if (node != null)
            {
                try
                {
                    // Parsing and bounds checking both happen inside StringToValue, which uses the
                    // invariant culture.
                    parameter.StringToValue(node.InnerText, CultureInfo.InvariantCulture);
                }
                catch (OutOfBoundsException<T> exc)
                {
                    // C# requires the more specific OutOfBoundsException<T> catch to come before
                    // the DriversException catch. When truncating, the text is parsed again and
                    // clamped. With bounds 0..100, the text 150 gives a CheckBounds result that is
                    // not below zero and becomes 100, while -5 gives a negative result and becomes
                    // 0.
                    if (mTruncateOutOfBoundsValues)
                    {
                        T value = Formatting.StringToValue<T>(node.InnerText, CultureInfo.InvariantCulture);
                        parameter.Value = (parameter.Bounds.CheckBounds(value) < 0) ? parameter.Bounds.Min : parameter.Bounds.Max;
                    }
                    else
                    {
                        mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.ParameterOutOfBound, exc.Message));
                    }
                }
                catch (DriversException exc)
                {
                    // Any other DriversException from StringToValue is recorded as
                    // InvalidNumericalStringValue.
                    mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidNumericalStringValue, exc.Message));
                }
            }
        }

        public void Visit(StringParameter parameter)
        {
            XmlNode node = GetParameterNode("String", parameter);
            if (node != null)
            {
                try
                {
                    // The setter can throw a DriversException when it rejects the text. That error
                    // is recorded, and loading goes on with the next parameter.
                    parameter.Value = node.InnerText;
                }
                catch (DriversException exc)
                {
                    mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidStringValue, exc.Message));
                }
            }
        }

        public void Visit(EnumParameter parameter)
        {
            XmlNode node = GetParameterNode("Enum", parameter);
            if (node != null)
            {
                try
                {
                    // The element holds the numeric index, parsed with the invariant culture. A
                    // DriversException from the setter is recorded as InvalidEnumValue.
                    parameter.Value = int.Parse(node.InnerText, CultureInfo.InvariantCulture);
                }
                catch (DriversException exc)
                {
                    mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidEnumValue, exc.Message));
                }
            }
        }

        public void Visit(TableParameter parameter)
        {
            XmlNode node = GetParameterNode("Table", parameter);
            if (node != null)
            {
                try
                {
                    // column_count and row_count are attributes of the Table element itself.
                    int columnCount = int.Parse(node.Attributes.GetNamedItem("column_count").Value, CultureInfo.InvariantCulture);
                    int rowCount = int.Parse(node.Attributes.GetNamedItem("row_count").Value, CultureInfo.InvariantCulture);

                    // A column-count mismatch is only recorded. The rows are still resized, and
                    // each column is still looked up by its identifier.
                    if (columnCount != parameter.ColumnCount)
                    {
                        mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidTableColumnCount
                            , string.Format(CultureInfo.CurrentCulture, TranslatableStringsResources.String_ColumnCountIsWrong, parameter.Name)));
                    }

                    // AddRows receives the difference between row_count and the number of rows
                    // left after ClearRows. The column visitors below then compare each column's
                    // cell count with the table's row count.
                    parameter.ClearRows();
                    parameter.AddRows(rowCount - parameter.RowCount);

                    //populating every column
                    foreach (ColumnParameter columnParameter in parameter)
                    {
                        // Column elements are searched among the children of the Table element,
                        // each with a fresh visitor that shares the same flags and error list.
                        IColumnParameterVisitor visitor = new XmlDeserialisationVisitor(node, mIgnoreNonexistentParameters, mTruncateOutOfBoundsValues, mErrorCollection);
                        columnParameter.Accept(visitor);
                    }
                }
                catch (DriversException exc)
                {
                    // A DriversException thrown while resizing, or one that escapes a column
                    // visitor, ends the processing of the remaining columns and is recorded once
                    // as InvalidTable.
                    mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidTable, exc.Message));
                }
            }
        }

        #region IColumnParameterVisitor Members

        public void Visit<T>(NumericalColumnParameter<T> parameter) where T : IConvertible, IComparable
        {
            // The cells are the Cell children in document order, and there must be exactly
            // RowCount of them. If the count differs, no cell is set and a single
            // InvalidTableColumnCellCount error is recorded.
            XmlNode node = GetParameterNode("NumericalColumn", parameter);
            if (node != null)
            {
                XmlNodeList cell_nodes = node.SelectNodes("Cell");
                if (cell_nodes.Count == parameter.RowCount)
                {
                    for (int i = 0; i < parameter.RowCount; ++i)
                    {
                        try
                        {
                            // A cell whose empty attribute is true is skipped, and that row keeps
                            // the value the column already holds.
                            if (!bool.Parse(cell_nodes[i].Attributes.GetNamedItem("empty").Value))
                            {
                                parameter.StringToValue(i, cell_nodes[i].InnerText, CultureInfo.InvariantCulture);
                            }
                        }
                        catch (OutOfBoundsException<T> exc)
                        {
                            // Errors are handled cell by cell, so one bad row does not stop the
                            // rows that follow.
                            ManageErrors<T>(parameter, cell_nodes, i, exc.Message);
                        }
                        catch (DriversException exc)
                        {
                            ManageErrors<T>(parameter, cell_nodes, i, exc.Message);
                        }
                    }
                }
                else
                {
                    mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidTableColumnCellCount, string.Format(CultureInfo.CurrentCulture, TranslatableStringsResources.String_ColumnRowCountIsDifferentFromTableRowCount, parameter.Name)));
                }
            }
        }

        /// <summary>
        /// When truncation is on, clamps a rejected cell to a bound using the same rule as the
        /// scalar numerical case: a negative CheckBounds result takes the minimum, anything else
        /// takes the maximum. Otherwise the message is recorded against the whole column, without
        /// the row index.
        /// </summary>
        void ManageErrors<T>(NumericalColumnParameter<T> parameter, XmlNodeList cell_nodes, int idx_row, string message) where T : IConvertible, IComparable
        {
            if (mTruncateOutOfBoundsValues)
            {
                T value = Formatting.StringToValue<T>(cell_nodes[idx_row].InnerText, CultureInfo.InvariantCulture);
                parameter.SetValue(idx_row, (parameter.Bounds.CheckBounds(value) < 0) ? parameter.Bounds.Min : parameter.Bounds.Max);
            }
            else
            {
                mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.ParameterOutOfBound, message));
            }
        }

        /// <summary>
        /// Physic columns are read as numerical columns of double, so their data is looked up under
        /// a NumericalColumn element.
        /// </summary>
        public void Visit(Physics.PhysicColumnParameter parameter)
        {
            Visit<double>(parameter);
        }

        /// <summary>
        /// Follows the same cell-count and empty-cell rules as numerical columns, but has no
        /// per-cell catch: each cell is parsed with bool.Parse and set directly.
        /// </summary>
        public void Visit(BooleanColumnParameter parameter)
        {
            XmlNode node = GetParameterNode("BooleanColumn", parameter);
            if (node != null)
            {
                XmlNodeList cell_nodes = node.SelectNodes("Cell");
                if (cell_nodes.Count == parameter.RowCount)
                {
                    for (int i = 0; i < parameter.RowCount; ++i)
                    {

                        if (!bool.Parse(cell_nodes[i].Attributes.GetNamedItem("empty").Value))
                        {
                            parameter.SetValue(i, bool.Parse(cell_nodes[i].InnerText));
                        }
                    }
                }
                else
                {
                    mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidTableColumnCellCount, string.Format(CultureInfo.CurrentCulture, TranslatableStringsResources.String_ColumnRowCountIsDifferentFromTableRowCount, parameter.Name)));
                }
            }
        }

        /// <summary>
        /// Cell text is assigned unchanged. A DriversException from SetValue is recorded as
        /// InvalidStringValue, and the loop moves on to the next row.
        /// </summary>
        public void Visit(StringColumnParameter parameter)
        {
            XmlNode node = GetParameterNode("StringColumn", parameter);
            if (node != null)
            {
                XmlNodeList cell_nodes = node.SelectNodes("Cell");
                if (cell_nodes.Count == parameter.RowCount)
                {
                    for (int i = 0; i < parameter.RowCount; ++i)
                    {
                        try
                        {
                            if (!bool.Parse(cell_nodes[i].Attributes.GetNamedItem("empty").Value))
                            {
                                parameter.SetValue(i, cell_nodes[i].InnerText);
                            }
                        }
                        catch (DriversException exc)
                        {
                            mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidStringValue, exc.Message));
                        }
                    }
                }
                else
                {
                    mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidTableColumnCellCount, string.Format(CultureInfo.CurrentCulture, TranslatableStringsResources.String_ColumnRowCountIsDifferentFromTableRowCount, parameter.Name)));
                }
            }
        }

        /// <summary>
        /// Cells hold numeric indices parsed with the invariant culture. A DriversException from
        /// SetValue is recorded as InvalidEnumValue, and later rows are still read.
        /// </summary>
        public void Visit(EnumColumnParameter parameter)
        {
            XmlNode node = GetParameterNode("EnumColumn", parameter);
            if (node != null)
            {
                XmlNodeList cell_nodes = node.SelectNodes("Cell");
                if (cell_nodes.Count == parameter.RowCount)
                {
                    for (int i = 0; i < parameter.RowCount; ++i)
                    {
                        try
                        {
                            if (!bool.Parse(cell_nodes[i].Attributes.GetNamedItem("empty").Value))
                            {
                                parameter.SetValue(i, int.Parse(cell_nodes[i].InnerText, CultureInfo.InvariantCulture));
                            }
                        }
                        catch (DriversException exc)
                        {
                            mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidEnumValue, exc.Message));
                        }
                    }
                }
                else
                {
                    mErrorCollection.Add(new DeserializationError(parameter, DeserializationErrorType.InvalidTableColumnCellCount, string.Format(CultureInfo.CurrentCulture, TranslatableStringsResources.String_ColumnRowCountIsDifferentFromTableRowCount, parameter.Name)));
                }
            }
        }

        /// <summary>
        /// Rebuilds the list to match the ListItem elements. Each item is a new instance from
        /// NewItem, visited with its ListItem element as the current node, and then written over
        /// the existing item at that index or appended. With five existing items and three ListItem
        /// elements, items 0 to 2 are replaced, and the loop below removes item 4 and then item 3.
        /// </summary>
        public void Visit<T>(ParameterList<T> parameterList) where T : BaseParameter
        {
            XmlNode node = GetParameterNode("ParameterList", parameterList);

            if (node != null)
            {
                XmlNodeList parameterNodesList = node.SelectNodes("ListItem");
                int index;

                for (index = 0; index < parameterNodesList.Count; ++index)
                {
                    XmlNode parameterNode = parameterNodesList[index];
                    XmlDeserialisationVisitor visitor = new XmlDeserialisationVisitor(parameterNode, mIgnoreNonexistentParameters, mTruncateOutOfBoundsValues, mErrorCollection);
                    T newParameter = parameterList.NewItem() as T;

                    newParameter.Accept(visitor);
                    if (index < parameterList.Count)
                        parameterList.Replace(index, newParameter);
                    else
                        parameterList.Add(newParameter);
                }
                // Items beyond the number of ListItem elements are removed from the end, one index
                // at a time.
                while (parameterList.Count > parameterNodesList.Count)
                {
                    parameterList.Remove(parameterList.Count - 1);
                }
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
