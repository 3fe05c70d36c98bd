/*
 * Presents a flow gradient table with a time column, an initials row at sorted position 0, a total
 * flow column and one percentage column per pump, and it refuses duplicate times. Percentage
 * columns of pumps beyond the current pump count are hidden, and the NumberOfPumpsChanged event
 * keeps them in step. The query methods bring the sorting machine up to date and find the segment
 * of sorted rows around a time. They then interpolate linearly between the segment's two ends with
 * Ramp, and past the last time the last row's values hold. A pump's flow is its interpolated
 * percentage of the interpolated total flow.
 */
using System;

using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Presenters.ExtraTableDataPresenters;

namespace Persistent.Drivers.Presenters
{
  public class FlowGradientTableDataPresenter : TimetableDataPresenter
  {

    #region events handlers

    private FlowGradientTableParameter mFlowGradientTableParameter;

    /// <summary>
    /// Rebuilds the hidden set from scratch, then notifies listeners. Example: with 2 pumps and a
    /// maximum of 4, the percentage columns of pumps 2 and 3 are hidden.
    /// </summary>
    private void FlowGradientTableDataPresenter_NumberOfPumpsChanged(object sender, NumberOfPumpsChangedEventArgs e)
    {
      HiddenColumns.Clear();
      for (int i = mFlowGradientTableParameter.NumberOfPumps; i < FlowGradientTableParameter.MaximumNumberOfPumps; ++i )
      {
        HiddenColumns.Add((this.mFlowGradientTableParameter.GetFlowRateColumn(i)).ColumnIndex);
      }

      DoHiddenColumnsChanged();
    }

    #endregion

    #region auxiliars
    /// <summary>
    /// Returns the sorted row that starts the segment containing time, by scanning from sorted row
    /// 1 for the first row with a later time. Example: with sorted times 2 and 5 in rows 1 and 2,
    /// time 3 gives row 1 and time 1 gives row 0, the initials row. The sorting machine must be
    /// current.
    /// </summary>
    int GetRowAccordingToTime(double time)
    {
      for (int i = 1; i < this.mFlowGradientTableParameter.RowCount; ++i)
      {
        if (time < mFlowGradientTableParameter.TimeColumn.GetValue(this.SortingMachine.SortedRowIndexesToOriginalIndexes(i)))
        {
          return i - 1;
        }
      }
      return this.mFlowGradientTableParameter.RowCount - 1;
    }

    /// <summary>
    /// Interpolates total flow between sortedRow and the next sorted row, with the initials row
    /// counted as time 0. Example: flow 1 at time 2 and flow 2 at time 4 give 1.5 at time 3. At or
    /// after TotalTime there is no next row, so the row's own flow is returned.
    /// </summary>
    double GetTotalFlowAtTime(int sortedRow, double time)
    {
      int originalIndex = this.SortingMachine.SortedRowIndexesToOriginalIndexes(sortedRow);
      double totalFlow = this.mFlowGradientTableParameter.FlowColumn.GetValue(originalIndex);
      if (time < this.TotalTime)
      {
        int nextOriginalIndex = this.SortingMachine.SortedRowIndexesToOriginalIndexes(sortedRow + 1); // next row to the index
        double startFlow = this.mFlowGradientTableParameter.FlowColumn.GetValue(originalIndex);
        double endFlow = this.mFlowGradientTableParameter.FlowColumn.GetValue(nextOriginalIndex);
        double startTime = originalIndex == 0 ? 0.0 : this.mFlowGradientTableParameter.TimeColumn.GetValue(originalIndex);
        double endTime = this.mFlowGradientTableParameter.TimeColumn.GetValue(nextOriginalIndex);
        totalFlow = Ramp.GetRampValueAtTime(startFlow, endFlow, endTime - startTime, time - startTime);
      }
      else // totalTime
      {
        totalFlow = this.mFlowGradientTableParameter.FlowColumn.GetValue(originalIndex);
      }

      return totalFlow;
    }

    /// <summary>
    /// Gives the original index of the last sorted row, which holds the largest time; the sorting
    /// machine is refreshed first if it is dirty.
    /// </summary>
    private int GetLastRowIndex()
    {
      if (this.SortingMachine.IsDirty())
      {
        this.SortingMachine.Update();
      }
      int index = this.SortingMachine.SortedRowIndexesToOriginalIndexes(this.mFlowGradientTableParameter.RowCount - 1);
      return index;
    }
    #endregion

    #region constructors

    /// <summary>
    /// Turns the initials row on and refuses duplicate times; the handler is called once so the
    /// hidden columns match the pump count from the start.
    /// </summary>
    public FlowGradientTableDataPresenter(FlowGradientTableParameter table)
      : base(table, true, false)
    {
      mFlowGradientTableParameter = this.Table as FlowGradientTableParameter;
      mFlowGradientTableParameter.NumberOfPumpsChanged += new EventHandler<NumberOfPumpsChangedEventArgs>(FlowGradientTableDataPresenter_NumberOfPumpsChanged);

      FlowGradientTableDataPresenter_NumberOfPumpsChanged(this, new NumberOfPumpsChangedEventArgs(mFlowGradientTableParameter.NumberOfPumps));
    }

