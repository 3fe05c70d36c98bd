namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// A mutable option entry. Changing Visible directly raises no event, so callers should use the
    /// parameter methods to keep subscribers informed.
    /// </summary>
    public class EnumString
    {
        /// <summary>
        /// Get/set enum value
        /// </summary>
        public string Value { get;  set; }
        /// <summary>
        /// Get/set element visibility
        /// </summary>
        public bool Visible { get;  set; }

        public EnumString(string value, bool visible)
        {
            Value = value;
            Visible = visible;
        }

        public EnumString(string value) : this(value, true) {}
    }
}
