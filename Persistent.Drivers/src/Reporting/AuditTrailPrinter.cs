namespace Persistent.Drivers.Reporting
{
    using System;
    using System.Linq;
    using Persistent.Drivers.Parameters.Extra;
    using Persistent.Drivers.Parameters.Physics;
    using Persistent.Drivers.Presenters;
    using Persistent.Drivers.Utilities.Units;

    /// <summary>
    ///  Class used to generate report about parameter modifications.
    /// </summary>
    public sealed class AuditTrailPrinter : IAuditTrailPrinter, IDisposable
    {
        /// <summary>
        /// Builder used for the report.
        /// </summary>
        private IAuditTrailPrinterBuilder mBuilder;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditTrailPrinter"/> class.
        /// </summary>
        /// <param name="builder">Print Builder.</param>
        public AuditTrailPrinter(IAuditTrailPrinterBuilder builder)
        {
            // Create report generation
            mBuilder = builder;
            // The builder's document is opened here, once per printer, so every later print call
            // writes into an already started document.
            mBuilder.StartDocument();
        }

        /// <summary>
        /// Gets the report that will be loaded into the database.
        /// </summary>
        public string Report
        {
            get
            {
                // Reading Report closes the document each time it is read; the text builder does
                // nothing on EndDocument, but another builder may, so read this once after all
                // changes are printed.
                mBuilder.EndDocument();
                return mBuilder.Report;
            }
        }

        #region IAuditTrailPrinterServices Members

        /// <summary>
        /// Check if there is any difference between parameters.
        /// </summary>
        /// <param name="zone">Zone associated with parameters.</param>
        /// <param name="oldParameter">Parameter in the first version of zone.</param>
        /// <param name="newParameter">Parameter in the following version of zone.</param>
        public void PrintAuditTrailIfParameterChanged(string zone, Parameters.BaseParameter oldParameter, Parameters.BaseParameter newParameter)
        {
            // The visitor carries the old parameter and dispatches on the new one's concrete type;
            // the old one must have the same identifier, the same parent identifier and a
            // compatible type, or the visit throws NotSupportedException.
            AuditTrailPrinterParameterVisitor visitor = new AuditTrailPrinterParameterVisitor(mBuilder, oldParameter, zone);
            newParameter.Accept(visitor);
        }

        /// <summary>
        /// Print the audit trail if the parameter have changed and use the specified unit when printing the physic parameter.
        /// </summary>
        /// <param name="zone">Zone associated with parameters.</param>
        /// <param name="oldParameter">Parameter in the first version of zone.</param>
        /// <param name="newParameter">Parameter in the following version of zone.</param>
        /// <param name="unit">Printing unit.</param>
        public void PrintAuditTrailIfPhysicParameterChangedWithSpecifiedUnit(string zone, PhysicParameter oldParameter, PhysicParameter newParameter, Unit unit)
        {
            // Both values are converted to the same unit and culture before comparing, so a change
            // that only differs in stored unit but prints the same text is not reported.
            string newParameterValue = newParameter.ConvertAsString(unit, System.Globalization.CultureInfo.CurrentCulture);
            string oldParameterValue = oldParameter.ConvertAsString(unit, System.Globalization.CultureInfo.CurrentCulture);
            // The comparison is on formatted text, so changes smaller than the printed precision
            // are not reported.
            if (newParameterValue != oldParameterValue)
            {
                mBuilder.PrintParameterChanged(zone, newParameter.Name, oldParameterValue, newParameterValue, Persistent.Drivers.Utilities.Units.Tools.UnitToString(unit));
            }
        }

        /// <summary>
        /// Print the audit trail if the parameter have been removed.
        /// </summary>
        /// <param name="zone">The zone associated with parameters.</param>
        /// <param name="oldParameter">The removed parameter.</param>
        public void PrintAuditTrailParameterRemoved(string zone, Persistent.Drivers.Parameters.BaseParameter oldParameter)
        {
            mBuilder.PrintParameterRemoved(zone, oldParameter.Name);
        }

        /// <summary>
        /// Print the audit trail if the parameter have been added.
        /// </summary>
        /// <param name="zone">The zone associated with parameters.</param>
        /// <param name="newParameter">The added parameter.</param>
        public void PrintAuditTrailParameterAdded(string zone, Persistent.Drivers.Parameters.BaseParameter newParameter)
        {
            // Only SingleParameter exposes a value; any other kind is reported with an empty
            // value, which makes the text builder choose the sentence without a value.
            Persistent.Drivers.Parameters.SingleParameter singleParameter = newParameter as Persistent.Drivers.Parameters.SingleParameter;

            // Some parameters does not have values (accepted factories, for example). For those parameters print only the name.
            string value = singleParameter != null ? singleParameter.ValueToString() : string.Empty;
            // The unit is always empty here, so an added parameter is never reported with a unit.
            mBuilder.PrintParameterAdded(zone, newParameter.Name, value, string.Empty);
        }

        /// <summary>
        /// Print the audit trail if the parameter have changed.
        /// </summary>
        /// <param name="zone">Zone associated with parameters.</param>
        /// <param name="oldParameter">Parameter in the first version of zone.</param>
        /// <param name="newParameter">Parameter in the following version of zone.</param>
        public void PrintAuditTrailIfTableParameterChanged(string zone, ITableDataPresenter oldParameter, ITableDataPresenter newParameter)
        {
            PrintAuditTrailIfTableChanged(mBuilder, zone, oldParameter, newParameter);
        }

        /// <summary>
        /// Print the audit trail if the parameter have changed.
        /// </summary>
        /// <param name="oldParameter">Parameter in the first version of zone.</param>
        /// <param name="newParameter">Parameter in the following version of zone.</param>
        public void PrintAuditTrailIfTableParameterChanged(ITableDataPresenter oldParameter, ITableDataPresenter newParameter)
        {
            // An empty zone makes the text builder pick the row sentences that do not mention a
            // zone.
            PrintAuditTrailIfTableChanged(mBuilder, string.Empty, oldParameter, newParameter);
        }

        #endregion

        #region private helpers

        /// <summary>
        /// Build a string containing all cells values in a given row.
        /// </summary>
        /// <param name="rowIndex">Index of the row to read.</param>
        /// <param name="newTable">Table to be read.</param>
        /// <returns>A string containing all cells values separated by a '|'. The first '|' is idempotent, all other are column separators.</returns>
        private static string GetRowStringValues(int rowIndex, ITableDataPresenter newTable)
        {
            // The row index is a displayed (sorted) position; cell values are read at the original
            // position when a sorting machine exists.
            int originalIndex = newTable.SortingMachine != null ? newTable.SortingMachine.SortedRowIndexesToOriginalIndexes(rowIndex) : rowIndex;

            // columnsUnit and columns only hold visible columns, so they are indexed by k, the
            // visible-column counter, not by j.
            string[] columnsUnit = Printer.GetColumnUnits(newTable, newTable.HiddenColumns);
            System.Collections.ObjectModel.Collection<ColumnHeaderInfo> columns = Printer.GetColumnsHeader(newTable, columnsUnit);

            string concatenatedRow = string.Empty;
            int k = 0;
            for (int j = 0; j < newTable.Table.ColumnCount; j++)
            {
                if (!newTable.HiddenColumns.Contains(j))
                {
                    if (string.IsNullOrEmpty(columnsUnit[k]))
                    {
                        // Each visible cell becomes "|Name=Value"; for example two cells give
                        // "|A=1|B=2 mm|" once the closing bar is added.
                        concatenatedRow += string.Format(System.Globalization.CultureInfo.InvariantCulture, "|{0}={1}", columns[k].Name, newTable.GetCellValue(j, originalIndex));
                    }
                    else
                    {
                        concatenatedRow += string.Format(System.Globalization.CultureInfo.InvariantCulture, "|{0}={1} {2}", columns[k].Name, newTable.GetCellValue(j, originalIndex), columnsUnit[k]);
                    }

                    ++k;
                }
            }

            // The closing bar makes every cell enclosed on both sides; an empty visible set still
            // yields "|".
            concatenatedRow += "|";

            return concatenatedRow;
        }

        /// <summary>
        /// Compare all cells of two rows.
        /// </summary>
        /// <param name="rowIndex">Row index.</param>
        /// <param name="oldTable">Original table.</param>
        /// <param name="newTable">Updated table.</param>
        /// <returns><c>true</c> if each cell of the current row index are identical, <c>false</c> otherwise.</returns>
        private static bool CompareRow(int rowIndex, ITableDataPresenter oldTable, ITableDataPresenter newTable)
        {
            // Get the original index of the sorting table if any
            int originalIndexOld = oldTable.SortingMachine != null ? oldTable.SortingMachine.SortedRowIndexesToOriginalIndexes(rowIndex) : rowIndex;
            // Each table maps the same displayed position through its own sorting, so rows are
            // compared as they appear, not as they are stored.
            int originalIndexNew = newTable.SortingMachine != null ? newTable.SortingMachine.SortedRowIndexesToOriginalIndexes(rowIndex) : rowIndex;

            // The wider column count is walked, so a column present in only one table is still
            // read from both.
            int columnCount = System.Math.Max(oldTable.Table.ColumnCount, newTable.Table.ColumnCount);

            ////If a hidden column is different between the two tables
            if (oldTable.HiddenColumns.Intersect(newTable.HiddenColumns).Count() != oldTable.HiddenColumns.Count)
            {
                // A row is reported changed whenever the old table's hidden columns are not all
                // hidden in the new one, whatever the cell values are.
                return false;
            }

            // Run through all cells to check if one of them is different
            for (int i = 0; i < columnCount; i++)
            {
                // Columns hidden in the old table are skipped; cell strings are compared by value
                // with the string operator.
                if (!oldTable.HiddenColumns.Contains(i)
                    && oldTable.GetCellValue(i, originalIndexOld) != newTable.GetCellValue(i, originalIndexNew))
                {
                    return false;
                }
            }

            // No difference found
            return true;
        }

        /// <summary>
        /// Check rows added and generates corresponding audit trail's lines.
        /// </summary>
        /// <param name="oldTable">Original table.</param>
        /// <param name="newTable">Updated table.</param>
        /// <param name="zone">Zone associated with tables.</param>
        private static void CheckRowAdded(IAuditTrailPrinterBuilder builder, string zone, ITableDataPresenter oldTable, ITableDataPresenter newTable, int rowCountDelta)
        {
            // With rowCountDelta 1, old count 4 and new count 6, rows 3 and 4 are reported as
            // added, shown as rows 4 and 5.
            if (oldTable.Table.RowCount < newTable.Table.RowCount)
            {
                for (int i = oldTable.Table.RowCount - rowCountDelta; i < newTable.Table.RowCount - rowCountDelta; ++i)
                {
                    // Row numbers in the report are one-based; the name printed is always the old
                    // table's display name.
                    builder.PrintTableRowAdded(i + 1, oldTable.TableDisplayName, zone, GetRowStringValues(i, newTable));
                }
            }
        }

        private static void CheckRowDeleted(IAuditTrailPrinterBuilder builder, string zone, ITableDataPresenter oldTable, ITableDataPresenter newTable, int rowCountDelta)
        {
            // With rowCountDelta 1, old count 6 and new count 4, rows 3 and 4 are reported as
            // removed, shown as rows 4 and 5.
            if (oldTable.Table.RowCount > newTable.Table.RowCount)
            {
                for (int i = newTable.Table.RowCount - rowCountDelta; i < oldTable.Table.RowCount - rowCountDelta; ++i)
                {
                    builder.PrintTableRowRemoved(i + 1, oldTable.TableDisplayName, zone);
                }
            }
        }

        /// <summary>
        /// Check row changed and generates corresponding audit trail's lines.
        /// </summary>
        /// <param name="oldTable">Original table.</param>
        /// <param name="newTable">Updated table.</param>
        /// <param name="zone">Zone associated with tables.</param>
        private static void CheckRowChanged(IAuditTrailPrinterBuilder builder, string zone, ITableDataPresenter oldTable, ITableDataPresenter newTable, int rowCountDelta)
        {
            // Only rows present in both tables are compared; the last rowCountDelta rows of each
            // are never compared. For counts 5 and 7 with delta 1, rows 0 to 3 are compared.
            int n = Math.Min(oldTable.Table.RowCount - rowCountDelta, newTable.Table.RowCount - rowCountDelta);
            for (int i = 0; i < n; ++i)
            {
                if (!CompareRow(i, oldTable, newTable))
                {
                    builder.PrintTableRowChanged(i + 1, oldTable.TableDisplayName, zone, GetRowStringValues(i, oldTable), GetRowStringValues(i, newTable));
                }
            }
        }

        /// <summary>
        /// Check if a ramped program has changed.
        /// </summary>
        /// <param name="zone">Zone associated with tables.</param>
        /// <param name="oldTable">Original table.</param>
        /// <param name="newTable">Updated table.</param>
        internal static void PrintAuditTrailIfTableChanged(IAuditTrailPrinterBuilder builder, string zone, ITableDataPresenter oldTable, ITableDataPresenter newTable)
        {
            // Update description builder if needed
            oldTable.UpdateSortingMachineIfNecessary();
            // Both sortings are refreshed before any row index is mapped, since every helper below
            // reads through SortingMachine.
            newTable.UpdateSortingMachineIfNecessary();

            // Hack for the Ramped Edit as we have an extra line for usage. To be removed in future releases
            int rowCountDelta = 0;
            if (oldTable.Table is RampedProgramParameter)
            {
                // For RampedProgramParameter tables the final row is left out of changed, added
                // and removed checks.
                rowCountDelta = 1;
            }

            // Check if a line have changed
            CheckRowChanged(builder, zone, oldTable, newTable, rowCountDelta);

            // Check if a line have been deleted
            CheckRowDeleted(builder, zone, oldTable, newTable, rowCountDelta);

            // Check if a line have been added
            CheckRowAdded(builder, zone, oldTable, newTable, rowCountDelta);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Clean assets relative to this class
        /// </summary>
        public void Dispose()
        {
            // The builder passed to the constructor is disposed here, so it must not be shared
            // with another printer.
            mBuilder.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// Helper class which allow to visit signle parameter.
    /// </summary>
    internal class AuditTrailPrinterParameterVisitor : Persistent.Drivers.Parameters.IParameterVisitor
    {
        private IAuditTrailPrinterBuilder mBuilder;
        private Persistent.Drivers.Parameters.BaseParameter mOldParameter;
        private string mZone;

        public AuditTrailPrinterParameterVisitor(IAuditTrailPrinterBuilder builder, Persistent.Drivers.Parameters.BaseParameter oldParameter, string zone)
        {
            mBuilder = builder;
            mOldParameter = oldParameter;
            mZone = zone;
        }

        private static string GetParentIdentifier(Persistent.Drivers.Parameters.BaseParameter parameter)
        {
            if (parameter.Parent != null)
            {
                return parameter.Parent.Identifier;
            }

            return string.Empty;
        }

        private T ConvertOldParameter<T>(Persistent.Drivers.Parameters.BaseParameter newParameter) where T : class
        {
            // Parameters are matched by their own identifier and their parent's identifier, a
            // missing parent counting as an empty identifier.
            if (mOldParameter.Identifier == newParameter.Identifier  &&  GetParentIdentifier(mOldParameter) == GetParentIdentifier(newParameter))
            {
                T oldParameter = mOldParameter as T;

                if (oldParameter != null)
                {
                    return oldParameter;
                }
            }

            // Thrown both when identity differs and when the old parameter is not of the requested
            // type.
            throw new System.NotSupportedException();
        }

        #region IParameterVisitor Members

        public void Visit<T>(Persistent.Drivers.Parameters.ParameterList<T> parameterList) where T : Persistent.Drivers.Parameters.BaseParameter
        {
            // Lists are not compared by this visitor; passing one throws.
            throw new NotSupportedException();
        }

        public void Visit(Persistent.Drivers.Parameters.TableParameter parameter)
        {
            Persistent.Drivers.Parameters.TableParameter oldParameter = ConvertOldParameter<Persistent.Drivers.Parameters.TableParameter>(parameter);

            // Tables are compared without a sorting machine, in stored row order, with the
            // presenter's default hidden columns.
            AuditTrailPrinter.PrintAuditTrailIfTableChanged(mBuilder,
                                                            mZone,
                                                            new TableDataPresenter(oldParameter, null),
                                                            new TableDataPresenter(parameter, null)
                                                           );
        }

        public void Visit(Persistent.Drivers.Parameters.EnumParameter parameter)
        {
            Persistent.Drivers.Parameters.EnumParameter oldParameter = ConvertOldParameter<Persistent.Drivers.Parameters.EnumParameter>(parameter);

            if (oldParameter.ValueToString() != parameter.ValueToString())
            {
                mBuilder.PrintParameterChanged(mZone, parameter.Name, oldParameter.ValueToString(), parameter.ValueToString(), parameter.UnitToString());
            }
        }

        public void Visit(Persistent.Drivers.Parameters.StringParameter parameter)
        {
            Persistent.Drivers.Parameters.StringParameter oldParameter = ConvertOldParameter<Persistent.Drivers.Parameters.StringParameter>(parameter);

            if (oldParameter.ValueToString() != parameter.ValueToString())
            {
                // String and boolean changes are reported without a unit.
                mBuilder.PrintParameterChanged(mZone, parameter.Name, oldParameter.ValueToString(), parameter.ValueToString(), string.Empty);
            }
        }

        public void Visit<T>(Persistent.Drivers.Parameters.NumericalParameter<T> parameter) where T : IConvertible, IComparable
        {
            Persistent.Drivers.Parameters.NumericalParameter<T> oldParameter = ConvertOldParameter<Persistent.Drivers.Parameters.NumericalParameter<T>>(parameter);

            if (oldParameter.ValueToString() != parameter.ValueToString())
            {
                mBuilder.PrintParameterChanged(mZone, parameter.Name, oldParameter.ValueToString(), parameter.ValueToString(), parameter.UnitToString());
            }
        }

        public void Visit(Persistent.Drivers.Parameters.BooleanParameter parameter)
        {
            Persistent.Drivers.Parameters.BooleanParameter oldParameter = ConvertOldParameter<Persistent.Drivers.Parameters.BooleanParameter>(parameter);

            if (oldParameter.ValueToString() != parameter.ValueToString())
            {
                mBuilder.PrintParameterChanged(mZone, parameter.Name, oldParameter.ValueToString(), parameter.ValueToString(), string.Empty);
            }
        }

        public void Visit(Persistent.Drivers.Parameters.ContainerParameter parameterCollection)
        {
            // Containers are not compared by this visitor; passing one throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
