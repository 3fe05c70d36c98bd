namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Evenements du changement des paramètres d'une colonne de booléens.
    /// </summary>
    public class BooleanColumnSettingsChangedEventArgs : ColumnSettingsChangedEventArgs
    {
        /// <summary>
        /// Valeur à considérer comme true.
        /// </summary>
        public string TrueValue { get; private set; }

        /// <summary>
        /// Valeur à considérer comme false.
        /// </summary>
        public string FalseValue { get; private set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="columnIndex">Index de la colonne.</param>
        /// <param name="name">Nom de la colonne.</param>
        /// <param name="description">Description de la colonne.</param>
        /// <param name="trueValue">Valeur à considérer comme true.</param>
        /// <param name="falseValue">Valeur à considérer comme false.</param>
        public BooleanColumnSettingsChangedEventArgs(int columnIndex, string name, string description, string trueValue, string falseValue) : base(columnIndex, name, description)
        {
            // Both display texts are passed together with name and description so a single handler
            // can refresh a whole column header from one event, whichever setting changed.
            TrueValue = trueValue;
            FalseValue = falseValue;
        }
    }
}
