namespace Nortadex.Drivers.FusionGC.DataCollection
{
    // Interface used to push data by colleciton thread
    public interface IDataCollectorInput
    {
        /// <summary>
        /// Called from the collection thread, so implementations must allow it to run alongside
        /// readers.
        /// </summary>
        void Push(int traceNumber, double value);
    }
}
