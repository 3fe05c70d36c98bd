/*
 * Builds a plain-text report in a StringBuilder from builder calls made in document order: a title
 * underlined with '=', then sections and tables titled and underlined with '-', and parameter
 * lines made of a left-aligned name and a right-aligned value. SectionDepth sets a one-space
 * indent per level and narrows the name column, so start and end calls must be balanced.
 * mLastLineIsEmpty records whether the text already ends with a closing line break, which stops
 * section starts and ends from stacking blank lines. Tables are drawn either as bordered grids,
 * whose column widths come from the header and are reused by cells and footer, or as indented
 * name/value lines. All widths come from Tools.CalculateWidth, so double-width characters count as
 * two columns.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

namespace Persistent.Drivers.Reporting
{
    /// <summary>
    /// Builder to create report in texte format Printer instead of XmlPrinter.
    /// </summary>
    public class TextPrinterBuilder : IPrinterBuilder
    {
        #region Attributes

        /// <summary>
        /// A single space used both for indentation (one per depth level) and for padding fields.
        /// </summary>
        private const char TABULATOR = ' ';

        private StringBuilder mText;
        /// <summary>
        /// Set to true only by PrintEndSection and PrintEndTable after they close the last line;
        /// start calls then write one leading break instead of two.
        /// </summary>
        private bool mLastLineIsEmpty;
        /// <summary>
        /// The horizontal border built by PrintHeader and redrawn by PrintFooter, so a table's
        /// footer reuses the border of the last header printed.
        /// </summary>
        private string mTopLine;
        /// <summary>
        /// Fixed at construction; every table call branches on it to draw a grid (TextTable) or
        /// name/value lines (TextOnly).
        /// </summary>
        private TablePrintTxtMode mTableMode;

        internal enum TextAlignment
        {
            Left,
            Right
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TextPrinterBuilder"/> class.
        /// </summary>
        public TextPrinterBuilder() : this(TablePrintTxtMode.TextTable)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextPrinterBuilder"/> class.
        /// </summary>
        /// <param name="tableMode">The displaying mode of tables.</param>
        public TextPrinterBuilder(TablePrintTxtMode tableMode)
        {
            mTableMode = tableMode;
            mText = new StringBuilder();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raised by PrintStartSection and, in TextOnly mode, by PrintStartTable; lowered by the
        /// matching end calls.
        /// </summary>
        private int SectionDepth
        {
            get;
            set;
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
            // Example: display name "Pump" and type "LC" give "Pump (LC)", underlined with nine
            // '=' characters.
            string moduleDisplayNameType = moduleDisplayName + TABULATOR + "(" + moduleType + ")";
            string underline = new string('=', Tools.CalculateWidth(moduleDisplayNameType));

            mText.AppendLine(moduleDisplayNameType);
            mText.AppendLine(underline);
            mLastLineIsEmpty = false;
        }

        /// <summary>
        /// Stop document and stop print collected items.
        /// </summary>
        public void EndDocument()
        {
            // Only appends a final line break; the text is read through Report.
            mText.AppendLine();
            mLastLineIsEmpty = false;
        }

        /// <summary>
        /// Print parameter and value and add it to our list.
        /// </summary>
        /// <param name="identifier">The parameter identifier.</param>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The parameter value.</param>
        /// <param name="unit">The parameter unit.</param>
        public void PrintParameter(string identifier, string name, string value, string unit)
        {
            // The identifier plays no part in the text output.
            FormatToText(name, value, unit);
        }

        /// <summary>
        /// Get the Report.
        /// </summary>
        public string Report => mText.ToString();

        /// <summary>
        /// Print a start section.
        /// </summary>
        /// <param name="identifier">The parameter identifier.</param>
        /// <param name="name">The parameter name.</param>
        public void PrintStartSection(string identifier, string name)
        {
            // Guarantees one blank line above the title: two breaks are written when the previous
            // output did not end with a closing break, one when it did.
            if (!mLastLineIsEmpty)
            {
                mText.AppendLine();
            }

            mText.AppendLine();
            mText.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}", AppendIndentation(), name);
            mText.AppendLine();
            // Title and underline are indented at the current depth before the depth is raised, so
            // contents sit one space deeper than their title.
            mText.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}", AppendIndentation(), new string('-', Tools.CalculateWidth(name)));
            SectionDepth++;

            mLastLineIsEmpty = false;
        }

        /// <summary>
        /// Print end section.
        /// </summary>
        public void PrintEndSection()
        {
            // Only the first of several consecutive ends writes a break, since the flag stays true
            // while nested sections unwind.
            if (!mLastLineIsEmpty)
            {
                mText.AppendLine();
                mLastLineIsEmpty = true;
            }

            SectionDepth--;
        }

        /// <summary>
        /// A start table with columnsHeader.
        /// </summary>
        /// <param name="identifier">The parameter identifier.</param>
        /// <param name="name">The parameter name.</param>
        /// <param name="columnsHeader"> list of columns header object.</param>
        public void PrintStartTable(string identifier, string name, Collection<ColumnHeaderInfo> columnsHeader)
        {
            if (!mLastLineIsEmpty)
            {
                mText.AppendLine();
            }

            mText.AppendLine();
            mText.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}", AppendIndentation(), name);
            mText.AppendLine();
            mText.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}", AppendIndentation(), new string('-', Tools.CalculateWidth(name)));

            // TextTable draws the grid header now; TextOnly instead deepens the indent so cells
            // print as parameter lines, undone in PrintEndTable.
            if (mTableMode == TablePrintTxtMode.TextTable)
            {
                mText.AppendLine();

                mLastLineIsEmpty = false;
                PrintHeader(columnsHeader);
            }
            else
            {
                SectionDepth++;
            }
        }

        /// <summary>
        /// Adds a row of nulls sized to the column count only when the index reaches past the rows
        /// built so far, so the row count ends up equal to the tallest column header.
        /// </summary>
        private static void AddRowIfNecessary(Collection<string[]> headerRows, int rowIndex, int columnCount)
        {
            if (rowIndex >= headerRows.Count)
            {
                // Need to add a row
                headerRows.Add(new string[columnCount]);
            }
        }

        /// <summary>
        /// Splits each column name on spaces and stacks one word per row, then puts the bracketed
        /// unit on the row after the last word. LargestCellText of each column is widened in place
        /// to its widest word or unit, and that text later sets the column width for header, border
        /// and cells. Example: "Flow rate" with unit "ml" next to "Temp" gives rows [Flow, Temp],
        /// [rate, null], [(ml), null].
        /// </summary>
        private static ReadOnlyCollection<string[]> BuildHeaderRows(ref Collection<ColumnHeaderInfo> columnsHeader)
        {
            var headerRows = new Collection<string[]>();

            for (int columnIndex = 0; columnIndex < columnsHeader.Count; columnIndex++)
            {
                int columnSize = Tools.CalculateWidth(columnsHeader[columnIndex].LargestCellText);  // Get the size of the largest Cell.

                string[] splittedHeaderName = columnsHeader[columnIndex].Name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // Add columnName name in header
                int rowIndex = 0;
                foreach (string namePart in splittedHeaderName)
                {
                    AddRowIfNecessary(headerRows, rowIndex, columnsHeader.Count);
                    headerRows[rowIndex][columnIndex] = namePart;

                    int nameSize = Tools.CalculateWidth(namePart);

                    if (nameSize > columnSize)
                    {
                        columnSize = nameSize;
                        columnsHeader[columnIndex].LargestCellText = namePart;
                    }

                    ++rowIndex;
                }

                if (!string.IsNullOrEmpty(columnsHeader[columnIndex].Unit))
                {
                    // Add columnName unit to header
                    int unitSize = SetBracketsToUnitAndCalculateWidth(columnsHeader[columnIndex]);

                    if (unitSize > columnSize)
                    {
                        columnSize = unitSize;
                        columnsHeader[columnIndex].LargestCellText = columnsHeader[columnIndex].Unit;
                    }

                    AddRowIfNecessary(headerRows, rowIndex, columnsHeader.Count);
                    headerRows[rowIndex][columnIndex] = columnsHeader[columnIndex].Unit;
                }
            }

            return new ReadOnlyCollection<string[]>(headerRows);
        }

        /// <summary>
        /// Lays a line out as two fields of nominally 30 columns each: the name plus colon, padded
        /// to 30 minus the depth, and the value with its unit, right-aligned in 30. A wide name
        /// takes columns from the value field and a wide value takes them from the name field, so
        /// the line stays 60 columns wide while only one of them overflows.
        /// </summary>
        private void FormatToText(string name, string value, string unit)
        {
            // The break comes before the text, so each line is closed by whatever is written next.
            mText.AppendLine();

            string valueWithUnit = value;
            if (!string.IsNullOrEmpty(unit))
            {
                valueWithUnit += " " + unit;
            }

            int lengthValue1 = 30;
            int lengthParameter1 = 30 - SectionDepth;

            // Example at depth 2: a 40-column "name:" exceeds 28, so the value field becomes 30 -
            // (40 + 2 - 30) = 18 and the line is 2 + 40 + 18 = 60 columns.
            int lengthParameter2 = Tools.CalculateWidth(name + ":");
            if (lengthParameter2 > 30 - SectionDepth)
            {
                lengthValue1 -= lengthParameter2 + SectionDepth - 30;
                lengthParameter1 = lengthParameter2;
            }

            int lengthValue2 = Tools.CalculateWidth(valueWithUnit);
            // Example: a 35-column value makes the name field 5 columns narrower and the value
            // field 35 wide.
            if (lengthValue2 >= 30)
            {
                lengthParameter1 -= lengthValue2 - 30;
                lengthValue1 = lengthValue2;
            }

            mText.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}{2}", AppendIndentation(), FormatAlignedText(name + ":", lengthParameter1, TextAlignment.Left), FormatAlignedText(valueWithUnit, lengthValue1, TextAlignment.Right));
        }

        private string AppendIndentation()
        {
            string indent = new string(TABULATOR, SectionDepth);
            return string.Format(CultureInfo.CurrentCulture, "{0}", indent);
        }

        /// <summary>
        /// Pads up to the width and never truncates; text wider than the width comes back unpadded.
        /// </summary>
        private static string FormatAlignedText(string text, int width, TextAlignment alignement)
        {
            int nbWhiteSpaceToAdd = width - Tools.CalculateWidth(text);
            if (nbWhiteSpaceToAdd < 0)
            {
                nbWhiteSpaceToAdd = 0;
            }

            string whiteSpace = new string(TABULATOR, nbWhiteSpaceToAdd);

            if (alignement == TextAlignment.Right)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}{1}", whiteSpace, text);
            }

            return string.Format(CultureInfo.CurrentCulture, "{0}{1}", text, whiteSpace);
        }

        internal void PrintFooter()
        {
            // In TextOnly mode no grid was drawn, so no border is added.
            if (mTableMode == TablePrintTxtMode.TextTable)
            {
                mText.AppendLine();
                mText.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}", AppendIndentation(), mTopLine);
            }
        }

        internal void PrintHeader(Collection<ColumnHeaderInfo> columnsHeader)
        {
            ReadOnlyCollection<string[]> headerRows = BuildHeaderRows(ref columnsHeader);

            // Calcul Header.
            mTopLine = "-";
            foreach (ColumnHeaderInfo columnHeader in columnsHeader)
            {
                int largestCellSize = Tools.CalculateWidth(columnHeader.LargestCellText);
                mTopLine += new string('-', largestCellSize + 1);
            }

            // Add top line.
            mText.AppendLine();
            mText.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}", AppendIndentation(), mTopLine);

            // Add columnName title.
            foreach (string[] headerRow in headerRows)
            {
                string lineTop = "|";
                for (int columnIndex = 0; columnIndex < columnsHeader.Count; columnIndex++)
                {
                    // For all columnName.
                    int largestCellSize = Tools.CalculateWidth(columnsHeader[columnIndex].LargestCellText);

                    if (!string.IsNullOrEmpty(headerRow[columnIndex]))
                    {
                        // Center the columnName name.
                        int nameSize = Tools.CalculateWidth(headerRow[columnIndex]);
                        // Centers the word, putting an odd extra space after it: width 6 and word
                        // width 3 give 1 space before and 2 after.
                        int sizeFirstTabBeforeName = (largestCellSize - nameSize) / 2;
                        int sizeSecondTabAfterName = largestCellSize - nameSize - sizeFirstTabBeforeName;
                        lineTop += new string(' ', sizeFirstTabBeforeName) + headerRow[columnIndex] + new string(' ', sizeSecondTabAfterName) + "|";
                    }
                    else
                    {
                        // Columns whose names have fewer words get blank cells of full width on
                        // the lower header rows.
                        lineTop += new string(' ', largestCellSize) + "|";
                    }
                }

                mText.AppendLine();
                mText.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}", AppendIndentation(), lineTop);
            }

            mText.AppendLine();
            mText.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}", AppendIndentation(), mTopLine);
        }

        /// <summary>
        /// Mutates the header's Unit so that the header row and width check see the bracketed form;
        /// an empty unit is left as it is and measures zero.
        /// </summary>
        private static int SetBracketsToUnitAndCalculateWidth(ColumnHeaderInfo columnHeader)
        {
            if(!string.IsNullOrEmpty(columnHeader.Unit))
            {
                columnHeader.Unit = "(" + columnHeader.Unit + ")";
                return Tools.CalculateWidth(columnHeader.Unit);
            }
            return 0;
        }

        /// <summary>
        /// {inheritdoc }
        /// </summary>
        public void PrintEndTable()
        {
            // The trailing break sets mLastLineIsEmpty, so a following section or table adds only
            // one more blank line.
            PrintFooter();
            mText.AppendLine();
            mLastLineIsEmpty = true;

            if (mTableMode == TablePrintTxtMode.TextOnly)
            {
                // Undoes the depth increase that PrintStartTable made in TextOnly mode.
                SectionDepth--;
            }
        }

        /// <summary>
        /// {inheritdoc }
        /// </summary>
        /// <param name="index">row index.</param>
        public void PrintStartRow(int index)
        {
            if (mTableMode == TablePrintTxtMode.TextTable)
            {
                mText.AppendLine();
                // Opens each grid row with the indent and the left '|'; every cell then appends
                // its own right '|'.
                mText.AppendFormat(CultureInfo.CurrentCulture, "{0}|", AppendIndentation());
            }
            else
            {
                // In TextOnly mode this leaves a blank line between rows, since each cell starts
                // its own new line.
                mText.AppendLine();
            }
        }

        /// <summary>
        /// {inheritdoc }
        /// </summary>
        public void PrintEndRow()
        {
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
            if (mTableMode == TablePrintTxtMode.TextTable)
            {
                int valueSize = Tools.CalculateWidth(value);
                int columnSize = Tools.CalculateWidth(columnHeaderInfo.LargestCellText);
                // Centers the value in the column's LargestCellText width, with any odd space
                // placed after the value, as in the header.
                int sizeFirstTabBeforeValue = (columnSize - valueSize) / 2;
                int sizeSecondTabAfterValue = columnSize - valueSize - sizeFirstTabBeforeValue;
                string cell = new string(' ', sizeFirstTabBeforeValue) + value + new string(' ', sizeSecondTabAfterValue) + "|";

                mText.AppendFormat(CultureInfo.CurrentCulture, "{0}", cell);
            }
            else
            {
                // A cell with no value prints its name alone on a new line; otherwise the unit is
                // bracketed into the name field and the value is right-aligned with no separate
                // unit.
                if (string.IsNullOrEmpty(value))
                {
                    mText.AppendLine();
                    mText.AppendFormat(CultureInfo.CurrentCulture, "{0}{1}", AppendIndentation(), name);
                }
                else
                {
                    if (string.IsNullOrEmpty(unit))
                    {
                        FormatToText(string.Format(CultureInfo.CurrentCulture, "{0}", name), value, string.Empty);
                    }
                    else
                    {
                        FormatToText(string.Format(CultureInfo.CurrentCulture, "{0} ({1})", name, unit), value, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose(bool) has an empty body here, so disposing releases nothing and only
            // suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="cleanManaged">Enables to differentiate managed and unmanaged disposal.</param>
        protected virtual void Dispose(bool cleanManaged)
        {
        }

        #endregion
    }
}
