using Persistent.Drivers.Utilities;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Evenements du string false dans une colonne de booléens.
    /// </summary>
    public class BooleanColumnFalseStringChangedEventArgs : TypedEventArgs<string>
    {
        /// <summary>
        /// Index de la colonne.
        /// </summary>
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="columnIndex">Index de la colonne.</param>
        /// <param name="value">Valeur à considérer comme false.</param>
        public BooleanColumnFalseStringChangedEventArgs(int columnIndex, string value) : base(value)
        {
            // The index is captured at raise time, like the true-string event; the text may be
            // null if the column's false text was set to null.
            ColumnIndex = columnIndex;
        }
    }
}
