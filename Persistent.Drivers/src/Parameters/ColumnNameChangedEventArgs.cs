namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Evenements du nom d'une colonne.
    /// </summary>
    public class ColumnNameChangedEventArgs : NameChangedEventArgs
    {
        /// <summary>
        /// L'index de la colonne en cours.
        /// </summary>
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="columnIndex">Index de la colonne.</param>
        /// <param name="name">Nom de la colonne.</param>
        public ColumnNameChangedEventArgs(int columnIndex, string name) : base(name)
        {
            // The index lets table-level handlers find the renamed column without a reference to
            // it.
            ColumnIndex = columnIndex;
        }
    }
}
