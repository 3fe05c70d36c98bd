/*
 * Tests the parameter framework using a container that holds one parameter of each kind and a
 * five-column table. A filled container is serialized to XML, checked against the schema, and read
 * back into a fresh container, where every value and every empty table cell must match. Other
 * tests cover several cases. Hand-written XML that the serializer would not produce must fail with
 * a single InvalidXml error. Out-of-bounds values must be refused or truncated, unit strings must
 * map back to units, and pressure bounds must convert between units. Each test builds its own
 * Configuration, so the tests share no state.
 */
namespace FusionGC.Tests.Framework
{
    using System.Globalization;
    using System.Linq;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Parameters.Exceptions;
    using Persistent.Drivers.Parameters.Physics;
    using Persistent.Drivers.Utilities;
    using Persistent.Drivers.Utilities.Units;
    using Xunit;

    public class ParametersTests
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so Table already exists when its
        /// columns are added. Add registers the six parameters under the identifier
        /// "Configuration", which the hand-written XML in the theory also uses.
        /// </summary>
        class Configuration : ContainerParameter
        {
            public StringParameter Name = new StringParameter("Name", "Name", "GC 1");
            /// <summary>
            /// The default of 90 and the maximum of 140 are both relied on by
            /// OutOfBoundsValueIsRefusedOrTruncated.
            /// </summary>
            public NumericalParameter<int> Temperature = new NumericalParameter<int>("Temperature", "Temperature", 90, new Bounds<int>(20, 140), Unit.DegreeCelsius);
            public EnumParameter Mode = new EnumParameter("Mode", "Mode", Unit.None, new[] { "Split", "Splitless" }, 0);
            public BooleanParameter Enabled = new BooleanParameter("Enabled", "Enabled", false);
            public PressureParameter Pressure = new PressureParameter("Pressure", "Pressure", 30d, new Bounds<double>(10d, 50d), Unit.PSI, 1);
            public TableParameter Table = new TableParameter("Table", "Table", 5);

            public Configuration() : base("Configuration", "Configuration")
            {
                // Column order matters: Filled and the round-trip test reach the columns by index,
                // 0 to 4, in exactly this order.
                Table.AddColumn(new NumericalColumnParameter<double>("Time", "Time", new Bounds<double>(0d, 60d), Unit.Minutes, 2));
                Table.AddColumn(new StringColumnParameter("Label", "Label"));
                Table.AddColumn(new BooleanColumnParameter("On", "On"));
                Table.AddColumn(new EnumColumnParameter("Kind", "Kind", Unit.None, new[] { "A", "B" }));
                // This column has null bounds, so Filled can store -3.5 in it without an
                // exception.
                Table.AddColumn(new PressureColumnParameter("P", "P", null, Unit.KPascal, 1));
                Add(Name, Temperature, Mode, Enabled, Pressure, Table);
            }
        }

        /// <summary>
        /// Name holds &lt;, &gt;, &amp; and quotes, so the round trip also tests XML escaping. In
        /// the two table rows, only column 0 is set in both rows. Columns 1, 3 and 4 are set in one
        /// row and column 2 in the other, so emptiness must survive as well as values. The value
        /// 1E-05 checks a small number that may be written in exponent form.
        /// </summary>
        static Configuration Filled()
        {
            var c = new Configuration();
            c.Name.Value = "GC <2> & \"3\"";
            c.Temperature.Value = 125;
            c.Mode.Value = 1;
            c.Enabled.Value = true;
            c.Pressure.Value = 42.5;
            c.Table.AddRows(2);
            c.Table.GetColumn<NumericalColumnParameter<double>>(0).SetValue(0, 1.25);
            c.Table.GetColumn<NumericalColumnParameter<double>>(0).SetValue(1, 1E-05);
            c.Table.GetColumn<StringColumnParameter>(1).SetValue(0, "first");
            c.Table.GetColumn<BooleanColumnParameter>(2).SetValue(1, true);
            c.Table.GetColumn<EnumColumnParameter>(3).SetValue(0, 1);
            c.Table.GetColumn<PressureColumnParameter>(4).SetValue(1, -3.5);
            return c;
        }

        [Fact]
        public void ContainerSerialisesToValidXmlAndReadsBackEqual()
        {
            var source = Filled();
            // The produced XML is first checked on its own for schema validity. Then it is
            // deserialized with the same version, 3, into a fresh container.
            string xml = XmlSerialization.Serialize(source, 3);
            using (var deserialization = new XmlDeserialization(xml))
            {
                Assert.True(deserialization.IsXmlValid, deserialization.ValidityErrors);
            }

            var target = new Configuration();
            DeserializationErrorCollection errors;
            // The raw error report becomes the assertion message, so a failure shows why
            // deserialization was refused.
            Assert.True(XmlDeserialization.Deserialize(xml, target, 3u, out errors), errors.BuildRawErrorReport());

            Assert.Equal(source.Name.Value, target.Name.Value);
            Assert.Equal(125, target.Temperature.Value);
            Assert.Equal(1, target.Mode.Value);
            Assert.True(target.Enabled.Value);
            Assert.Equal(42.5, target.Pressure.Value);
            Assert.Equal(2, target.Table.RowCount);
            // Compares all 5 x 2 cells, both for emptiness and for the boxed value. Assert.Equal
            // on objects uses Equals, so the cell type must match as well as the number.
            for (int column = 0; column < 5; column++)
            {
                for (int row = 0; row < 2; row++)
                {
                    Assert.Equal(source.Table[column].IsEmpty(row), target.Table[column].IsEmpty(row));
                    Assert.Equal(source.Table[column].GetValueAsObject(row), target.Table[column].GetValueAsObject(row));
                }
            }
        }

