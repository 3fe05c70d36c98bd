using System;
using Persistent.Drivers.Utilities;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// Event arguments for a change in textable widget's value.
    /// </summary>
    public class TextValueChangedEventArgs : TypedEventArgs<String>
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">The new value of the parameter.</param>
        public TextValueChangedEventArgs(String value)
            : base(value)
        {
        }

        #endregion
    }
}
