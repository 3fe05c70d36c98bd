/*
 * Routes detector data to one ModuleDataCollector per module and tracks whether every module has
 * finished acquiring. Initialize must run before PushData or PopData, since it creates the
 * per-module array and clears the completion flag.
 */
using Persistent.Drivers.Utilities;
using Nortadex.Drivers.FusionGC.Logs;
namespace Nortadex.Drivers.FusionGC.DataCollection
{
    public class DataCollector : IDataCollector
    {
        private ModuleDataCollector[] mModuleDataCollector;

        private bool mIsAcquisitionComplete;

        public DataCollector()
        {
        }

        #region IDataCollector implementation

        public void PushData(int moduleNumber, int[] dataPoints, bool isLastDataPoint)
        {
            // After each push the overall flag is recomputed, so it turns true only once every
            // module reports AcquisitionComplete.
            mModuleDataCollector[moduleNumber].PushData(dataPoints, isLastDataPoint);
            bool isAcquisitionComplete = true;
            for (int i = 0; i < mModuleDataCollector.Length; i++)
            {
                if (!mModuleDataCollector[i].AcquisitionComplete)
                {
                    isAcquisitionComplete = false;
                }
            }

            mIsAcquisitionComplete = isAcquisitionComplete;
        }

        public void PopData(int moduleNumber, out double[] dataPoints, out bool isEndOfRun)
        {
            mModuleDataCollector[moduleNumber].PopData(out dataPoints);
            // Reports the run-wide flag, not this module's own, so no module sees end of run until
            // all modules are complete.
            isEndOfRun = mIsAcquisitionComplete;
        }

        public void Initialize(int numberOfModules)
        {
            mModuleDataCollector = new ModuleDataCollector[numberOfModules];
            for (int i = 0; i < numberOfModules; i++)
            {
                mModuleDataCollector[i] = new ModuleDataCollector();
            }

            mIsAcquisitionComplete = false;
        }
   
        #endregion
    }
}
