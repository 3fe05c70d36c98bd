namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Cell wrapping a boolean value to be displayed in a Parameter
    /// </summary>
    internal class BooleanCell : ICell
    {
        /// <summary>
        /// Meaningful only when IsEmpty is false; an empty cell reads as false.
        /// </summary>
        private bool mValue;

        /// <summary>
        /// Construct a BooleanCell with initial value
        /// </summary>
        /// <param name="value">Value to be stored in cell</param>
        public BooleanCell(bool value)
        {
            IsEmpty = false;
            mValue = value;
        }

        /// <summary>
        /// Construct an empty BooleanCell
        /// </summary>
        public BooleanCell()
        {
            // mValue keeps its default of false until Value is assigned.
            IsEmpty = true;
        }

        /// <summary>
        /// Gets or sets the value of a boolean cell.
        /// </summary>
        /// <value>The boolean stored in the cell.</value>
        public bool Value
        {
            get
            {
                return mValue;
            }
            set
            {
                // Any assignment, even of false, marks the cell as filled, and it never becomes
                // empty again.
                IsEmpty = false;
                mValue = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this cell is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty { get; private set; }
    }
}
