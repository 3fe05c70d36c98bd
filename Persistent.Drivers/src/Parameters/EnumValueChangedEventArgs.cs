/*
 * Carries the newly selected zero-based element index from EnumParameter.Set.
 */
using System;


namespace Persistent.Drivers.Parameters
{
    public class EnumValueChangedEventArgs : EventArgs
    {
        #region constructors
        public EnumValueChangedEventArgs(int value)
        {
            Value = value;
        }
        #endregion

        public int Value { get; private set; }
    }
}
