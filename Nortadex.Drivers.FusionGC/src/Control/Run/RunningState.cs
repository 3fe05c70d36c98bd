/*
 * Tracks an acquisition run for as long as the instrument reports Running. The constructor builds
 * one ModuleData buffer per installed module, and EnterState publishes the longest enabled ramp
 * time as the total runtime. Each Heartbeat pulls new data through the communication state and
 * forwards it to the DataCollector. It starts aux trace collection once data has arrived and
 * updates the per-module running flags and the elapsed time. An abort, a completed acquisition or
 * a non-Running instrument status leads back to IdleState, and LeaveState then clears the status
 * values and stops aux collection.
 */
using System;
using System.Net;
using System.Threading;
using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Control.Communication;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using Persistent.Drivers.Libraries.RCnet.Notification;
using Persistent.Drivers.Parameters;

namespace Nortadex.Drivers.FusionGC.Control.Run
{
    internal class RunningState : BaseRunState
    {
        /// <summary>
        /// One buffer per installed module, indexed like Method.ModuleParameters; disabled modules
        /// get a buffer too.
        /// </summary>
        private ModuleData[] mModuleData;

        private string mWorkingDataLocation;

        /// <summary>
        /// Set on entry and cleared once aux collection has started, so it starts at most once per
        /// entry.
        /// </summary>
        private bool mIsAuxDataCollectionNeedToStart;

        /// <summary>
        /// Longest TotalRampTime among enabled modules, set in EnterState; StartAuxTraceData
        /// divides it by 60 to pass minutes.
        /// </summary>
        private double mMaxRunTime;

        /// <summary>
        /// Set once any module buffer holds data; aux collection does not start before that.
        /// </summary>
        private bool mIsFirstDataPointReceived;

        public RunningState(IRunStateMachine runStateMachine, string workingDataLocation) : base(runStateMachine)
        {
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            mWorkingDataLocation = workingDataLocation;
            using (ParametersProvider<ActualSettings>.Accessor accessor = Owner.ServiceProvider.Parameters.Lock)
            {
                int value = accessor.Parameters.Configuration.NumberOfModulesInstalled.Value;
                mModuleData = new ModuleData[value];
                for (int i = 0; i < value; i++)
                {
                    double totalRampTime = accessor.Parameters.Method.ModuleParameters[i].ColumnTemperatureProgram.TotalRampTime;
                    // TCD2 modules take their data rate from TCDDataRate2, every other detector
                    // type from TCDDataRate1.
                    if (accessor.Parameters.Method.ModuleParameters[i].DetectorType == (int)DetectorType.TCD2)
                    {
                        mModuleData[i] = new ModuleData(totalRampTime, accessor.Parameters.Method.ModuleParameters[i].TCDDataRate2.ValueAsEnum);
                    }
                    else
                    {
                        mModuleData[i] = new ModuleData(totalRampTime, accessor.Parameters.Method.ModuleParameters[i].TCDDataRate1.ValueAsEnum);
                    }
                }
            }
        }

        public override RunState CurrentRunStateType
        {
            get
            {
                return RunState.Run;
            }
        }

        public override void EnterState()
        {
            mIsAuxDataCollectionNeedToStart = true;
            mIsFirstDataPointReceived = false;
            Owner.ServiceProvider.KernelEventDispatcher.KernelRunStateChanged(RunStateType.Run);
            Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(LogType.LogInformationMessage, Resources.RunStartedOnInstrument, ResourcesHelper.GetEnglishResource(Resources.ResourceManager, () => Resources.RunStartedOnInstrument));
            using (ParametersProvider<ActualSettings>.Accessor accessor = Owner.ServiceProvider.Parameters.Lock)
            {
                int value = accessor.Parameters.Configuration.NumberOfModulesInstalled.Value;
                double num = 0.0;
                // Example: enabled modules with ramp times 600 and 900 and a disabled one with
                // 1200 give 900, stored both as mMaxRunTime and as TotalRuntime.
                for (int i = 0; i < value; i++)
                {
                    if (!accessor.Parameters.Method.ModuleParameters[i].DisableModule.Value)
                    {
                        double totalRampTime = accessor.Parameters.Method.ModuleParameters[i].ColumnTemperatureProgram.TotalRampTime;
                        num = Math.Max(num, totalRampTime);
                    }
                }
                mMaxRunTime = num;
                accessor.Parameters.Status.TotalRuntime.Value = num;
            }
        }

