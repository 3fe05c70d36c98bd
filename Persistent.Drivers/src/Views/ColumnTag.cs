/*
 * Per-column metadata kept in a grid column's Tag: the description the tooltip shows plus flags,
 * enabled and writable by default, with decimal-separator replacement off.
 */
namespace Persistent.Drivers.Views
{
    public class ColumnTag
    {
        public ColumnTag(string description)
        {
            Description = description;
            Enabled = true;
            ReadOnly = false;
        }

        public string Description { get; set; }
        public bool Enabled { get; set; }
        public bool ReadOnly { get; set; }
        public bool NumericalPadDecimalSeparatorReplacement { get; set; }
    }
}
