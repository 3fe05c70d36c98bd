/*
 * Extends the push input with run start and stop, per-trace popping, a running check and purge.
 */
namespace Nortadex.Drivers.FusionGC.DataCollection
{
    public interface IAuxTraceDataCollector : IDataCollectorInput
    {
        void RunHasStarted(double runtimeInMinute);
        AuxTraceDataPoint PopData(int traceNumber);
        void RunHasStopped();
        bool IsRunning();
        void Purge();
    }    
}
