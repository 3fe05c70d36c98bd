using System;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Evenements du changement des paramètres d'une colonne.
    /// </summary>
    public class ColumnSettingsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Nom de la colonne.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Description de la colonne.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Index de la colonne.
        /// </summary>
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="columnIndex">Index de la colonne.</param>
        /// <param name="name">Nom de la colonne.</param>
        /// <param name="description">Description de la colonne.</param>
        public ColumnSettingsChangedEventArgs(int columnIndex, string name, string description)
        {
            // The index identifies the column in its table when the event was raised; handlers
            // should not assume it still matches after columns are added or removed.
            ColumnIndex = columnIndex;
            Name = name;
            Description = description;
        }
    }
}
