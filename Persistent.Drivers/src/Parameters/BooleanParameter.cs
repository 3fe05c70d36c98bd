using System;
namespace Persistent.Drivers.Parameters
{
    /// <summary>
    ///  Event data for value changed event
    /// </summary>
    public class BooleanValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the value property.
        /// </summary>
        public bool Value
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the BooleanValueChangedEventArgs class.
        /// </summary>
        public BooleanValueChangedEventArgs(bool value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// Event data for true value changed event
    /// </summary>
    public class BooleanTrueValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the true value property.
        /// </summary>
        public string TrueValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the BooleanTrueValueChangedEventArgs class.
        /// </summary>
        public BooleanTrueValueChangedEventArgs(string trueValue)
        {
            TrueValue = trueValue;
        }
    }

    /// <summary>
    ///  Event data for false value changed event
    /// </summary>
    public class BooleanFalseValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the false value property.
        /// </summary>
        public string FalseValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the BooleanFalseValueChangedEventArgs class.
        /// </summary>
        public BooleanFalseValueChangedEventArgs(string falseValue)
        {
            FalseValue = falseValue;
        }
    }

    /// <summary>
    /// <para>This class represents a boolean parameter. </para>
    /// <para>It stores values True/False and it will convert as string values too.</para>
    /// </summary>
    public class BooleanParameter : SingleParameter
    {
        private bool mValue;
        private string mTrueValue;
        private string mFalseValue;

        #region Change Events

        /// <summary>
        /// Occurs when Value changes.
        /// </summary>
        public event EventHandler<BooleanValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// Occurs when TrueValue changes.
        /// </summary>
        public event EventHandler<BooleanTrueValueChangedEventArgs> TrueValueChanged;

        /// <summary>
        /// Occurs when FalseValue changes.
        /// </summary>
        public event EventHandler<BooleanFalseValueChangedEventArgs> FalseValueChanged;

        /// <summary>
        /// Raise value changed event
        /// </summary>
        void OnValueChanged()
        {
            // With no subscribers, nothing is raised and no event args object is made.
            if (ValueChanged != null)
            {
                ValueChanged(this, new BooleanValueChangedEventArgs(mValue));
            }
        }

        /// <summary>
        /// Raise true value changed event
        /// </summary>
        void OnTrueValueChanged()
        {
            if (TrueValueChanged != null)
            {
                // The new text is carried in the args, so a handler need not read the property
                // back.
                TrueValueChanged(this, new BooleanTrueValueChangedEventArgs(mTrueValue));
            }
        }

        /// <summary>
        /// Raise false value changed event
        /// </summary>
        void OnFalseValueChanged()
        {
            if (FalseValueChanged != null)
            {
                FalseValueChanged(this, new BooleanFalseValueChangedEventArgs(mFalseValue));
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the BooleanParameter class, with True/False as default convert strings.
        /// </summary>
        /// <param name="identifier">The identifier of the parameter</param>
        /// <param name="name">The display name of the parameter</param>
        /// <param name="initialValue">Initial Value of the parameter</param>
        public BooleanParameter(string identifier, string name, bool initialValue) :
            this(identifier, name, initialValue, resources.BooleanResources.True, resources.BooleanResources.False)
        {
        }

        /// <summary>
        /// Initializes a new instance of the BooleanParameter class with custom string representations
        /// </summary>
        /// <param name="identifier">The identifier of the parameter</param>
        /// <param name="name">The display name of the parameter</param>
        /// <param name="initialValue">Initial Value of the parameter</param>
        /// <param name="trueValue">The string representation of the true value</param>
        /// <param name="falseValue">The string representation of the false value</param>
        public BooleanParameter(string identifier, string name, bool initialValue, string trueValue, string falseValue) : base(identifier, name)
        {
            // The constructor fills the fields directly, so setting the starting values never
            // raises a change event.
            mValue = initialValue;
            mTrueValue = trueValue;
            mFalseValue = falseValue;
        }

        /// <summary>
        /// Gets or sets the Value of the parameter.
        /// </summary>
        public bool Value
        {
            get
            {
                return mValue;
            }
            set
            {
                // Assigning the same value again raises nothing; only a real change notifies
                // listeners.
                if (value != mValue)
                {
                    mValue = value;
                    OnValueChanged();
                }
            }
        }

        /// <summary>
        /// Get the converted string value of a boolean.
        /// </summary>
        /// <param name="value">The boolean to convert.</param>
        /// <returns>string representation of the specified boolean.</returns>
        public string ValueToString(bool value)
        {
            // Any false value maps to FalseValue, so with identical true and false strings the
            // text cannot be told apart.
            if (value == false)
            {
                return mFalseValue;
            }
            else
            {
                return mTrueValue;
            }
        }

        /// <summary>
        /// Get the converted string value of the current parameter.
        /// </summary>
        /// <returns>string representation of the current object.</returns>
        public override string ValueToString()
        {
            return ValueToString(mValue);
        }

        /// <summary>
        /// Converts a string to a value.
        /// </summary>
        /// <param name="value">The string value to convert.</param>
        public void StringToValue(string value)
        {
            // Matching is exact and case-sensitive; any other text, null included, throws and
            // leaves Value as it was.
            if (!(string.Equals(value, TrueValue) || string.Equals(value, FalseValue)))
                throw new Exceptions.InvalidBooleanStringException(value, Name);

            // If TrueValue and FalseValue are equal, a matching string always sets true.
            Value = string.Equals(TrueValue, value);
        }

        /// <summary>
        /// Gets or sets the converted string value of the true value.
        /// </summary>
        public string TrueValue
        {
            get
            {
                return mTrueValue;
            }
            set
            {
                // String comparison is by content, so assigning an equal string raises no event.
                if (value != mTrueValue)
                {
                    mTrueValue = value;
                    OnTrueValueChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the converted string value of the false value.
        /// </summary>
        public string FalseValue
        {
            get
            {
                return mFalseValue;
            }
            set
            {
                if (value != mFalseValue)
                {
                    mFalseValue = value;
                    OnFalseValueChanged();
                }
            }
        }

        /// <summary>
        /// Serialize the boolean parameter
        /// </summary>
        /// <param name="visitor">The visitor object</param>
        public override void Accept(IParameterVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
