using Persistent.Drivers.Utilities;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// Event arguments for a change in boolean widget's value.
    /// </summary>
    public class BooleanValueChangedEventArgs : TypedEventArgs<bool>
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">The new value of the parameter.</param>
        public BooleanValueChangedEventArgs(bool value)
            : base(value)
        {
        }

        #endregion
    }

    /// <summary>
    /// Event arguments for a change in enumeration widget's value.
    /// </summary>
    public class EnumValueChangedEventArgs : TypedEventArgs<int>
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">The new value of the parameter.</param>
        public EnumValueChangedEventArgs(int value)
            : base(value)
        {
        }

        #endregion
    }
}
