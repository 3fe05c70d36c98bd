/*
 * Tests report printing with a small Oven container holding a numeric temperature, a boolean fan
 * and a string label. Printer writes it through a text or an XML builder, and the output is
 * searched for the section and for each parameter's value and unit. An exception thrown inside a
 * printer's using block must reach the caller unchanged. The audit-trail printer is given a before
 * and an after container, parameter by parameter, and should write lines only for the parameters
 * that changed.
 */
namespace FusionGC.Tests.Framework
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Reporting;
    using Persistent.Drivers.Utilities.Units;
    using Xunit;

    public class ReportingTests
    {
        /// <summary>
        /// Each call builds a new container, so before and after are separate objects with the same
        /// structure. Fan is true in both, so only Temp and Label can differ.
        /// </summary>
        private static ContainerParameter Oven(double temperature, string label)
        {
            var oven = new ContainerParameter("Oven", "Oven");
            oven.Add(new NumericalParameter<double>("Temp", "Temperature", temperature, Unit.DegreeCelsius),
                     new BooleanParameter("Fan", "Fan", true),
                     new StringParameter("Label", "Label", label));
            return oven;
        }

        private static string Print(IPrinterBuilder builder, ContainerParameter container)
        {
            using (var printer = new Printer(builder, "GC", "GC1", "Fusion", "GC"))
            {
                printer.PrintParameter(container);
                // Report is read before the printer is disposed at the end of the using block.
                return printer.Report;
            }
        }

        [Fact]
        public void TextReportListsTheSectionAndEachParameterWithValueAndUnit()
        {
            ContainerParameter oven = Oven(40, "Run A");
            var temperature = (NumericalParameter<double>)oven.Find("Temp");
            // Expected text uses the parameter's own ValueToString and UnitToString. The line is
            // keyed by the display name "Temperature", not the identifier "Temp".
            string[] lines = Print(new TextPrinterBuilder(), oven).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Contains(lines, l => l.Trim() == "Oven");
            Assert.Contains(lines, l => l.TrimStart().StartsWith("Temperature:") && l.EndsWith(" " + temperature.ValueToString() + " " + temperature.UnitToString()));
            Assert.Contains(lines, l => l.TrimStart().StartsWith("Label:") && l.EndsWith(" Run A"));
        }

        [Fact]
        public void XmlReportNestsTheParametersInTheirSection()
        {
            ContainerParameter oven = Oven(40, "Run A");
            var temperature = (NumericalParameter<double>)oven.Find("Temp");
            // The report's root holds a Section element, whose parameters appear in the order they
            // were added to the container.
            XElement section = XDocument.Parse(Print(new XmlPrinterBuilder(), oven)).Root.Element("Section");

            Assert.Equal("Oven", (string)section.Element("ID"));
            var parameters = section.Elements("Parameter").ToList();
            Assert.Equal(new[] { "Temp", "Fan", "Label" }, parameters.Select(p => (string)p.Element("ID")));
            Assert.Equal(temperature.ValueToString(), (string)parameters[0].Element("Value"));
            Assert.Equal(temperature.UnitToString(), (string)parameters[0].Element("Unit"));
            Assert.Equal("Run A", (string)parameters[2].Element("Value"));

            // Disposing a printer while an exception leaves its using block must not replace that
            // exception. Assert.Throws needs exactly InvalidOperationException.
            Action failWhilePrinting = () =>
            {
                using (new Printer(new XmlPrinterBuilder(), "GC", "GC1", "Fusion", "GC"))
                {
                    throw new InvalidOperationException();
                }
            };
            Assert.Throws<InvalidOperationException>(failWhilePrinting);
        }

        [Fact]
        public void AuditTrailListsOnlyTheChangedParametersWithOldAndNewValues()
        {
            ContainerParameter before = Oven(40, "Run A");
            ContainerParameter after = Oven(60, "Run B");
            string report;
            using (var printer = new AuditTrailPrinter(new TextAuditTrailPrinterBuilder()))
            {
                // Each parameter of after is paired with the before parameter of the same
                // identifier under the section name "Oven".
                foreach (BaseParameter parameter in after.Parameters)
                {
                    printer.PrintAuditTrailIfParameterChanged("Oven", before.Find(parameter.Identifier), parameter);
                }
                report = printer.Report;
            }

            // Blank lines are dropped, so exactly two lines remain: temperature 40 to 60 and label
            // Run A to Run B. The unchanged fan adds none, and the order follows the container.
            string[] lines = report.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            string oldTemperature = ((NumericalParameter<double>)before.Find("Temp")).ValueToString();
            string newTemperature = ((NumericalParameter<double>)after.Find("Temp")).ValueToString();
            Assert.True(lines[0].Contains("Temperature") && lines[0].Contains(oldTemperature) && lines[0].Contains(newTemperature), lines[0]);
            Assert.True(lines[1].Contains("Label") && lines[1].Contains("Run A") && lines[1].Contains("Run B"), lines[1]);
        }
    }
}
