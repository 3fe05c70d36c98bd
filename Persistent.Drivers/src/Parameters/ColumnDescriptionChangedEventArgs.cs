namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Evenements du changement de la description d'une colonne.
    /// </summary>
    public class ColumnDescriptionChangedEventArgs : DescriptionChangedEventArgs
    {
        /// <summary>
        /// Index de la colonne en cours.
        /// </summary>
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="columnIndex">Index de la colonne.</param>
        /// <param name="description">Description de la colonne.</param>
        public ColumnDescriptionChangedEventArgs(int columnIndex, string description) : base(description)
        {
            // The index is the column's position in its table when the description changed.
            ColumnIndex = columnIndex;
        }
    }
}
