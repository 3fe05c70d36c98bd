using Persistent.Drivers.Utilities;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Evenements du string vrai dans une colonne de booléens.
    /// </summary>
    public class BooleanColumnTrueStringChangedEventArgs : TypedEventArgs<string>
    {
        /// <summary>
        /// Index de la colonne.
        /// </summary>
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="columnIndex">Index de la colonne.</param>
        /// <param name="value">Valeur à considérer comme true.</param>
        public BooleanColumnTrueStringChangedEventArgs(int columnIndex, string value) : base(value)
        {
            // The index is captured at the moment the event is raised, so a handler that reads it
            // later sees the column's position at that time, not after any reordering.
            ColumnIndex = columnIndex;
        }
    }
}
