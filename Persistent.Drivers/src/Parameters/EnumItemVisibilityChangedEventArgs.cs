/*
 * Carries the enum's full element list, with each element's visibility, when EnumParameter raises
 * ItemVisibilityChanged.
 */
using System;
using System.Collections.ObjectModel;


namespace Persistent.Drivers.Parameters
{
    public class EnumItemVisibilityChangedEventArgs : EventArgs
    {
        #region constructors
        public EnumItemVisibilityChangedEventArgs(ReadOnlyCollection<EnumString> enumStrings)
        {
            this.EnumStringsCollection = enumStrings;
        }
        #endregion

        public ReadOnlyCollection<EnumString> EnumStringsCollection { get; private set; }
    }
}
