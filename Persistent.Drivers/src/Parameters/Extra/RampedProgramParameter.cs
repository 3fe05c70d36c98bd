/*
 * A table describing a ramped setpoint program: each row holds a rate, a target setpoint, a hold
 * time and a computed cumulative time. The constructor builds the four columns, subscribes to
 * changes in the three editable ones and to row-count changes, adds them in order, and then calls
 * ResetToDefault to leave exactly two rows. Any edit to rate, setpoint or hold time, and any
 * row-count change, recomputes CurrentTimeColumn through RefreshTotalTimeColumn. Row 0 carries the
 * initial setpoint and time, and the last row takes the cumulative time of the last complete row
 * before it.
 */
using Persistent.Drivers.Parameters.resources;
using Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Parameters.Extra
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public class RampedProgramParameter : TableParameter
    {
        public RampedProgramParameter(string identifier, string name, int maximumNumberOfRow, double initialSetPoint, double initialTime, Unit unit)
            : base(identifier, name, maximumNumberOfRow)
        {
            this.InitialTime = initialTime;
            this.InitialSetPoint = initialSetPoint;
            this.RateColumn = new NumericalColumnParameter<double>("RateColumn", TranslatableStringsResources.String_Rate, Tools.GetCorrespondingRateUnitInMinutes(unit));
            this.SetPointColumn = new NumericalColumnParameter<double>("SetPointColumn", TranslatableStringsResources.String_Setpoint, unit);
            this.HoldTimeColumn = new NumericalColumnParameter<double>("HoldTimeColumn", TranslatableStringsResources.String_HoldTime, Unit.Minutes);
            // CurrentTimeColumn is the computed output, so it is not subscribed. Subscribing it
            // would make RefreshTotalTimeColumn's own SetValue calls re-enter the refresh.
            this.CurrentTimeColumn = new NumericalColumnParameter<double>("CurrentTimeColumn", TranslatableStringsResources.String_CurrentTime, Unit.Minutes);
            this.RateColumn.CellValueChanged += this.column_CellValueChanged;
            this.SetPointColumn.CellValueChanged += this.column_CellValueChanged;
            this.HoldTimeColumn.CellValueChanged += this.column_CellValueChanged;
            this.RowCountChanged += this.TemperatureProgramParameter_RowCountChanged;
            this.AddColumn(this.RateColumn);
            this.AddColumn(this.SetPointColumn);
            this.AddColumn(this.HoldTimeColumn);
            this.AddColumn(this.CurrentTimeColumn);
            // This has to run after the columns are added, because it writes cells by row index
            // into those columns.
            this.ResetToDefault();
        }

        public NumericalColumnParameter<double> RateColumn { get; private set; }

        public NumericalColumnParameter<double> SetPointColumn { get; private set; }

        public NumericalColumnParameter<double> HoldTimeColumn { get; private set; }

        public NumericalColumnParameter<double> CurrentTimeColumn { get; private set; }

        public int StepCount
        {
            // Row 0 is the starting state, so each further row counts as one step.
            get { return this.RowCount - 1; }
        }

        public double TotalRampTime
        {
            // Reads the last row's cumulative time, which RefreshTotalTimeColumn copies from the
            // last complete row; this needs at least one row.
            get { return this.CurrentTimeColumn.GetValue(this.RowCount - 1); }
        }

        public double InitialSetPoint { get; set; }

        public double InitialTime { get; set; }

        private void RefreshTotalTimeColumn()
        {
            // If row 0 lacks a rate, setpoint or hold time, no cumulative times are recomputed.
            if (!this.IsRowComplete(0)) return;
            this.CurrentTimeColumn.SetValue(0, this.HoldTimeColumn.GetValue(0));
            double lastSetpoint = this.SetPointColumn.GetValue(0);
            double lastTime = this.CurrentTimeColumn.GetValue(0);
            // Only interior rows are summed. Incomplete rows are skipped: their time is left
            // unchanged, and they do not move lastSetpoint or lastTime forward.
            for (int i = 1; i < this.RowCount - 1; i++)
            {
                if (this.IsRowComplete(i))
                {
                    double rate = this.RateColumn.GetValue(i);
                    double setPoint = this.SetPointColumn.GetValue(i);
                    double holdTime = this.HoldTimeColumn.GetValue(i);
                    // Absolute difference, so ramping down and ramping up both give a positive
                    // time. Example: row 0 has setpoint 50 and hold 2, giving time 2; row 1 has
                    // rate 10, setpoint 80 and hold 5, giving 30 / 10 = 3, and 3 + 2 + 5 = 10.
                    double diff = Math.Max(lastSetpoint, setPoint) - Math.Min(lastSetpoint, setPoint);
                    double rampTime = diff / rate;
                    this.CurrentTimeColumn.SetValue(i, rampTime + lastTime + holdTime);
                    lastSetpoint = this.SetPointColumn.GetValue(i);
                    lastTime = this.CurrentTimeColumn.GetValue(i);
                }
            }

            // The last row's own rate, setpoint and hold do not enter the sum; it only repeats the
            // running total.
            this.CurrentTimeColumn.SetValue(this.RowCount - 1, lastTime);
        }

        private void column_CellValueChanged(object sender, NumericalColumnCellValueChangedEventArgs<double> e)
        {
            this.RefreshTotalTimeColumn();
        }

        private void TemperatureProgramParameter_RowCountChanged(object sender, RowCountChangedEventArgs e)
        {
            for (int i = 1; i < this.RowCount - 1; i++)
            {
                // Filling empty hold times with 0 in interior rows means a new row becomes
                // complete as soon as its rate and setpoint are entered.
                if (this.HoldTimeColumn.IsEmpty(i))
                    this.HoldTimeColumn.SetValue(i, 0.0d);
            }

            this.RefreshTotalTimeColumn();
        }
       
        public void ResetToDefault()
        {
            // Leaves exactly two rows: rows are added up to two, or every interior row from index
            // 1 is removed, keeping the first and last.
            if (this.RowCount < 2)
            {
                this.AddRows(2 - this.RowCount);
            }
            else
            {
                if (this.RowCount - 2 > 0) this.RemoveRows(1, this.RowCount - 2);
            }

            // Each default is the column minimum when bounds exist, otherwise 0. Each SetValue on
            // an editable column fires CellValueChanged and so triggers a refresh.
            this.RateColumn.SetValue(0, this.RateColumn.Bounds != null ? this.RateColumn.Bounds.Min : 0d);
            this.RateColumn.SetValue(1, this.RateColumn.Bounds != null ? this.RateColumn.Bounds.Min : 0d);
            this.SetPointColumn.SetValue(0, this.InitialSetPoint);
            this.SetPointColumn.SetValue(1, this.SetPointColumn.Bounds != null ? this.SetPointColumn.Bounds.Min : 0d);
            this.HoldTimeColumn.SetValue(0, this.InitialTime);
            this.HoldTimeColumn.SetValue(1, this.HoldTimeColumn.Bounds != null ? this.HoldTimeColumn.Bounds.Min : 0d);
            // Set explicitly so row 0's time is correct even if the refresh above returned early
            // because row 0 was incomplete.
            this.CurrentTimeColumn.SetValue(0, this.InitialTime);
        }

        public bool IsRowComplete(int rowIndex)
        {
            // An index past the end counts as incomplete rather than throwing.
            if (rowIndex > this.RowCount - 1) return false;
            return (!this.RateColumn.IsEmpty(rowIndex)) && (!this.SetPointColumn.IsEmpty(rowIndex)) && (!this.HoldTimeColumn.IsEmpty(rowIndex));
        }
    }
}
