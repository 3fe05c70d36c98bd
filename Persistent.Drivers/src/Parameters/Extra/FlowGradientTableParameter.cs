using System;
using System.Diagnostics.CodeAnalysis;
using Persistent.Drivers.Parameters.resources;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Parameters.Extra
{
  /// <summary>
  /// Argument for a numberOfPumpsChangedEvent.
  /// </summary>
  public class NumberOfPumpsChangedEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="NumberOfPumpsChangedEventArgs"/> class.
    /// </summary>
    /// <param name="numberOfPumps">The new number of pumps.</param>
    public NumberOfPumpsChangedEventArgs(int numberOfPumps)
    {
      this.NumberOfPumps = numberOfPumps;
    }

    /// <summary>
    /// Gets the number of pumps.
    /// </summary>
    public int NumberOfPumps { get; private set; }
  }

  /// <summary>
  /// Represents a Flow Gradient TableParameter.
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
  public class FlowGradientTableParameter : TableParameter
  {
    /// <summary>
    /// Event raised when the number of pumps change.
    /// </summary>
    public event EventHandler<NumberOfPumpsChangedEventArgs> NumberOfPumpsChanged;
    
    /// <summary>
    /// Raises the NumberOfPumpsChanged event.
    /// </summary>
    private void DoNumberOfPumpsChanged()
    {
      if (this.NumberOfPumpsChanged != null)
      {
        // Carries the already-stored count, so handlers reading the table see the same value.
        this.NumberOfPumpsChanged(this, new NumberOfPumpsChangedEventArgs(this.NumberOfPumps));
      }
    }

    #region Fields
    
    /// <summary>
    /// Index to PumpName Mappings Array.
    /// </summary>
    private string[] mPumpIndexToPumpName = new[]
    {
      TranslatableStringsResources.String_A,
      TranslatableStringsResources.String_B,
      TranslatableStringsResources.String_C,
      TranslatableStringsResources.String_D
    };

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="FlowGradientTableParameter"/> class.
    /// </summary>
    /// <param name="identifier">The flow gradient table's unique identifier.</param>
    /// <param name="name">The flow gradient table's displayed name.</param>
    /// <param name="maximumRows">The flow gradient table's maximum number of rows.</param>
    public FlowGradientTableParameter(string identifier, string name, int maximumRows)
      : base(identifier, name, maximumRows)
    {
      // Column order is fixed: time at 0, total flow at 1, pump rates from 2 on, which
      // GetFlowRateColumn depends on.
      this.TimeColumn =
        new NumericalColumnParameter<double>("TIME", TranslatableStringsResources.String_Time, Unit.Minutes, 3);
      this.AddColumn(this.TimeColumn);

      this.FlowColumn =
        new NumericalColumnParameter<double>(
        "FLOW",
        TranslatableStringsResources.String_TotalFlow,
        Unit.MilliliterPerMinute,
        3);
      this.AddColumn(this.FlowColumn);

      for (int i = 0; i < FlowGradientTableParameter.MaximumNumberOfPumps; i++)
      {
        // Each pump rate is a percentage bounded to 0-100, identified RATE1 to RATE4.
        NumericalColumnParameter<double> rateColumn = new NumericalColumnParameter<double>("RATE" + (i + 1), this.mPumpIndexToPumpName[i], new Bounds<double>(0.0, 100.0), Unit.Percent, 3);
        this.AddColumn(rateColumn);
      }

      // Must run after all columns exist, since it writes into every rate column of row 0.
      this.InitializeInitialValues();
      // Starts with all pumps active, so no rate is folded at construction.
      this.SetNumberOfPumps(FlowGradientTableParameter.MaximumNumberOfPumps);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Initializes this FlowGradientTable with default values.
    /// </summary>
    public void InitializeInitialValues()
    {
      // Ensures row 0 exists before writing to it; existing rows past 0 are left untouched.
      if (this.RowCount == 0)
      {
        this.AddRow();
      }

      if (this.TimeColumn.Bounds != null)
      {
        // Starts at the time column's lowest allowed value when bounds are set.
        this.TimeColumn.SetValue(0, this.TimeColumn.Bounds.Min);
      }
      else
      {
        this.TimeColumn.SetValue(0, 0.0);
      }

      // Pump A takes all 100 percent and the others 0, so row 0 sums to 100.
      this.GetFlowRateColumn(0).SetValue(0, 100);
      for (int i = 1; i < FlowGradientTableParameter.MaximumNumberOfPumps; i++)
      {
        this.GetFlowRateColumn(i).SetValue(0, 0);
      }
    }

    /// <summary>
    /// Setting the number of pumps.
    /// </summary>
    /// <param name="numberOfPumps"> Set the numberOfPumps to the value inputed. </param>
    public void SetNumberOfPumps(int numberOfPumps)
    {
      // The value is not checked against 1..MaximumNumberOfPumps.
      this.NumberOfPumps = numberOfPumps;
      double toAdd = 0.0;
      // Example: going to 2 pumps with a row of 40/30/20/10 makes it 70/30/0/0. Inactive pumps are
      // zeroed and their share added to pump A, keeping the row total the same.
      for (int i = this.NumberOfPumps; i < FlowGradientTableParameter.MaximumNumberOfPumps; i++)
      {
        for (int j = 0; j < this.RowCount; j++)
        {
          toAdd = this.GetFlowRateColumn(i).GetValue(j);
          this.GetFlowRateColumn(i).SetValue(j, 0);
          // The sum can pass the 0-100 bound of pump A if the rows did not add to 100 before.
          this.GetFlowRateColumn(0).SetValue(j, this.GetFlowRateColumn(0).GetValue(j) + toAdd);
        }
      }

      this.DoNumberOfPumpsChanged();
    }

    #endregion
    #region Properties: Generic 

    /// <summary>
    /// Gets the maximum number of pumps.
    /// </summary>
    public static int MaximumNumberOfPumps
    {
      get { return 4; }
    }

    /// <summary>
    /// Gets the number of pumps.
    /// </summary>
    public int NumberOfPumps { get; private set; }

    #endregion
    #region Properties: Columns

    /// <summary>
    /// Gets the first column : Time.
    /// </summary>
    public NumericalColumnParameter<double> TimeColumn { get; private set; }

    /// <summary>
    /// Gets the second column : Flow.
    /// </summary>
    public NumericalColumnParameter<double> FlowColumn { get; private set; }

    /// <summary>
    /// Gets a specific rate column by its index (0 -> Rate1).
    /// </summary>
    /// <param name="pumpIndex">Index of the pump.</param>
    /// <returns>A NumericalColumnParameter of type double.</returns>
    public NumericalColumnParameter<double> GetFlowRateColumn(int pumpIndex)
    {
      // Offset 2 skips the time and flow columns, so pump 0 is column 2.
      return this.GetColumn<NumericalColumnParameter<double>>(pumpIndex + 2);
    }
    #endregion
  }
}
