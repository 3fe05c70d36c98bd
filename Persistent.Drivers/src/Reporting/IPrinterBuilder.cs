/*
 * Declares the format-specific output of a parameter report. A started document holds parameters,
 * sections and tables, and each table is built from rows of cells under the given column headers.
 */
namespace Persistent.Drivers.Reporting
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Renders a parameter report in one format (text or XML).
    /// </summary>
    public interface IPrinterBuilder : IDisposable
    {
        void StartDocument(string moduleName, string identifier, string moduleDisplayName, string moduleType);

        void EndDocument();

        void PrintParameter(string identifier, string name, string value, string unit);

        string Report { get; }

        void PrintStartSection(string identifier, string name);

        void PrintEndSection();

        /// <summary>
        /// The column headers are given once at table start, and each cell later gets its own
        /// ColumnHeaderInfo from them.
        /// </summary>
        void PrintStartTable(string identifier, string name, Collection<ColumnHeaderInfo> columnsHeader);

        void PrintEndTable();

        void PrintStartRow(int index);

        void PrintEndRow();

        /// <summary>
        /// Each cell carries its column header info together with its own identifier, name, value
        /// and unit.
        /// </summary>
        void PrintCell(ColumnHeaderInfo columnHeaderInfo, string identifier, string name, string value, string unit);
    }
}
