/*
 * Checks the points RCRampedProgramToExpectedTrace gives for an oven program. The 2 min hold at 50
 * °C gives points at 0 and 120 s. The 50 °C rise at 10 °C/min takes 5 min, which adds 300 s and
 * ends at 420 s and 100 °C.
 */
namespace FusionGC.Tests.Glue
{
    using Persistent.Drivers.Libraries.RCnet;
    using Persistent.Drivers.Parameters.Extra;
    using Persistent.Drivers.Presenters.RampedProgram;
    using Persistent.Drivers.Utilities.Units;
    using Xunit;

    public class RCRampedProgramToExpectedTraceTests
    {
        [Fact]
        public void ProgramBecomesPointsInSecondsWithAPlateauPerHoldAndNoneForIncompleteRows()
        {
            // 50 °C held 2 min, then 10 °C/min to 100 °C with no hold, then an empty step.
            var program = new RampedProgramParameter("oven", "Oven", 10, 50, 2, Unit.DegreeCelsius);
            // Rows 1 and 2 are inserted after the initial row, and only row 1 gets a rate and a
            // set point. Row 2 is left incomplete and must add no point.
            program.InsertRows(1, 2);
            program.RateColumn.SetValue(1, 10);
            program.SetPointColumn.SetValue(1, 100);

            using (var trace = new RCRampedProgramToExpectedTrace(new RampedProgramDataPresenter(program, null)))
            {
                trace.GetExpectedTraceData(out double[] time, out double[] data);

                Assert.Equal(new double[] { 0, 120, 420 }, time);
                Assert.Equal(new double[] { 50, 50, 100 }, data);
            }
        }
    }
}
