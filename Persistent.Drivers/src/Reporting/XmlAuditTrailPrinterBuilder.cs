using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Persistent.Drivers.Reporting
{
    /// <summary>
    /// Builder to create a audit trail in xml format instead of AuditTrailPrinter.
    /// </summary>
    public sealed class XmlAuditTrailPrinterBuilder : IAuditTrailPrinterBuilder
    {
        // Root document.
        private const string mRootDocumentElement = "ArrayOfAuditTrailEntryType";

        // Parameter element
        private const string mAuditTrailEntryElement = "AuditTrailEntryType";

        // Operation element
        private const string mOperationElement = "Operation";

        private const string mOperationAddedValue = "Added";
        private const string mOperationChangedValue = "Changed";
        private const string mOperationDeletedValue = "Deleted";
        private const string mOperationMovedValue = "Moved";

        // Audit Trail Text element
        private const string mAAuditTrailTextElement = "AuditTrailText";

        private XmlWriter mXmlWriter;
        private StringWriter mStringWriter;

        /// <summary>
        /// Maps each entry type to the fixed Operation text. A type missing from this map throws on
        /// lookup in WriteAuditTrailEntry.
        /// </summary>
        private Dictionary<AuditTrailEntryType, string> mAuditTrailEntryTypeToValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlAuditTrailPrinterBuilder"/> class.
        /// </summary>
        public XmlAuditTrailPrinterBuilder()
        {
            mStringWriter = new StringWriter(CultureInfo.CurrentCulture);
            // The writer goes to a string, so the declared encoding does not change the in-memory
            // text; Report reads what the StringWriter holds.
            mXmlWriter = XmlWriter.Create(mStringWriter, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding() });

            mAuditTrailEntryTypeToValue = new Dictionary<AuditTrailEntryType, string>
            {
                { AuditTrailEntryType.Added, mOperationAddedValue },
                { AuditTrailEntryType.Changed, mOperationChangedValue },
                { AuditTrailEntryType.Deleted, mOperationDeletedValue },
                { AuditTrailEntryType.Moved, mOperationMovedValue },
            };
        }

        /// <summary>
        ///  Get the Report.
        /// </summary>
        public string Report => mStringWriter.ToString();

        /// <summary>
        /// Each entry becomes one element holding an Operation and a text. The text wording comes
        /// from the text audit builder, so plain and XML audit trails say the same thing.
        /// </summary>
        private void WriteAuditTrailEntry(AuditTrailEntryType type, string text)
        {
            mXmlWriter.WriteStartElement(mAuditTrailEntryElement);

            mXmlWriter.WriteElementString(mOperationElement, mAuditTrailEntryTypeToValue[type]);

            mXmlWriter.WriteElementString(mAAuditTrailTextElement, text);

            mXmlWriter.WriteEndElement(); // End mAuditTrailEntryElement.
        }

        /// <summary>
        /// Starts the document.
        /// </summary>
        public void StartDocument()
        {
            mXmlWriter.WriteStartDocument();
            mXmlWriter.WriteStartElement(mRootDocumentElement);
        }

        /// <summary>
        /// Ends the document.
        /// </summary>
        public void EndDocument()
        {
            mXmlWriter.WriteEndElement(); // End root.

            mXmlWriter.WriteEndDocument();
            // Closing flushes the writer, so Report holds the full document only after
            // EndDocument; a second EndDocument, or any Print call after it, fails on the closed
            // writer.
            mXmlWriter.Close();
        }

        /// <summary>
        /// Prints the parameter changed.
        /// </summary>
        /// <param name="zone">The zone.</param>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="unit">The unit.</param>
        public void PrintParameterChanged(string zone, string parameterName, string oldValue, string newValue, string unit)
        {
            WriteAuditTrailEntry(AuditTrailEntryType.Changed, TextAuditTrailPrinterBuilder.FormatParameterChanged(zone, parameterName, oldValue, newValue, unit));
        }

        /// <summary>
        /// Prints the parameter added.
        /// </summary>
        /// <param name="zone">The zone.</param>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public void PrintParameterAdded(string zone, string parameterName, string value, string unit)
        {
            WriteAuditTrailEntry(AuditTrailEntryType.Added, TextAuditTrailPrinterBuilder.FormatParameterAdded(zone, parameterName, value, unit));
        }

        /// <summary>
        /// Prints the parameter removed.
        /// </summary>
        /// <param name="zone">The zone.</param>
        /// <param name="parameterName">Name of the parameter.</param>
        public void PrintParameterRemoved(string zone, string parameterName)
        {
            WriteAuditTrailEntry(AuditTrailEntryType.Deleted, TextAuditTrailPrinterBuilder.FormatParameterRemoved(zone, parameterName));
        }

        /// <summary>
        /// Prints the table row changed.
        /// </summary>
        /// <param name="rowNumber">The row number.</param>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="zone">The zone.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        public void PrintTableRowChanged(int rowNumber, string parameterName, string zone, string oldValue, string newValue)
        {
            WriteAuditTrailEntry(AuditTrailEntryType.Changed, TextAuditTrailPrinterBuilder.FormatRowChanged(rowNumber, parameterName, zone, oldValue, newValue));
        }

        /// <summary>
        /// Prints the table row added.
        /// </summary>
        /// <param name="rowNumber">The row number.</param>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="zone">The zone.</param>
        /// <param name="newValue">The new value.</param>
        public void PrintTableRowAdded(int rowNumber, string parameterName, string zone, string newValue)
        {
            WriteAuditTrailEntry(AuditTrailEntryType.Added, TextAuditTrailPrinterBuilder.FormatRowAdded(rowNumber, parameterName, zone, newValue));
        }

        /// <summary>
        /// Prints the table row removed.
        /// </summary>
        /// <param name="rowNumber">The row number.</param>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="zone">The zone.</param>
        public void PrintTableRowRemoved(int rowNumber, string parameterName, string zone)
        {
            WriteAuditTrailEntry(AuditTrailEntryType.Deleted, TextAuditTrailPrinterBuilder.FormatRowRemoved(rowNumber, parameterName, zone));
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Closing an already closed writer is allowed, so Dispose after EndDocument works; a
            // second Dispose fails because the fields are now null.
            mXmlWriter.Close();
            mXmlWriter = null;

            mStringWriter.Close();
            mStringWriter.Dispose();
            mStringWriter = null;
        }
    }
}
