using System.Diagnostics.CodeAnalysis;
using Persistent.Drivers.Utilities;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Evenements du changement d'une chaîne de cellule.
    /// </summary>
    //"NamingConventions" => as this class is called with method wich contains "type", we do not have to warn.
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    public class CellValueAsStringChangedEventArgs : TypedEventArgs<string>
    {
        /// <summary>
        /// Index de la colonne dont la cellule a changé de valeur.
        /// </summary>
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// Index de la ligne dont la cellule a changé de valeur.
        /// </summary>
        public int RowIndex { get; private set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="columnIndex">L'index de la colonne contenant la cellule à changer.</param>
        /// <param name="rowIndex">L'index de la ligne contenant la cellule à changer.</param>
        /// <param name="value">La valeur de la cellule en chaîne.</param>
        public CellValueAsStringChangedEventArgs(int columnIndex, int rowIndex, string value) : base(value)
        {
            // The column and row indexes together locate the cell at raise time; the value is its
            // display text formed with the current culture. Both indexes may become stale after
            // rows or columns are inserted or removed.
            ColumnIndex = columnIndex;
            RowIndex = rowIndex;
        }
    }
}
