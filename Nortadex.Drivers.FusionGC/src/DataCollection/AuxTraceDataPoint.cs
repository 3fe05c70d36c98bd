/*
 * Holds one timestamped aux trace sample, or an end-of-data marker.
 */
namespace Nortadex.Drivers.FusionGC.DataCollection
{
    public class AuxTraceDataPoint
    {
        /// <summary>
        /// Builds a new marker on each read, with time and value at double.MaxValue and EndOfData
        /// set.
        /// </summary>
        public static AuxTraceDataPoint EndOfDataPoint
        {
            get
            {
                return new AuxTraceDataPoint(double.MaxValue, double.MaxValue)
                {
                    EndOfData = true
                };
            }
        }

        public AuxTraceDataPoint(double time, double value)
        {
            Time = time;
            Value = value;
            EndOfData = false;
        }
        public double Value { get; private set; }
        public double Time { get; private set; }
        public bool EndOfData { get; private set; }
    }
}
