/*
 * Carries the full element list when EnumParameter raises StringValueChanged after an element's
 * text is replaced.
 */
using System;
using System.Collections.ObjectModel;


namespace Persistent.Drivers.Parameters
{
    public class EnumStringValueChangedEventArgs : EventArgs
    {
        #region constructors
        public EnumStringValueChangedEventArgs(ReadOnlyCollection<EnumString> enumStrings)
        {
            this.EnumStringsCollection = enumStrings;
        }
        #endregion

        public ReadOnlyCollection<EnumString> EnumStringsCollection { get; private set; }
    }
}
