/*
 * Feeds module column temperatures into an aux trace collector.
 */
using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.DataCollection;
namespace Nortadex.Drivers.FusionGC.Control
{
    internal class TraceManager : ITraceManager
    {
        public TraceManager()
        {
        }
        /// <summary>
        /// Example: with traceCount 0 it reads module 0, pushes trace number 1 and leaves the
        /// caller's counter at 1.
        /// </summary>
        public void PushColumnAuxTraceData(ref int traceCount, IDataCollectorInput collector, StatusParameters statusParameters)
        {
            double columnTemperature = statusParameters.ModulesStatus[traceCount].ActualColumnTemperature.Value;
            traceCount++;
            collector.Push(traceCount, columnTemperature);
        }
    }
}
