/*
 * Internal contract for pushing column aux trace data from status parameters into a collector; the
 * trace count is passed by reference.
 */
using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.DataCollection;

namespace Nortadex.Drivers.FusionGC.Control
{
    internal interface ITraceManager
    {
        void PushColumnAuxTraceData(ref int traceCount, IDataCollectorInput collector, StatusParameters statusParameters);
    }
}
