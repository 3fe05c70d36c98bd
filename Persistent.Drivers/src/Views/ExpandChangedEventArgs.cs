/*
 * Event data carrying the new expanded state of an ExpandGroupBoxView.
 */
using Persistent.Drivers.Utilities;

namespace Persistent.Drivers.Views
{
    public class ExpandChangedEventArgs : TypedEventArgs<bool>
    {
        public ExpandChangedEventArgs(bool value) : base(value) { }
    }
}
