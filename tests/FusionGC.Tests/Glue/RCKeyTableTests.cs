/*
 * Checks that RCKeyTable exposes a TableParameter as row keys whose cells are found by column ID,
 * and that SetKeyValue writes another key's rows back into the wrapped table, growing or shrinking
 * it to the incoming row count. Table builds each table with a name column and a temperature
 * column, and Cell pulls one typed value out of a row key.
 */
namespace FusionGC.Tests.Glue
{
    using System.Linq;
    using Agilent.RapidControl.KeyValueInterfaces;
    using Persistent.Drivers.Libraries.RCnet;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Utilities.Units;
    using Xunit;

    public class RCKeyTableTests
    {
        /// <summary>
        /// The columns get the IDs "name" and "temp", which Cell looks up. Rows are added before
        /// any cell is set because SetValue writes by row index.
        /// </summary>
        private static TableParameter Table(params (string Name, double Temperature)[] rows)
        {
            var table = new TableParameter("peaks", "Peaks", 10);
            var name = new StringColumnParameter("name", "Name");
            var temperature = new NumericalColumnParameter<double>("temp", "Temperature", Unit.DegreeCelsius);
            table.AddColumn(name);
            table.AddColumn(temperature);
            table.AddRows(rows.Length);
            for (int i = 0; i < rows.Length; i++)
            {
                name.SetValue(i, rows[i].Name);
                temperature.SetValue(i, rows[i].Temperature);
            }

            return table;
        }

        private static T Cell<T>(IRCKeyValue row, string id) where T : IRCKeyValue
        {
            // Casts the row to a collection and takes the one entry with that ID. Single throws if
            // none or several match, and the cast to T throws if the cell has another type.
            return (T)((IRCKeyValueCollection)row).Entries.Single(e => e.ID == id);
        }

        [Fact]
        public void RowsAndCellsAreReadFromTheTable()
        {
            var key = new RCKeyTable(Table(("A", 40), ("B", 80)));

            Assert.Equal(2, key.Entries.Length);
            Assert.Equal("B", Cell<IRCKeyValueString>(key.Entries[1], "name").Value);
            Assert.Equal(80, Cell<IRCKeyValueDouble>(key.Entries[1], "temp").Value);
        }

        [Fact]
        public void SetKeyValueMakesTheTableMatchTheIncomingRows()
        {
            var table = Table(("A", 40), ("B", 80));
            var key = new RCKeyTable(table);
            var temperature = table.GetColumn<NumericalColumnParameter<double>>(1);

            key.SetKeyValue(new RCKeyTable(Table(("C", 120), ("D", 160), ("E", 200))));
            Assert.Equal(3, table.RowCount);
            Assert.Equal(160, temperature.GetValue(1));
            Assert.Equal(200, Cell<IRCKeyValueDouble>(key.Entries[2], "temp").Value);

            key.SetKeyValue(new RCKeyTable(Table(("F", 10))));
            Assert.Equal(1, table.RowCount);
            Assert.Equal(10, temperature.GetValue(0));
        }
    }
}
