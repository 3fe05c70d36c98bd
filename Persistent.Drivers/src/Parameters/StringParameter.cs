using System;
using System.Text.RegularExpressions;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// The event data class described for the ValueChanged event on a StringParameter.
    /// </summary>
    public class StringValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the value property.
        /// </summary>
        public string Value
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the StringValueChangedEventArgs class.
        /// </summary>
        public StringValueChangedEventArgs(string value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// The event data class described for the MaskChanged event on a string parameter.
    /// </summary>
    public class StringMaskChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the mask property.
        /// </summary>
        public Regex Mask
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the StringMaskChangedEventArgs class.
        /// </summary>
        public StringMaskChangedEventArgs(Regex mask)
        {
            Mask = mask;
        }
    }


    /// <summary>
    /// <para>This class represents a string parameter for a model executions.</para>
    /// <para>It stores string value and a mask that can be used to check input.</para>
    /// </summary>
    public class StringParameter : SingleParameter
    {
        string mValue;
        /// <summary>
        /// A null mask means every string is accepted.
        /// </summary>
        Regex mMask = null;

        #region Change Events

        /// <summary>
        /// Occurs when Value changes.
        /// </summary>
        public event EventHandler<StringValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// Occurs when Mask changes.
        /// </summary>
        public event EventHandler<StringMaskChangedEventArgs> MaskChanged;

        /// <summary>
        /// Raise value changed event
        /// </summary>
        void OnValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new StringValueChangedEventArgs(mValue));
            }
        }

        /// <summary>
        /// Raise mask changed event
        /// </summary>
        void OnMaskChanged()
        {
            if (MaskChanged != null)
            {
                MaskChanged(this, new StringMaskChangedEventArgs(mMask));
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the StringParameter class.
        /// </summary>
        /// <param name="identifier">The identifier of the parameter</param>
        /// <param name="name">The display name of the parameter</param>
        /// <param name="initialValue">Initial Value of the parameter</param>
        public StringParameter(string identifier, string name, string initialValue) : base(identifier, name)
        {
            // The initial value skips the mask check, and no mask is set at this point anyway.
            mValue = initialValue;
        }

        /// <summary>
        /// Gets or sets the Value of the parameter.
        /// </summary>
        public string Value
        {
            get
            {
                return mValue;
            }
            set
            {
                // The unchanged test comes before validation, so reassigning the current value
                // never throws, even if it no longer matches a mask set later.
                if (value != mValue)
                {
                    // A rejected value throws and leaves the stored value and listeners untouched.
                    if(!IsStringValid(value))
                        throw new Exceptions.InvalidStringException(Name, value);
                    else    
                    {
                        mValue = value;
                        OnValueChanged();
                    }      
                }
            }
        }

        /// <summary>
        /// Gets or sets the Mask of the parameter.
        /// </summary>
        public Regex Mask
        {
            get
            {
                return mMask;
            }
            set
            {
                // Masks count as equal when both are null or their pattern text matches; Regex
                // options are not compared, so a mask that differs only in options raises no
                // event.
                if ((value == null || mMask == null) && !object.Equals(mMask, value) || value != null && value.ToString() != mMask.ToString())
                {
                    // Changing the mask does not recheck the current value against it.
                    mMask = value;
                    OnMaskChanged();
                }
            }
        }

        /// <summary>
        /// Check if the input string matches the mask or not. A mask set to null 
        /// always return true.
        /// </summary>
        /// <param name="text">Text to verify.</param>
        /// <returns>True if text is valid.</returns>
        public bool IsStringValid(string text)
        {
            // With a mask set, a null text makes Regex.IsMatch throw ArgumentNullException.
            return (mMask == null || mMask.IsMatch(text));
        }

        ///<summary>
        ///Accepts a parameter visitor
        ///</summary>
        ///<param name="visitor">The visitor</param>
        public override void Accept(IParameterVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Get the converted string value of the current parameter.
        /// </summary>
        /// <returns>string representation of the current object.</returns>
        public override string ValueToString()
        {
            // Returns the raw value; null stays null.
            return Value;
        }
    }
}
