/*
 * Checks that Bounds prints its minimum rounded up and its maximum rounded down, so 1.234 to 9.876
 * at two decimals prints as 1.24 to 9.87.
 */
namespace FusionGC.Tests
{
    using Persistent.Drivers.Utilities;
    using Xunit;

    public class BoundsTests
    {
        [Fact]
        public void PrintedBoundsNeverLieOutsideTheRealOnes()
        {
            var bounds = new Bounds<double>(1.234, 9.876);
            Assert.Equal("1.24", bounds.MinToString(2));
            Assert.Equal("9.87", bounds.MaxToString(2));
        }
    }
}
