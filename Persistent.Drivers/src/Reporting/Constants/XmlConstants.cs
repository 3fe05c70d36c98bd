/*
 * Holds the element and attribute names that XmlPrinterBuilder writes: the report root, its
 * version attribute, module fields, sections, tables, rows and parameters.
 */
namespace Persistent.Drivers.Reporting.Constants
{
    /// <summary>
    /// Constants for Xml Printer.
    /// </summary>
    internal class XmlConstants
    {
        public const string ModuleDisplayName = "ModuleDisplayName";

        public const string ModuleType = "ModuleType";

        public const string ReportType = "ReportType";

        /// <summary>
        /// SchemaVersion is an attribute name; CurrentVersion is the fixed value written into that
        /// attribute on the report root.
        /// </summary>
        public const string SchemaVersion = "schemaVersion";
        public const string CurrentVersion = "1.0.0.0";

        public const string Name = "Name";

        public const string ID = "ID";

        public const string Unit = "Unit";

        public const string Value = "Value";

        // Section element
        public const string Section = "Section";

        public const string Table = "Table";

        public const string Row = "Row";

        public const string RowIndex = "RowIndex";

        // Parameter element
        public const string Parameter = "Parameter";
    }
}
