using System;
using System.ComponentModel.Design;
using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;
namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// The event data class described for the ValueChanged event on a numerical parameter.
    /// </summary>
    /// <typeparam name="T">A type which implements IConvertible and IComparable, and has a parameterless 
    /// constructor.</typeparam>
    public class NumericalValueChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Gets the converted value property.
        /// </summary>
        public T Value
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the NumericalValueChangedEventArgs class.
        /// </summary>
        public NumericalValueChangedEventArgs(T value)
        {
            // The args hold the value given at raise time; later changes to the parameter do not
            // change them.
            Value = value;
        }
    }

    /// <summary>
    /// The event data class described for the BoundsChanged event on a numerical parameter.
    /// </summary>
    /// <typeparam name="T">A type which implements IConvertible and IComparable, and has a parameterless 
    /// constructor.</typeparam>
    public class NumericalBoundsChangedEventArgs<T> : EventArgs where T : IConvertible, IComparable
    {
        /// <summary>
        /// Gets the Bounds property.
        /// </summary>
        public Bounds<T> Bounds
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the NumericalBoundsChangedEventArgs class.
        /// </summary>
        public NumericalBoundsChangedEventArgs(Bounds<T> bounds)
        {
            // Bounds<T> shares the same IConvertible and IComparable constraint as the parameter
            // it describes.
            Bounds = bounds;
        }
    }

    /// <summary>
    /// The event data class described for the PrecisionChanged event on a numerical parameter.
    /// </summary>
    public class NumericalPrecisionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the Precision property.
        /// </summary>
        public int Precision
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the NumericalPrecisionChangedEventArgs class.
        /// </summary>
        public NumericalPrecisionChangedEventArgs(int precision)
        {
            // The precision is passed as given; this class does no range checks on it.
            Precision = precision;
        }
    }

    /// <summary>
    /// The event data class described for the UnitChanged event on a numerical parameter.
    /// </summary>
    public class NumericalUnitChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the Unit property.
        /// </summary>
        public Unit Unit
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the NumericalUnitChangedEventArgs class.
        /// </summary>
        public NumericalUnitChangedEventArgs(Unit unit)
        {
            // The Unit reference is handed to handlers as is.
            Unit = unit;
        }
    }

    /// <summary>
    /// <para>This class represents a numerical parameter.</para>
    /// <para>It stores a value with its bounds (null means unbounded), its precision and its unit.</para>
    /// </summary>
    /// <typeparam name="T">Type of the value (int, double...).</typeparam>
    public class NumericalParameter<T> : SingleParameter where T : IConvertible, IComparable
    {
        private T mValue;
        private Bounds<T> mBounds;
        private int mPrecision;
        private Unit mUnit;

        #region Change Events

        /// <summary>
        /// Occurs when Value changes.
        /// </summary>
        public event EventHandler<NumericalValueChangedEventArgs<T>> ValueChanged;

        /// <summary>
        /// Occurs when Bounds changes.
        /// </summary>
        public event EventHandler<NumericalBoundsChangedEventArgs<T>> BoundsChanged;

        /// <summary>
        /// Occurs when Precision changes.
        /// </summary>
        public event EventHandler<NumericalPrecisionChangedEventArgs> PrecisionChanged;

        /// <summary>
        /// Occurs when Unit changes.
        /// </summary>
        public event EventHandler<NumericalUnitChangedEventArgs> UnitChanged;

        void OnValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new NumericalValueChangedEventArgs<T>(mValue));
            }
        }

        void OnBoundsChanged()
        {
            if (BoundsChanged != null)
            {
                BoundsChanged(this, new NumericalBoundsChangedEventArgs<T>(mBounds));
            }
        }

        void OnPrecisionChanged()
        {
            if (PrecisionChanged != null)
            {
                PrecisionChanged(this, new NumericalPrecisionChangedEventArgs(mPrecision));
            }
        }

        void OnUnitChanged()
        {
            if (UnitChanged != null)
            {
                UnitChanged(this, new NumericalUnitChangedEventArgs(mUnit));
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new unbounded instance with a precision of 0.
        /// </summary>
        public NumericalParameter(string identifier, string name, T initialValue, Unit parameterUnit)
            : this(identifier, name, initialValue, null, parameterUnit, 0)
        {
        }

        /// <summary>
        /// Initializes a new unbounded instance.
        /// </summary>
        public NumericalParameter(string identifier, string name, T initialValue, Unit parameterUnit, int precision)
            : this(identifier, name, initialValue, null, parameterUnit, precision)
        {
        }

        /// <summary>
        /// Initializes a new instance with a precision of 0.
        /// </summary>
        public NumericalParameter(string identifier, string name, T initialValue, Bounds<T> bounds, Unit parameterUnit)
            : this(identifier, name, initialValue, bounds, parameterUnit, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the NumericalParameter class.
        /// </summary>
        /// <param name="identifier">The identifier of the parameter</param>
        /// <param name="name">The display name of the parameter</param>
        /// <param name="initialValue">Initial Value of the parameter, not checked against the bounds</param>
        /// <param name="bounds">Bounds of the value, null for none</param>
        /// <param name="parameterUnit">Unit of the value</param>
        /// <param name="precision">Number of decimals shown</param>
        public NumericalParameter(string identifier, string name, T initialValue, Bounds<T> bounds, Unit parameterUnit, int precision)
            : base(identifier, name)
        {
            mValue = initialValue;
            mBounds = bounds;
            mUnit = parameterUnit;
            mPrecision = precision;
        }

        /// <summary>
        /// Gets or sets the Value of the parameter.
        /// </summary>
        /// <exception cref="OutOfBoundsException{T}">The value is out of Bounds.</exception>
        public T Value
        {
            get
            {
                return mValue;
            }
            set
            {
                if (mBounds != null && !mBounds.Check(value))
                {
                    throw new OutOfBoundsException<T>(value, mBounds, Name);
                }

                if (!value.Equals(mValue))
                {
                    mValue = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the bounds of the value (null for none). The value is not checked again.
        /// </summary>
        public Bounds<T> Bounds
        {
            get
            {
                return mBounds;
            }
            set
            {
                if (!object.Equals(value, mBounds))
                {
                    mBounds = value;
                    OnBoundsChanged();
                }
            }
        }

        /// <summary>
        /// Gets the bounds as strings at the current precision (empty strings without bounds).
        /// </summary>
        public StringBounds BoundsToString
        {
            get
            {
                return mBounds == null ? new StringBounds() : mBounds.ToStringBounds(mPrecision);
            }
        }

        /// <summary>
        /// Gets or sets the number of decimals shown.
        /// </summary>
        public int Precision
        {
            get
            {
                return mPrecision;
            }
            set
            {
                if (value != mPrecision)
                {
                    mPrecision = value;
                    OnPrecisionChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the unit of the value.
        /// </summary>
        public Unit Unit
        {
            get
            {
                return mUnit;
            }
            set
            {
                if (value != mUnit)
                {
                    mUnit = value;
                    OnUnitChanged();
                }
            }
        }

        public string UnitToString()
        {
            return Tools.UnitToString(mUnit);
        }

        /// <summary>
        /// Sets the bounds, then the value, which is checked against them.
        /// </summary>
        public void SetValueAndBounds(T value, Bounds<T> bounds)
        {
            Bounds = bounds;
            Value = value;
        }

        /// <summary>
        /// Sets the bounds and moves the value to the nearest bound if it lies outside.
        /// </summary>
        public void SetBoundsAndTruncateValue(Bounds<T> bounds)
        {
            Bounds = bounds;
            if (bounds != null)
            {
                int valueRelPosition = bounds.CheckBounds(mValue);
                if (valueRelPosition < 0)
                    Value = bounds.Min;
                else if (valueRelPosition > 0)
                    Value = bounds.Max;
            }
        }

        /// <summary>
        /// Converts a string to the value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        /// <param name="culture">Format of the string.</param>
        public void StringToValue(string value, IFormatProvider culture)
        {
            Value = Formatting.StringToValue<T>(value, culture);
        }

        /// <summary>
        /// Get the converted string value of the current parameter, at its precision.
        /// </summary>
        /// <returns>string representation of the current object.</returns>
        public override string ValueToString()
        {
            return Formatting.ValueToString(mValue, mPrecision);
        }

        public override void Accept(IParameterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
