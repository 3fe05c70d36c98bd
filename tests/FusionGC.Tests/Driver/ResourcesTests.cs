/*
 * Checks that ResourcesHelper.GetEnglishResource takes a resource as a property expression, finds
 * its English text and fills in format arguments, here "Ready" and "Idle" at the end of the text.
 */
namespace FusionGC.Tests.Driver
{
    using Nortadex.Drivers.FusionGC.Resource;
    using Xunit;

    public class ResourcesTests
    {
        [Fact]
        public void EnglishTextOfAResourceIsFoundAndFormatted()
        {
            // The unlicensed-instrument log takes its English text through this helper.
            Assert.StartsWith("Cannot Connect To Instrument.",
                ResourcesHelper.GetEnglishResource(Resources.ResourceManager, () => Resources.UnlicensedInstrument));
            Assert.EndsWith("Current GC mode Ready. Current mode run state is Idle.",
                ResourcesHelper.GetEnglishResource(Resources.ResourceManager, () => Resources.FailedToStartRun, "Ready", "Idle"));
        }
    }
}