    #endregion
    
    #region info getters

    /// <summary>
    /// Returns 0 when only the initials row exists; otherwise the time of the last sorted row.
    /// </summary>
    public double TotalTime
    {
      get
      {
        if(this.mFlowGradientTableParameter.RowCount == 1)
        {
          return 0;
        }
        int index = GetLastRowIndex();
        return this.mFlowGradientTableParameter.TimeColumn.GetValue(index);
      }
    }

    public double FinalTotalFlow
    {
      get
      {
        int index = GetLastRowIndex();
        return this.mFlowGradientTableParameter.FlowColumn.GetValue(index);
      }
    }

    public double GetFinalPercent(int pumpIndex)
    {
      int index = GetLastRowIndex();
      return this.mFlowGradientTableParameter.GetFlowRateColumn(pumpIndex).GetValue(index);
    }

    /// <summary>
    /// Interpolates the pump's percentage over the same segment as the total flow, then returns the
    /// pump's share. Example: a total flow of 1.5 at 40 percent gives 0.6, with 40 returned in
    /// percent.
    /// </summary>
    public double GetFlowAtTime(int pumpIndex, double time, out double percent)
    {
      if (this.SortingMachine.IsDirty())
      {
        this.SortingMachine.Update();
      }

      percent = 0;      
      int sortedRow = 0;
      if (time < this.TotalTime)
      {
        sortedRow = GetRowAccordingToTime(time);
        var originalIndex = this.SortingMachine.SortedRowIndexesToOriginalIndexes(sortedRow);        
        var nextOriginalIndex = this.SortingMachine.SortedRowIndexesToOriginalIndexes(sortedRow + 1);
        double startRate = this.mFlowGradientTableParameter.GetFlowRateColumn(pumpIndex).GetValue(originalIndex);
        double endRate = this.mFlowGradientTableParameter.GetFlowRateColumn(pumpIndex).GetValue(nextOriginalIndex);
        double startTime = originalIndex == 0 ? 0.0 : this.mFlowGradientTableParameter.TimeColumn.GetValue(originalIndex);
        double endTime = this.mFlowGradientTableParameter.TimeColumn.GetValue(nextOriginalIndex);
        percent = Ramp.GetRampValueAtTime(startRate, endRate, endTime - startTime, time - startTime);
      }
      else // totalTime
      {
        // At or past the final time, the last row's percentage holds.
        sortedRow = this.mFlowGradientTableParameter.RowCount - 1;
        var oindex = this.SortingMachine.SortedRowIndexesToOriginalIndexes(sortedRow);
        percent = this.mFlowGradientTableParameter.GetFlowRateColumn(pumpIndex).GetValue(oindex);
      }
      double totalFlow = GetTotalFlowAtTime(sortedRow, time);
      double flow = (totalFlow * percent) / 100.0;
      return flow;
    }

    /// <summary>
    /// Picks the segment for time, or the last row once time reaches TotalTime, and delegates to
    /// the private overload.
    /// </summary>
    public double GetTotalFlowAtTime(double time)
    {
      int sortedRow;
      if (time < this.TotalTime)
      {
        sortedRow = GetRowAccordingToTime(time);
      }
      else
      {
        sortedRow = this.mFlowGradientTableParameter.RowCount - 1;
      }
      return GetTotalFlowAtTime(sortedRow, time);
    }

    #endregion

    /// <summary>
    /// The base has already re-added the initials row, so the table can refill its initial values.
    /// </summary>
    public override void ClearRows()
    {
      base.ClearRows();
      mFlowGradientTableParameter.InitializeInitialValues();
    }

    #region dispose

    protected override void Dispose(bool cleanManaged)
    {
      if (cleanManaged)
      {
        this.mFlowGradientTableParameter.NumberOfPumpsChanged -= new EventHandler<NumberOfPumpsChangedEventArgs>(FlowGradientTableDataPresenter_NumberOfPumpsChanged);
      }
      base.Dispose(cleanManaged);
    }

    #endregion
  }

  /// <summary>
  /// Holds a linear ramp from From to To over Duration, clamped at both ends.
  /// </summary>
  public class Ramp
  {
    public double From
    {
      get;
      private set;
    }
    public double To
    {
      get;
      private set;
    }
    public double Duration
    {
      get;
      private set;
    }

    public Ramp(double from, double to, double duration)
    {
      this.From = from;
      this.To = to;
      this.Duration = duration;
    }

    public double GetRampValueAtTime(double time)
    {
      return Ramp.GetRampValueAtTime(From, To, Duration, time);
    }

    /// <summary>
    /// A zero duration jumps straight to the target value. Example: from 10 to 20 over 4 gives 12.5
    /// at time 1, times at or below 0 give 10, and times at or beyond 4 give 20.
    /// </summary>
    public static double GetRampValueAtTime(double from, double to, double duration, double time)
    {
      if (duration == 0.0)
      {
        return to;
      }
      if (time >= duration)
      {
        return to;
      }
      if (time <= 0.0)
      {
        return from;
      }
      double rampFactor = time / duration;
      return ((to - from) * rampFactor) + from;
    }
  }
}
