/*
 * Turns a ramped program table into the time and value arrays of an expected trace, and raises
 * RampedProgramChanged whenever the table's rows, set points, hold times or rates change or its
 * presenter refreshes. The constructor subscribes to those events; Disconnect, reached through
 * Dispose, removes them, so an instance keeps listening until disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Presenters;
using Persistent.Drivers.Presenters.RampedProgram;

namespace Persistent.Drivers.Libraries.RCnet
{
    /// <summary>
    /// Convert the Ramped Program into the Expected Trace for RapidControl
    /// </summary>
    public class RCRampedProgramToExpectedTrace: IDisposable
    {
        /// <summary>
        /// Taken from the presenter's Table by an as-cast and dereferenced at once, so that table
        /// must be a RampedProgramParameter.
        /// </summary>
        RampedProgramParameter mRampedProgram = null;
        RampedProgramDataPresenter mRampedProgramDataPresenter = null;
        public event EventHandler RampedProgramChanged;

        void DoRampedProgramChanged()
        {
            // Skipping the raise when nobody is subscribed avoids invoking a null delegate.
            if (RampedProgramChanged != null)
                RampedProgramChanged(this, new EventArgs());
        }

        /// <summary>
        /// One handler serves all three numeric columns; the arguments are ignored because any cell
        /// change just signals that the trace must be rebuilt.
        /// </summary>
        void CellValueChanged(object sender, NumericalColumnCellValueChangedEventArgs<double> e)
        {
            DoRampedProgramChanged();
        }

        void mRampedProgram_RowCountChanged(object sender, RowCountChangedEventArgs e)
        {
            DoRampedProgramChanged();
        }

        void mRampedProgramDataPresenter_Refresh(object sender, EventArgs e)
        {
            DoRampedProgramChanged();
        }
       
        public RCRampedProgramToExpectedTrace(RampedProgramDataPresenter rampedProgramPresenter)
        {
            mRampedProgramDataPresenter = rampedProgramPresenter;
            mRampedProgram = mRampedProgramDataPresenter.Table as RampedProgramParameter;

            mRampedProgram.RowCountChanged += new EventHandler<RowCountChangedEventArgs>(mRampedProgram_RowCountChanged);
            mRampedProgram.SetPointColumn.CellValueChanged += new EventHandler<NumericalColumnCellValueChangedEventArgs<double>>(CellValueChanged);
            mRampedProgram.HoldTimeColumn.CellValueChanged += new EventHandler<NumericalColumnCellValueChangedEventArgs<double>>(CellValueChanged);
            mRampedProgram.RateColumn.CellValueChanged += new EventHandler<NumericalColumnCellValueChangedEventArgs<double>>(CellValueChanged);

            mRampedProgramDataPresenter.Refresh += new EventHandler(mRampedProgramDataPresenter_Refresh);
        }

        /// <summary>
        /// Walks the steps in order and skips incomplete rows. Each complete row adds a point at
        /// its time, and when its hold time is non-zero an earlier point at time minus hold, both
        /// at the set point. Example: set point 100, time 5, hold 2 gives (180, 100) then (300,
        /// 100). With no complete rows both arrays are empty.
        /// </summary>
        public void GetExpectedTraceData(out double[] time, out double[] data)
        {
            // RowCount is only a starting capacity; the lists grow past it when rows add two
            // points.
            List<double> timeList = new List<double>(mRampedProgram.RowCount);
            List<double> dataList = new List<double>(mRampedProgram.RowCount);

            for (int i = 0; i < mRampedProgram.StepCount; i++)
            {
                if (mRampedProgram.IsRowComplete(i))
                {
                    double setPoint = (mRampedProgramDataPresenter.GetCellValueAsDouble(mRampedProgram.SetPointColumn.ColumnIndex, i));
                    // Time and hold are both scaled by 60, so subtracting them below stays in one
                    // unit; time 5 becomes 300.
                    double chemStationTime = (mRampedProgramDataPresenter.GetCellValueAsDouble(mRampedProgram.CurrentTimeColumn.ColumnIndex, i)) * 60;

                    double holdTime = (mRampedProgramDataPresenter.GetCellValueAsDouble(mRampedProgram.HoldTimeColumn.ColumnIndex, i)) * 60;

                    // The check reads the raw column value, while holdTime comes from the
                    // presenter's cell value; a zero hold adds only one point.
                    if (mRampedProgram.HoldTimeColumn.GetValue(i) != 0)
                    {
                        //fake the value before the ramp is done. 
                        dataList.Add(setPoint);
                        // Same set point as the next point, so the trace is flat across the hold
                        // and the ramp reaches the set point before it.
                        timeList.Add(chemStationTime - holdTime);
                    }

                    dataList.Add(setPoint);
                    timeList.Add(chemStationTime);
                }
            }

            // Points were added in pairs of time and value, so the two arrays are parallel and
            // equal in length.
            time = timeList.ToArray();
            data = dataList.ToArray();
        }

        /// <summary>
        /// Static information. For now, always set to linear vs time
        /// </summary>
        /// <param name="scaleType"></param>
        /// <param name="minScaleRange"></param>
        /// <param name="maxScaleRange"></param>
        public static void GetExpectedTraceScaling(out int scaleType, out double minScaleRange, out double maxScaleRange)
        {
            // Fixed values with no dependence on the program's contents.
            scaleType = 1;
            minScaleRange = 0;
            maxScaleRange = 0;
        }

        #region IDisposable Members

        /// <summary>
        /// Delegates compare equal by target and method, so these new delegates match the ones
        /// added in the constructor.
        /// </summary>
        public void Disconnect()
        {
            mRampedProgramDataPresenter.Refresh -= new EventHandler(mRampedProgramDataPresenter_Refresh);
            mRampedProgram.RowCountChanged -= new EventHandler<RowCountChangedEventArgs>(mRampedProgram_RowCountChanged);
            mRampedProgram.SetPointColumn.CellValueChanged -= new EventHandler<NumericalColumnCellValueChangedEventArgs<double>>(CellValueChanged);
            mRampedProgram.HoldTimeColumn.CellValueChanged -= new EventHandler<NumericalColumnCellValueChangedEventArgs<double>>(CellValueChanged);
            mRampedProgram.RateColumn.CellValueChanged -= new EventHandler<NumericalColumnCellValueChangedEventArgs<double>>(CellValueChanged);
        }

        ~RCRampedProgramToExpectedTrace()
        {
            // Passes false so the finalizer does not touch the event sources, which may already be
            // finalized.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // After explicit disposal the finalizer has nothing left to do, so it is skipped.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(Boolean cleanManaged)
        {
            // Unsubscribing happens only on explicit disposal.
            if (cleanManaged)
            {
                // Clean managed resources
                Disconnect();
            }
        }

        #endregion
    }

}
