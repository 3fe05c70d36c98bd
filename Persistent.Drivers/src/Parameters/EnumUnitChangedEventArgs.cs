/*
 * Carries the new unit when EnumParameter's Unit property changes to a different value.
 */
using System;
using Persistent.Drivers.Utilities.Units;


namespace Persistent.Drivers.Parameters
{
    public class EnumUnitChangedEventArgs : EventArgs
    {
        #region constructors
        public EnumUnitChangedEventArgs(Unit unit)
        {
            this.Unit = unit;
        }
        #endregion

        public Unit Unit { get; private set; }
    }
}
