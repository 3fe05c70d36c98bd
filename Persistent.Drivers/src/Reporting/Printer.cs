namespace Persistent.Drivers.Reporting
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.ObjectModel;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Parameters.Physics;
    using Persistent.Drivers.Presenters;
    using Persistent.Drivers.Utilities.Units;
    using Persistent.Drivers.Parameters.Extra;

    /// <summary>
    /// Base class for all printers. It provides methods to fill the report.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class Printer : IPrinter, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the builder.
        /// </summary>
        internal IPrinterBuilder Builder { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Printer"/> class with the specified builder.
        /// </summary>
        /// <param name="builder">Print Builder.</param>
        /// <param name="moduleName">Name of the module to print.</param>
        /// <param name="identifier">Identifier of the module.</param>
        /// <param name="moduleDisplayName">Display name of the module.</param>
        /// <param name="moduleType">Type of the module.</param>
        public Printer(IPrinterBuilder builder, string moduleName, string identifier, string moduleDisplayName, string moduleType)
        {
            Builder = builder;
            // The document is opened with the module details at construction, before any parameter
            // or table is printed.
            Builder.StartDocument(moduleName, identifier, moduleDisplayName, moduleType);
        }

        #endregion

        #region IPrinter

        /// <summary>
        /// Prints the specified parameter.
        /// </summary>
        /// <param name="parameter">The param.</param>
        public void PrintParameter(BaseParameter parameter)
        {
            PrinterParameterVisitor visitor = new PrinterParameterVisitor(Builder);

            parameter.Accept(visitor);
        }

        /// <summary>
        /// Prints the parameter.
        /// </summary>
        /// <param name="identifier">The parameter identifier.</param>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The parameter value.</param>
        /// <param name="unit">The parameter unit.</param>
        public void PrintParameter(string identifier, string name, string value, string unit)
        {
            Builder.PrintParameter(identifier, name, value, unit);
        }

        /// <summary>
        /// Prints a physic parameter using a specified unit.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="unit">The unit.</param>
        public void PrintPhysicParameterWithSpecifiedUnit(PhysicParameter parameter, Unit unit)
        {
            Builder.PrintParameter(parameter.Identifier, parameter.Name, parameter.ConvertAsString(unit, System.Globalization.CultureInfo.CurrentCulture), Persistent.Drivers.Utilities.Units.Tools.UnitToString(unit));
        }

        /// <summary>
        /// Prints the table parameter.
        /// </summary>
        /// <param name="parameter">The param.</param>
        /// <param name="hiddenColumns">The hidden columns.</param>
        public void PrintTableParameter(TableParameter parameter, Collection<int> hiddenColumns)
        {
            PrintTableParameter(new TableDataPresenter(parameter, null, hiddenColumns));
        }

        public void PrintTableParameter(ITableDataPresenter tableDataPresenter)
        {
            PrintTable(Builder, tableDataPresenter);
        }

        /// <summary>
        /// Prints the sorted table.
        /// </summary>
        /// <param name="parameter">The table parameter.</param>
        /// <param name="hiddenColumns">The hidden columns.</param>
        /// <param name="sortingMachine">The sorting machine.</param>
        public void PrintSortedTableParameter(TableParameter parameter, Collection<int> hiddenColumns, ITableSortingMachine sortingMachine)
        {
            PrintTableParameter(new TableDataPresenter(parameter, sortingMachine, hiddenColumns));
        }

        /// <summary>
        /// Gets the report that will be loaded into the database.
        /// </summary>
        public string Report
        {
            get
            {
                // Reading Report ends the document each time, so it is meant to be read once all
                // sections are printed.
                Builder.EndDocument();

                return Builder.Report;
            }
        }

        /// <summary>
        /// Starts the section.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="name">The name.</param>
        public void StartSection(string identifier, string name)
        {
            Builder.PrintStartSection(identifier, name);
        }

        /// <summary>
        /// Ends the section.
        /// </summary>
        public void EndSection()
        {
            Builder.PrintEndSection();
        }

        #endregion

        #region Low level helpers

        internal static void PrintTable(IPrinterBuilder builder, ITableDataPresenter tableDataPresenter)
        {
            // Get the unit of each parameter of the table
            string[] parameterUnits = GetColumnUnits(tableDataPresenter, tableDataPresenter.HiddenColumns);

            // Get the column informations
            Collection<ColumnHeaderInfo> parameterTableColumns = GetColumnsHeader(tableDataPresenter, parameterUnits);

            // Force update of the printing order if necessary
            // Do not check IsSorted - anyway printing is not so time consuming
            if (tableDataPresenter.SortingMachine != null && tableDataPresenter.SortingMachine.IsDirty())
            {
                // A dirty sorting is refreshed before rows are walked so sorted positions map to
                // current original indexes.
                tableDataPresenter.SortingMachine.Update();
            }

            builder.PrintStartTable(tableDataPresenter.Table.Identifier, tableDataPresenter.TableDisplayName, parameterTableColumns);

            for (int i = 0; i < tableDataPresenter.Table.RowCount; ++i)
            {
                // Rows are written in displayed order, and the builder receives the displayed
                // index, not the original one.
                builder.PrintStartRow(i);

                int originalIndex = i;

                // If we have a sorting machine we need to retrieve the sorted index.
                if (tableDataPresenter.SortingMachine != null)
                {
                    originalIndex = tableDataPresenter.SortingMachine.SortedRowIndexesToOriginalIndexes(i);
                }

                int k = 0;
                for (int j = 0; j < tableDataPresenter.Table.ColumnCount; j++)
                {
                    if (!tableDataPresenter.HiddenColumns.Contains(j))
                    {
                        // parameterTableColumns and parameterUnits hold visible columns only and
                        // are indexed by k; Table[j] is indexed by the real column.
                        builder.PrintCell(parameterTableColumns[k], tableDataPresenter.Table[j].Identifier, tableDataPresenter.Table[j].Name, tableDataPresenter.GetCellValue(j, originalIndex), parameterUnits[k]);
                        ++k;
                    }
                }

                builder.PrintEndRow();
            }

            builder.PrintEndTable();
        }

        /// <summary>
        /// Retrieves the header for each columns of a table.
        /// </summary>
        /// <param name="tableDataPresenter">Parameter Table.</param>
        /// <param name="parameterUnits">Collection of unit for each parameter in the row.</param>
        /// <returns>The name of each columns.</returns>
        internal static Collection<ColumnHeaderInfo> GetColumnsHeader(ITableDataPresenter tableDataPresenter, string[] parameterUnits)
        {
            Collection<ColumnHeaderInfo> columnsInfo = new Collection<ColumnHeaderInfo>();

            int finalColumnCount = 0;
            for (int i = 0; i < tableDataPresenter.Table.ColumnCount; i++)
            {
                if (!tableDataPresenter.HiddenColumns.Contains(i))
                {
                    ColumnHeaderInfo columnInfo = new ColumnHeaderInfo();

                    columnInfo.Name = tableDataPresenter.Table[i].Name;
                    columnInfo.Unit = parameterUnits[finalColumnCount];
                    // RowCount counts every row of the table, whatever columns are hidden.
                    columnInfo.RowCount = tableDataPresenter.Table.RowCount;

                    int cellLength = 0;

                    for (int j = 0; j < tableDataPresenter.Table.RowCount; j++)
                    {
                        // Cells are read at their stored row index; the widest cell does not
                        // depend on sort order.
                        string cellText = tableDataPresenter.GetCellValue(i, j);

                        int newLength = Tools.CalculateWidth(cellText);

                        // A strictly greater width is required, so the first of several equally
                        // wide cells is kept; with no rows LargestCellText stays null.
                        if (newLength > cellLength)
                        {
                            cellLength = newLength;
                            columnInfo.LargestCellText = cellText;
                        }
                    }

                    columnsInfo.Add(columnInfo);
                    ++finalColumnCount;
                }
            }

            return columnsInfo;
        }

        internal static string[] GetColumnUnits(ITableDataPresenter tablePresenter, Collection<int> hiddenColumns)
        {
            // Sized for visible columns only, assuming every hidden index is a real, distinct
            // column; a hidden index outside the table makes the array too large and leaves
            // trailing entries null.
            string[] parameterUnits = new string[tablePresenter.Table.ColumnCount - hiddenColumns.Count];

            int k = 0;
            for (int i = 0; i < tablePresenter.Table.ColumnCount; i++)
            {
                if (!hiddenColumns.Contains(i))
                {
                    parameterUnits[k] = Persistent.Drivers.Utilities.Units.Tools.UnitToString(tablePresenter.GetColumnUnit(i));
                    ++k;
                }
            }

            return parameterUnits;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Clean assets relative to this class
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clean assets relative to this class
        /// </summary>
        /// <param name="cleanManaged">if <c>true</c> then dispose managed resources.</param>
        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                Builder.Dispose();
            }
        }

        #endregion
    }
}