        /// <summary>
        /// Each snippet is wrapped in a root and a Configuration container. The cases are: a
        /// boolean written as 1, a decimal comma, an enum with a plus sign, a missing identifier, a
        /// table declaring only one column, and an unknown element name.
        /// </summary>
        [Theory]
        [InlineData("<Boolean identifier=\"Enabled\">1</Boolean>")]
        [InlineData("<Numerical identifier=\"Temperature\">1,5</Numerical>")]
        [InlineData("<Enum identifier=\"Mode\">+1</Enum>")]
        [InlineData("<String>no identifier</String>")]
        [InlineData("<Table identifier=\"Table\" column_count=\"1\" row_count=\"1\"><StringColumn identifier=\"Label\"><Cell>x</Cell></StringColumn></Table>")]
        [InlineData("<Unknown identifier=\"Name\" />")]
        public void SchemaRefusesWhatTheSerializerNeverWrites(string parameter)
        {
            string xml = "<Root parameters_version=\"1\" driver_parameters_version=\"3\"><Container identifier=\"Configuration\">" + parameter + "</Container></Root>";
            DeserializationErrorCollection errors;

            // errors.Single() throws when there are zero or several errors, so this also proves
            // exactly one error is reported.
            Assert.False(XmlDeserialization.Deserialize(xml, new Configuration(), out errors));
            Assert.Equal(DeserializationErrorType.InvalidXml, errors.Single().Error);
        }

        [Fact]
        public void OutOfBoundsValueIsRefusedOrTruncated()
        {
            var configuration = new Configuration();
            // 141 is one above the maximum of 140. The assignment throws, the exception carries
            // the parameter name, and the value stays at 90.
            var exception = Assert.Throws<OutOfBoundsException<int>>(() => configuration.Temperature.Value = 141);
            Assert.Equal("Temperature", exception.ParameterName);
            Assert.Equal(90, configuration.Temperature.Value);

            // Replacing the element text >90< with >300< affects only the temperature, because no
            // other serialized value in the default Configuration is 90.
            string xml = XmlSerialization.Serialize(configuration, 3).Replace(">90<", ">300<");
            DeserializationErrorCollection errors;
            // Without the truncation flag, deserialization fails with one ParameterOutOfBound
            // error and leaves the value untouched.
            Assert.False(XmlDeserialization.Deserialize(xml, configuration, out errors));
            Assert.Equal(DeserializationErrorType.ParameterOutOfBound, errors.Single().Error);
            Assert.Equal(90, configuration.Temperature.Value);

            // With the trailing true, the same XML is accepted and 300 is clamped to the maximum:
            // 300 becomes 140.
            Assert.True(XmlDeserialization.Deserialize(xml, configuration, out errors, true));
            Assert.Equal(140, configuration.Temperature.Value);

            // A cell can only be set in an existing row, hence AddRow before SetValue. A value of
            // 20 is above the column's maximum of 10.
            var times = new TableParameter("Times", "Times", 1);
            var time = new TimeColumnParameter("T", "T", new Bounds<double>(0d, 10d), Unit.Minutes, 2);
            times.AddColumn(time);
            times.AddRow();
            Assert.Throws<OutOfBoundsException<double>>(() => time.SetValue(0, 20d));
        }

        [Fact]
        public void UnitStringsMapBackToUnitsAndAWrongOneIsRefused()
        {
            // "kPa" maps to KPascal, and UnitToString followed by StringToUnit gives back Counts.
            // An unknown string throws with that string in the message, and a pressure parameter
            // refuses a time unit at construction.
            Assert.Equal(Unit.KPascal, Tools.StringToUnit("kPa"));
            Assert.Equal(Unit.Counts, Tools.StringToUnit(Unit.Counts.UnitToString()));
            var exception = Assert.Throws<InvalidUnitStringException>(() => Tools.StringToUnit("furlong"));
            Assert.Contains("furlong", exception.Message);
            Assert.Throws<InvalidUnitException>(() => new PressureParameter("P", "P", 1d, null, Unit.Seconds, 0));
        }

        [Fact]
        public void PhysicValueIsShownWithinBoundsRoundedInwardInTheTargetUnit()
        {
            // At 1 psi = 6.894757 kPa, the bounds 10 to 50 PSI become 68.95 to 344.74 kPa. With
            // zero decimals they are rounded inward, to 69 and 344. The value of 50 PSI is shown
            // as 344, not 345, so the shown value stays inside the shown bounds.
            var pressure = new PressureParameter("P", "P", 50d, new Bounds<double>(10d, 50d), Unit.PSI, 0);

            Bounds<double> bounds = pressure.ConvertBounds(Unit.KPascal);
            Assert.Equal(69d, bounds.Min);
            Assert.Equal(344d, bounds.Max);
            Assert.Equal("344", pressure.ConvertAsString(Unit.KPascal, CultureInfo.InvariantCulture));

            // Converting to Unit.None leaves the column's bounds in its own unit, so the maximum
            // is still 50.
            var column = new PressureColumnParameter("C", "C", new Bounds<double>(10d, 50d), Unit.PSI, 0);
            Assert.Equal(50d, column.ConvertBounds(Unit.None).Max);
        }
    }
}