        public override void LeaveState()
        {
            using (ParametersProvider<ActualSettings>.Accessor accessor = Owner.ServiceProvider.Parameters.Lock)
            {
                // Clears the runtime readouts and every module's running flag, whatever caused
                // this state to be left.
                accessor.Parameters.Status.ElapsedRuntime.Value = 0.0;
                accessor.Parameters.Status.TotalRuntime.Value = 0.0;
                int value = accessor.Parameters.Configuration.NumberOfModulesInstalled.Value;
                for (int i = 0; i < value; i++)
                {
                    accessor.Parameters.Status.ModulesStatus[i].IsModuleRunning.Value = false;
                }
            }
            // With the AuxTraceDataCollector shown here, this queues an end-of-data marker on
            // every trace and stops further aux pushes.
            Owner.ServiceProvider.AuxTraceDataCollector.RunHasStopped();
        }
        /// <summary>
        /// Data is pulled before the status check, so points from the last tick are still forwarded
        /// when the instrument has just left Running.
        /// </summary>
        public override void Heartbeat()
        {
            GetRunData();
            base.Heartbeat();
            bool flag = true;
            using (ParametersProvider<ActualSettings>.Accessor accessor = Owner.ServiceProvider.Parameters.Lock)
            {
                // After switching to IdleState this state is no longer current, so the flag skips
                // the aux start and the runtime updates.
                if (accessor.Parameters.Status.RunState.ValueAsEnum != InstrumentRunState.Running)
                {
                    ChangeState(new IdleState(Owner));
                    flag = false;
                }
            }

            if (flag)
            {
                if (mIsAuxDataCollectionNeedToStart && mIsFirstDataPointReceived)
                {
                    StartAuxTraceData();
                    mIsAuxDataCollectionNeedToStart = false;
                }

                SetRuntimeValues();
            }
        }

        /// <summary>
        /// Only a WebException from the instrument abort is logged and swallowed, so the state
        /// still returns to IdleState; any other exception escapes before ChangeState.
        /// </summary>
        public override void AbortRun()
        {
            LogTraces.Driver.Trace("RunningState.AbortRun()");
            try
            {
                Owner.CommunicationStateMachine.CurrentState.AbortRun();
            }
            catch (WebException exception)
            {
                LogTraces.Driver.Info("RunningState.AbortRun - " + exception.ToString());
            }

            ChangeState(new IdleState(Owner));
        }
        public override void AcquisitionIsComplete()
        {
            ChangeState(new IdleState(Owner));
        }

        private void GetRunData()
        {
            // A null array skips this tick; otherwise entry i belongs to module i, and null or
            // empty entries are skipped.
            string[] runData = Owner.CommunicationStateMachine.CurrentState.GetRunData(mModuleData.Length, mWorkingDataLocation);
            if (runData != null)
            {
                for (int i = 0; i < mModuleData.Length; i++)
                {
                    if (!string.IsNullOrEmpty(runData[i]))
                    {
                        // Captured before SetDataPoints adds this batch, then handed to
                        // GetDataPoints; IsLastDataPoint tells the collector whether this is the
                        // module's final push.
                        int dataSize = mModuleData[i].DataSize;
                        LogTraces.Driver.Trace("RunningState.GetRunData() - Trace - " + i + "   Length - " + dataSize);
                        mModuleData[i].SetDataPoints(runData[i]);
                        if (mModuleData[i].DataSize > 0)
                        {
                            mIsFirstDataPointReceived = true;
                        }

                        using (ParametersProvider<ActualSettings>.Accessor accessor = Owner.ServiceProvider.Parameters.Lock)
                        {
                            Owner.ServiceProvider.DataCollector.PushData(i, mModuleData[i].GetDataPoints(dataSize), mModuleData[i].IsLastDataPoint());
                        }
                    }
                }
            }
        }

        private void StartAuxTraceData()
        {
            // Example: a longest ramp time of 900 gives 15.0, which the aux collector compares
            // with elapsed minutes to decide when to mark end of data.
            Owner.ServiceProvider.AuxTraceDataCollector.RunHasStarted(mMaxRunTime / 60.0);
        }

        private void SetRuntimeValues()
        {
            LogTraces.Driver.Trace("RunningState.SetRuntimeValues()");
            double num = 0.0;
            using (ParametersProvider<ActualSettings>.Accessor accessor = Owner.ServiceProvider.Parameters.Lock)
            {
                for (int i = 0; i < mModuleData.Length; i++)
                {
                    double actualRuntime = mModuleData[i].GetActualRuntime();
                    num = Math.Max(num, actualRuntime);
                    // Elapsed runtime is the largest actual runtime among modules. A module counts
                    // as running until its actual runtime reaches its own ramp time: with a ramp
                    // time of 600, an actual runtime of 599.9 is running and 600 is not.
                    if (actualRuntime >= accessor.Parameters.Method.ModuleParameters[i].ColumnTemperatureProgram.TotalRampTime)
                    {
                        accessor.Parameters.Status.ModulesStatus[i].IsModuleRunning.Value = false;
                    }
                    else
                    {
                        accessor.Parameters.Status.ModulesStatus[i].IsModuleRunning.Value = true;
                    }

                    accessor.Parameters.Status.ModulesStatus[i].DetermineModuleStatus(i);
                }

                accessor.Parameters.Status.ElapsedRuntime.Value = num;
            }
        }
    }
}
