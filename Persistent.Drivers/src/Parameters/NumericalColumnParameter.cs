/*
 * A table column of numbers of type T, where each cell can be empty, with bounds, unit and
 * precision held in a NumericalParameter<T> used as the column's settings. SetValue throws
 * OutOfBoundsException when the bounds reject a value, and SetValueAndTruncateToBounds clamps
 * first. Both reach InternalSetValue, which acts only when the value differs or the cell is empty:
 * it raises CellValueAboutToBeChanged, stores the value, then raises CellValueChanged and the base
 * string-change notification. Setting Precision, Unit or Bounds updates the settings, raises that
 * setting's own event and then ColumnSettingsChanged. A new non-null Bounds also clamps the
 * existing non-empty cells. Text conversion goes through Formatting using the column precision.
 */
using System;

using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// The parameterless constructor leaves mValue at default(T) with IsEmpty true. Any assignment,
    /// including default(T), marks the cell as filled, and nothing here can empty it again.
    /// </summary>
    internal class NumericalCell<T> : ICell
        where T : IConvertible, IComparable
    {
        private T mValue;

        public NumericalCell(T value)
        {
            this.IsEmpty = false;
            this.Value = value;
        }

        public NumericalCell()
        {
            this.IsEmpty = true;
        }

        public T Value
        {
            get { return this.mValue; }

            set
            {
                this.IsEmpty = false;
                this.mValue = value;
            }
        }

        public bool IsEmpty { get; private set; }
    }

    public class NumericalColumnCellValueChangedEventArgs<T> : TypedEventArgs<T> where T : IConvertible, IComparable
    {
        public int ColumnIndex { get; private set; }

        public int RowIndex { get; private set; }

        public NumericalColumnCellValueChangedEventArgs(int columnIndex, int rowIndex, T value)
            : base(value)
        {
            this.ColumnIndex = columnIndex;
            this.RowIndex = rowIndex;
        }
    }

    public class NumericalColumnPrecisionChangedEventArgs : TypedEventArgs<int>
    {
        public int ColumnIndex { get; private set; }

        public NumericalColumnPrecisionChangedEventArgs(int columnIndex, int value)
            : base(value)
        {
            this.ColumnIndex = columnIndex;
        }
    }

    public class NumericalColumnUnitsChangedEventArgs : TypedEventArgs<Unit>
    {
        public int ColumnIndex { get; private set; }

        public NumericalColumnUnitsChangedEventArgs(int columnIndex, Unit value)
            : base(value)
        {
            this.ColumnIndex = columnIndex;
        }
    }

    public class NumericalColumnBoundsChangedEventArgs<T> : TypedEventArgs<Bounds<T>> where T : IConvertible, IComparable
    {
        public int ColumnIndex { get; private set; }

        public NumericalColumnBoundsChangedEventArgs(int columnIndex, Bounds<T> value)
            : base(value)
        {
            this.ColumnIndex = columnIndex;
        }
    }

    public class NumericalColumnSettingsChangedEventArgs : ColumnSettingsChangedEventArgs
    {
        public string Min { get; private set; }

        public string Max { get; private set; }

        public Unit Unit { get; private set; }

        public int Precision { get; private set; }

        /// <summary>
        /// Min and Max are captured as strings from StringBounds, so listeners can show the
        /// settings without knowing T.
        /// </summary>
        public NumericalColumnSettingsChangedEventArgs(int columnIndex, string name, string description, StringBounds stringBounds, Unit unit, int precision)
            : base(columnIndex, name, description)
        {
            this.Min = stringBounds.Min;
            this.Max = stringBounds.Max;
            this.Unit = unit;
            this.Precision = precision;
        }
    }

    public class NumericalColumnParameter<T> : ColumnParameter
        where T : IConvertible, IComparable
    {
        /// <summary>
        /// Uses an "as" cast, so it would be null if SettingsParameter were not a
        /// NumericalParameter&lt;T&gt;. Every public constructor chains to the protected one, which
        /// stores a NumericalParameter&lt;T&gt;.
        /// </summary>
        private NumericalParameter<T> NumericalSettingsParameter
        {
            get { return this.SettingsParameter as NumericalParameter<T>; }
        }

        #region constructors

        public NumericalColumnParameter(string identifier, string name, Unit parameterUnit, int precision)
            : this(identifier, name, null, parameterUnit, precision)
        {
        }

        public NumericalColumnParameter(string identifier, string name, Unit parameterUnit)
            : this(identifier, name, parameterUnit, 0)
        {
        }

        /// <summary>
        /// The settings start with default(T) as their value. The shorter overloads pass precision
        /// 0, and a null bounds, meaning unbounded.
        /// </summary>
        public NumericalColumnParameter(string identifier, string name, Bounds<T> bounds, Unit parameterUnit,
            int precision)
            : this(
                new NumericalParameter<T>(identifier, name, default(T), bounds, parameterUnit, precision))
        {
        }

        /// <summary>
        /// The column's identifier and name are taken from the settings object, so the two always
        /// match at construction.
        /// </summary>
        protected NumericalColumnParameter(NumericalParameter<T> settings)
            : base(settings.Identifier, settings.Name)
        {
            this.SettingsParameter = settings;
        }

        public NumericalColumnParameter(string identifier, string name, Bounds<T> bounds, Unit parameterUnit)
            : this(identifier, name, bounds, parameterUnit, 0)
        {
        }

        #endregion

        #region CellValueChanged event

        public event EventHandler<NumericalColumnCellValueChangedEventArgs<T>> CellValueChanged;

        /// <summary>
        /// The typed event comes first, then OnCellValueAsStringChanged, so text-based listeners
        /// are notified even when no typed handler is attached.
        /// </summary>
        private void EmitCellValueChanged(int index, T value)
        {
            EventHandler<NumericalColumnCellValueChangedEventArgs<T>> eh = this.CellValueChanged;
            if (eh != null)
            {
                eh(this, new NumericalColumnCellValueChangedEventArgs<T>(this.ColumnIndex, index, value));
            }

            this.OnCellValueAsStringChanged(index);
        }

        #endregion

        #region CellValueAboutToBeChanged event

        /// <summary>
        /// Raised before the cell is written, with the new value in the arguments, so a handler
        /// calling GetValue still sees the old value.
        /// </summary>
        private void EmitCellValueAboutToBeChanged(int index, T value)
        {
            EventHandler<NumericalColumnCellValueChangedEventArgs<T>> eh = this.CellValueAboutToBeChanged;
            if (eh != null)
            {
                eh(this, new NumericalColumnCellValueChangedEventArgs<T>(this.ColumnIndex, index, value));
            }
        }

        public event EventHandler<NumericalColumnCellValueChangedEventArgs<T>> CellValueAboutToBeChanged;

        #endregion

        #region Settings events

        #region PrecisionChanged

        public event EventHandler<NumericalColumnPrecisionChangedEventArgs> PrecisionChanged;

        private void EmitPrecisionChanged(int value)
        {
            EventHandler<NumericalColumnPrecisionChangedEventArgs> eh = this.PrecisionChanged;
            if (eh != null)
            {
                eh(this, new NumericalColumnPrecisionChangedEventArgs(this.ColumnIndex, value));
            }

            this.OnColumnSettingsChanged();
        }

        #endregion

        #region BoundsChanged

        public event EventHandler<NumericalColumnBoundsChangedEventArgs<T>> BoundsChanged;

        private void EmitBoundsChanged(Bounds<T> value)
        {
            EventHandler<NumericalColumnBoundsChangedEventArgs<T>> eh = this.BoundsChanged;
            if (eh != null)
                eh(this, new NumericalColumnBoundsChangedEventArgs<T>(this.ColumnIndex, value));
            this.OnColumnSettingsChanged();
        }

        #endregion

        #region UnitsChanged

        public event EventHandler<NumericalColumnUnitsChangedEventArgs> UnitsChanged;

        private void EmitUnitsChanged(Unit value)
        {
            EventHandler<NumericalColumnUnitsChangedEventArgs> eh = this.UnitsChanged;
            if (eh != null)
            {
                eh(this, new NumericalColumnUnitsChangedEventArgs(this.ColumnIndex, value));
            }

            this.OnColumnSettingsChanged();
        }

        #endregion

        #region ColumnSettingsChanged

        public event EventHandler<NumericalColumnSettingsChangedEventArgs> ColumnSettingsChanged;

        /// <summary>
        /// Called by every Emit for precision, bounds and unit after the setting has been stored,
        /// so the snapshot already holds the new value.
        /// </summary>
        protected override void OnColumnSettingsChanged()
        {
            EventHandler<NumericalColumnSettingsChangedEventArgs> eh = this.ColumnSettingsChanged;
            if (eh != null)
            {
                eh(this, new NumericalColumnSettingsChangedEventArgs(this.ColumnIndex, this.Name, this.Description, this.NumericalSettingsParameter.BoundsToString, this.Unit, this.Precision));
            }
        }

        #endregion

        #endregion
        
        protected override ICell NewCell()
        {
            // The base table creates cells through this override, so new rows start empty.
            return new NumericalCell<T>();
        }

        #region value

        public T GetValue(int index)
        {
            // An empty cell returns default(T), for example 0.0 for double, rather than failing;
            // check emptiness separately when it matters.
            return ((NumericalCell<T>)this.Cells[index]).Value;
        }

        public void SetValue(int index, T value)
        {
            // A null Bounds accepts any value.
            if (this.NumericalSettingsParameter.Bounds == null || this.NumericalSettingsParameter.Bounds.Check(value))
            {
                NumericalCell<T> actualValue = (NumericalCell<T>)this.Cells[index];
                this.InternalSetValue(index, value, actualValue);
            }
            else
                throw new OutOfBoundsException<T>(value, this.NumericalSettingsParameter.Bounds, this.Name);
        }

        private void InternalSetValue(int index, T value, NumericalCell<T> actualValue)
        {
            // An empty cell is always written, even when the value equals default(T). Writing 0.0
            // into a fresh double cell therefore still raises both events, while writing an equal
            // value into a filled cell raises none.
            if (!actualValue.Value.Equals(value) || actualValue.IsEmpty)
            {
                this.EmitCellValueAboutToBeChanged(index, value);

                actualValue.Value = value;

                this.EmitCellValueChanged(index, value);
            }
        }

        public void SetValueAndTruncateToBounds(int index, T value)
        {
            if (this.Bounds != null)
            {
                // CheckBounds reports below the range as negative and above as positive. Example:
                // with bounds 0..100, 120 becomes 100 and then passes SetValue's check.
                int valueRelPosition = this.Bounds.CheckBounds(value);
                if (valueRelPosition < 0)
                    value = this.Bounds.Min;
                else if (valueRelPosition > 0)
                    value = this.Bounds.Max;
            }
            this.SetValue(index, value);
        }

        #endregion

        #region precision

        public int Precision
        {
            get { return this.NumericalSettingsParameter.Precision; }

            set
            {
                // Assigning the current precision raises no events.
                if (this.NumericalSettingsParameter.Precision == value)
                    return;
                this.NumericalSettingsParameter.Precision = value;
                this.EmitPrecisionChanged(value);
            }
        }

        #endregion

        public override void StringToValue(int index, string value, IFormatProvider culture)
        {
            // The parsed value still goes through SetValue, so out-of-range text throws
            // OutOfBoundsException.
            this.SetValue(index, Formatting.StringToValue<T>(value, culture));
        }

        public override string ValueToString(int index, IFormatProvider culture)
        {
            // Empty cells are formatted as default(T).
            return Formatting.ValueToString(this.GetValue(index), this.Precision, culture);
        }

        #region units

        public Unit Unit
        {
            get { return this.NumericalSettingsParameter.Unit; }

            set
            {
                if (this.NumericalSettingsParameter.Unit == value)
                    return;

                // Only the settings change; stored cell values are not converted to the new unit.
                this.NumericalSettingsParameter.Unit= value;

                this.EmitUnitsChanged(value);
            }
        }

        #endregion

        #region bounds

        public Bounds<T> Bounds
        {
            get { return this.NumericalSettingsParameter.Bounds; }

            set
            {
                if (this.NumericalSettingsParameter.Bounds == value)
                    return;

                if (value != null)
                {
                    // A non-null Bounds goes through SetValueAndBounds with value.Min as the
                    // settings value, while a null Bounds only clears the bounds.
                    this.NumericalSettingsParameter.SetValueAndBounds(value.Min, value);
                }
                else
                {
                    this.NumericalSettingsParameter.Bounds = value;
                }

                // BoundsChanged fires before any clamping, so its handlers may still find
                // out-of-range cells. Each cell the clamping then changes raises its own
                // about-to-change and changed events.
                this.EmitBoundsChanged(value);

                if (value != null)
                {
                    this.ChangeCellsValueIfOutOfBounds(value);
                }
            }
        }

        private void ChangeCellsValueIfOutOfBounds(Bounds<T> value)
        {
            // Clamping calls InternalSetValue directly, bypassing SetValue's bounds check, and
            // skips empty cells. Example: with bounds 10..20, a cell holding 25 becomes 20 and one
            // holding 5 becomes 10.
            for (int index = 0; index < Cells.Count; index++)
            {
                NumericalCell<T> cell = Cells[index] as NumericalCell<T>;
                if (!cell.IsEmpty)
                {
                    int valueRelPosition = value.CheckBounds(cell.Value);
                    if (valueRelPosition > 0)
                        this.InternalSetValue(index, value.Max, cell);
                    else if (valueRelPosition < 0)
                        this.InternalSetValue(index, value.Min, cell);
                }
            }
        }

        #endregion

        public override void Accept(IColumnParameterVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override object GetValueAsObject(int index)
        {
            return this.GetValue(index);
        }
    }
}
