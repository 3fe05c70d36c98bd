using System;
using System.ComponentModel.Design;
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
}
