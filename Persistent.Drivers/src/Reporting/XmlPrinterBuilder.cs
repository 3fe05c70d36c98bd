using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Persistent.Drivers.Reporting.Constants;

namespace Persistent.Drivers.Reporting
{
    /// <summary>
    /// Builder to create report in Xml format instead of Printer.
    /// </summary>
    public class XmlPrinterBuilder : IPrinterBuilder
    {
        #region Attributes

        private XmlWriter mXmlWriter;
        private StringWriter mStringWriter;

        /// <summary>
        /// Kept from StartDocument because these elements are written last, just before the root is
        /// closed.
        /// </summary>
        private string mModuleDisplayName;
        private string mModuleType;

        #endregion

        #region Methodes

        private void WriteIdentifierValue(string identifier)
        {
            mXmlWriter.WriteStartElement(XmlConstants.ID);
            mXmlWriter.WriteValue(identifier);
            mXmlWriter.WriteEndElement();
        }

        private void WriteNameValue(string name)
        {
            mXmlWriter.WriteStartElement(XmlConstants.Name);
            mXmlWriter.WriteValue(name);
            mXmlWriter.WriteEndElement();
        }

        private void WriteElementValue(string elementName, string value)
        {
            mXmlWriter.WriteStartElement(elementName);
            // A null value is written as an empty element so Unit and Value are always present.
            if (value == null)
            {
                mXmlWriter.WriteValue(string.Empty);
            }
            else
            {
                mXmlWriter.WriteValue(value);
            }

            mXmlWriter.WriteEndElement();
        }

        private void WriteElementValue(string elementName, int value)
        {
            mXmlWriter.WriteStartElement(elementName);
            mXmlWriter.WriteValue(value);
            mXmlWriter.WriteEndElement();
        }

        private void WriteVersion()
        {
            mXmlWriter.WriteStartAttribute(XmlConstants.SchemaVersion);
            mXmlWriter.WriteValue(XmlConstants.CurrentVersion);
            mXmlWriter.WriteEndAttribute();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlPrinterBuilder"/> class.
        /// </summary>
        public XmlPrinterBuilder()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Start document.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="identifier">Module identifier.</param>
        /// <param name="moduleDisplayName">Module name.</param>
        /// <param name="moduleType">Type of the module.</param>
        public void StartDocument(string moduleName, string identifier, string moduleDisplayName, string moduleType)
        {
            mModuleDisplayName = moduleDisplayName;
            mModuleType = moduleType;

            // A new writer per document: every other member needs StartDocument called first, or
            // the writer is still null.
            mStringWriter = new StringWriter(CultureInfo.CurrentCulture);
            mXmlWriter = XmlWriter.Create(mStringWriter, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding() });

            mXmlWriter.WriteStartDocument();
            mXmlWriter.WriteStartElement(XmlConstants.ReportType);
            WriteVersion();

            WriteNameValue(moduleName);
            WriteIdentifierValue(identifier);
        }

        /// <summary>
        /// Stop document and build report.
        /// </summary>
        public void EndDocument()
        {
            // Both elements are placed after all sections and parameters, at the end of the root.
            PrintModuleDisplayName();
            PrintModuleType();

            mXmlWriter.WriteEndElement();
            mXmlWriter.WriteEndDocument();
            // Report is complete only after this close has flushed the writer.
            mXmlWriter.Close();
        }

        /// <summary>
        /// Print parameter and value and add it to the report.
        /// </summary>
        /// <param name="identifier">The parameter identifier.</param>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The parameter value.</param>
        /// <param name="unit">The parameter unit.</param>
        public void PrintParameter(string identifier, string name, string value, string unit)
        {
            mXmlWriter.WriteStartElement(XmlConstants.Parameter);

            WriteNameValue(name);
            WriteIdentifierValue(identifier);
            WriteElementValue(XmlConstants.Unit, unit);
            WriteElementValue(XmlConstants.Value, value);

            mXmlWriter.WriteEndElement();
        }

        private void PrintModuleDisplayName()
        {
            WriteElementValue(XmlConstants.ModuleDisplayName, mModuleDisplayName);
        }

        private void PrintModuleType()
        {
            WriteElementValue(XmlConstants.ModuleType, mModuleType);
        }

        /// <summary>
        ///  Get the Report.
        /// </summary>
        public string Report => mStringWriter.ToString();

        /// <summary>
        /// Print a start section.
        /// </summary>
        /// <param name="identifier">The parameter identifier.</param>
        /// <param name="name">The parameter name.</param>
        public void PrintStartSection(string identifier, string name)
        {
            mXmlWriter.WriteStartElement(XmlConstants.Section);

            WriteNameValue(name);
            WriteIdentifierValue(identifier);
        }

        /// <summary>
        /// Print an end section.
        /// </summary>
        public void PrintEndSection()
        {
            mXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// A start table with columnsHeader.
        /// </summary>
        /// <param name="identifier">The parameter identifier.</param>
        /// <param name="name">The parameter name.</param>
        /// <param name="columnsHeader">The list of columns header object.</param>
        public void PrintStartTable(string identifier, string name, Collection<ColumnHeaderInfo> columnsHeader)
        {
            mXmlWriter.WriteStartElement(XmlConstants.Table);

            WriteNameValue(name);
            WriteIdentifierValue(identifier);
        }

        /// <summary>
        /// {inheritdoc }
        /// </summary>
        public void PrintEndTable()
        {
            mXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// {inheritdoc }
        /// </summary>
        /// <param name="index">row index.</param>
        public void PrintStartRow(int index)
        {
            mXmlWriter.WriteStartElement(XmlConstants.Row);
            WriteElementValue(XmlConstants.RowIndex, index);
        }

        /// <summary>
        /// {inheritdoc }
        /// </summary>
        public void PrintEndRow()
        {
            mXmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Prints a cell.
        /// </summary>
        /// <param name="columnHeaderInfo">The columnHeaderInfo.</param>
        /// <param name="identifier">The parameter identifier.</param>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The parameter value.</param>
        /// <param name="unit">The parameter unit.</param>
        public void PrintCell(ColumnHeaderInfo columnHeaderInfo, string identifier, string name, string value, string unit)
        {
            // In XML a cell is written like any parameter, nested inside the current Row; the
            // column header is not used.
            PrintParameter(identifier, name, value, unit);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="cleanManaged">Enables to differentiate managed and unmanaged disposal.</param>
        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                // Throws if StartDocument was never called, because both writers are created
                // there. The XML writer is closed first, as closing it flushes into the string
                // writer.
                mXmlWriter.Close();
                mXmlWriter = null;

                mStringWriter.Close();
                mStringWriter.Dispose();
                mStringWriter = null;
            }
        }

        #endregion
    }
}
