/*
 * Takes per-module int points in and gives double points out, with end-of-run flags.
 */
namespace Nortadex.Drivers.FusionGC.DataCollection
{
    public interface IDataCollector
    {
        void PushData(int moduleNumber, int[] dataPoints, bool isLastDataPoint);

        void PopData(int moduleNumber, out double[] dataPoints, out bool isEndOfRun);

        void Initialize(int numberOfModules);
    }
}
