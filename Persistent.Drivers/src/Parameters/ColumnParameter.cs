using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Resources;

using Persistent.Drivers.Parameters.resources;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Classe de base pour les colonnes de paramètres de tableaux.
    /// </summary>
    public abstract class ColumnParameter : BaseParameter
    {
        #region private events.

        /// <summary>
        /// Evènement du changement du nom de la colonne.
        /// </summary>
        private EventHandler<ColumnNameChangedEventArgs> mColumnNameChangedEvent;

        /// <summary>
        /// Evènement du changement de la description de la colonne.
        /// </summary>
        private EventHandler<ColumnDescriptionChangedEventArgs> mColumnDescriptionChangedEvent;

        /// <summary>
        /// Evènement du changement d'une valeur en chaîne d'une cellule de la colonne.
        /// </summary>
        private EventHandler<CellValueAsStringChangedEventArgs> mCellValueAsStringChangedEvent;
        #endregion

        /// <summary>
        /// Evènement du changement du nom de la colonne.
        /// </summary>
        public event EventHandler<ColumnNameChangedEventArgs> ColumnNameChanged
        {
            add
            {
                // Subscription uses a compare-and-swap loop so concurrent add or remove calls
                // never lose a handler; the loop retries until the field still held the snapshot
                // it combined with.
                EventHandler<ColumnNameChangedEventArgs> handler = mColumnNameChangedEvent;
                EventHandler<ColumnNameChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler + value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mColumnNameChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
            remove
            {
                EventHandler<ColumnNameChangedEventArgs> handler = mColumnNameChangedEvent;
                EventHandler<ColumnNameChangedEventArgs> newEventHandler;
                do
                {
                    // Removing a handler that was never added leaves the delegate unchanged, so
                    // the loop ends after one pass without error.
                    newEventHandler = handler - value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mColumnNameChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
        }

        /// <summary>
        /// Evènement du changement de la description de la colonne.
        /// </summary>
        public event EventHandler<ColumnDescriptionChangedEventArgs> ColumnDescriptionChanged
        {
            add
            {
                EventHandler<ColumnDescriptionChangedEventArgs> handler = mColumnDescriptionChangedEvent;
                EventHandler<ColumnDescriptionChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler + value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mColumnDescriptionChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
            remove
            {
                EventHandler<ColumnDescriptionChangedEventArgs> handler = mColumnDescriptionChangedEvent;
                EventHandler<ColumnDescriptionChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler - value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mColumnDescriptionChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
        }

        /// <summary>
        /// Evènement du changement d'une valeur en chaîne d'une cellule de la colonne. 
        /// </summary>
        public event EventHandler<CellValueAsStringChangedEventArgs> CellValueAsStringChanged
        {
            add
            {
                EventHandler<CellValueAsStringChangedEventArgs> handler = mCellValueAsStringChangedEvent;
                EventHandler<CellValueAsStringChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler + value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mCellValueAsStringChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
            remove
            {
                EventHandler<CellValueAsStringChangedEventArgs> handler = mCellValueAsStringChangedEvent;
                EventHandler<CellValueAsStringChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler - value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mCellValueAsStringChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
        }

        /// <summary>
        /// Les cellules de la colonne.
        /// </summary>
        protected Collection<ICell> Cells { get; private set; }

        /// <summary>
        /// Paramètre qui stocke le format des valeurs des cellules
        /// </summary>
        protected BaseParameter SettingsParameter { get; set; }

        /// <summary>
        /// Singleton de la table parent.
        /// </summary>
        public TableParameter ParentTable { get; internal set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="identifier">L'identifiant du paramètre dans son conteneur voire une référence générique sur un paramètre.</param>
        /// <param name="name">Le nom de la colonne.</param>
        protected ColumnParameter(string identifier, string name) : base(identifier, name)
        {
            // Every column starts with zero rows; rows only appear through the internal add and
            // insert methods, which the owning table is expected to call on all columns alike.
            Cells = new Collection<ICell>();
        }

        /// <summary>
        /// Ajoute une nouvelle ligne.
        /// </summary>
        internal void AddRow()
        {
            Cells.Add(NewCell());
        }

        /// <summary>
        /// Ajoute des nouvelles lignes.
        /// </summary>
        /// <param name="rowCount">Le nombre de lignes.</param>
        internal void AddRows(int rowCount)
        {
            // A negative count is rejected before any cell is added; zero is accepted and adds
            // nothing.
            if (rowCount < 0)
            {
                throw new ArgumentOutOfRangeException(Name, string.Format(CultureInfo.CurrentCulture, ExceptionsResources.ColumnParameterInvalidNumberOfLines, rowCount));
            }

            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                Cells.Add(NewCell());
            }
        }

        /// <summary>
        /// Insère une nouvelle ligne.
        /// </summary>
        /// <param name="index">Indice de la nouvelle ligne.</param>
        internal void InsertRow(int index)
        {
            // Only the lower bound is checked here; an index above the cell count falls through to
            // the collection, which raises its own out-of-range exception.
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Name, index, string.Format(CultureInfo.CurrentCulture, ExceptionsResources.ColumnParameterInsertRow, index, 0, Cells.Count));
            }

            Cells.Insert(index, NewCell());
        }

        /// <summary>
        /// Insère des nouvelles ligne.
        /// </summary>
        /// <param name="index">Indice de la première ligne à insérer.</param>
        /// <param name="rowCount">Le nombre de lignes.</param>
        internal void InsertRows(int index, int rowCount)
        {
            // Inserting repeatedly at the same index places each new cell before the previous one;
            // since all new cells are identical, the result equals a block insert of rowCount
            // cells.
            if (rowCount < 0)
            {
                throw new ArgumentOutOfRangeException(Name, string.Format(CultureInfo.CurrentCulture, ExceptionsResources.ColumnParameterInvalidNumberOfLines, rowCount));
            }

            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                InsertRow(index);
            }
        }

        /// <summary>
        /// Vérifie que les lignes demandées peuvent être supprimées.
        /// </summary>
        /// <param name="index">L'index de la ligne</param>
        /// <param name="rowCount">Nombre de lignes</param>
#pragma warning disable 6121 // disable "The field Cells is not 'static', consider marking the method 'static'" warning
        private void CheckThatRowsCanBeRemoved(int index, int rowCount)
#pragma warning restore 6121
        {
            // An empty column gets a dedicated message when rows are asked for; removing zero rows
            // from an empty column still fails on the index check below, because no index is
            // valid.
            if (Cells.Count == 0 && rowCount > 0) // la colonne est vide alors que l'on veut en supprimer => exception générique de type liste vide.
            {
                throw new ArgumentOutOfRangeException(Name, string.Format(CultureInfo.CurrentCulture, ExceptionsResources.ColumnParameterRemoveRowWhenEmpty, index)); // votre colonne est vide
            }

            // index dans la collection :
            if (index < 0 || index >= Cells.Count)
            {
                throw new ArgumentOutOfRangeException(Name, index, string.Format(CultureInfo.CurrentCulture, ExceptionsResources.ColumnParameterRemoveRow, index, rowCount, 0, Cells.Count));
            }

            // /!\ on teste "jusqu'au bout" : rowCount >= 0 => 3 + rowCount >= 3 + 0 (on teste insertindex)
            if (rowCount < 0 || index + rowCount > Cells.Count)
            {
                throw new ArgumentOutOfRangeException(Name, rowCount, string.Format(CultureInfo.CurrentCulture, ExceptionsResources.ColumnParameterRemoveRow, index, rowCount, 0, Cells.Count));
            }
        }

        /// <summary>
        /// Supprime des lignes.
        /// </summary>
        /// <param name="index">Index de la première ligne à supprimer.</param>
        /// <param name="rowCount">Le nombre de lignes à supprimer.</param>
        internal void RemoveRows(int index, int rowCount)
        {
            // All bounds are checked before the first removal so a bad request never leaves the
            // column partly trimmed.
            CheckThatRowsCanBeRemoved(index, rowCount);
            for (int cellIndex = 0; cellIndex < rowCount; cellIndex++) // la suppression d'une ligne fait "remonter d'un cran" les suivantes d'où l'index constant.
            {
                Cells.RemoveAt(index);
            }
        }

        /// <summary>
        /// Supprime toutes les lignes de la colonne.
        /// </summary>
        internal void ClearRows()
        {
            Cells.Clear();
        }

        /// <summary>
        /// Le nombre de cellules de la colonne.
        /// </summary>
        public int RowCount
        {
            get
            {
                return Cells.Count;
            }
        }

        /// <summary>
        /// Affecte la valeur d'une cellule à partir d'une chaîne.
        /// </summary>
        /// <param name="index">Indice de la cellule.</param>
        /// <param name="value">Valeur en chaîne de la cellule.</param>
        /// <param name="culture">Information au format de la culture.</param>
        public abstract void StringToValue(int index, string value, IFormatProvider culture);

        /// <summary>
        /// Affecte la valeur d'une cellule à partir d'une chaîne.
        /// </summary>
        /// <param name="index">Indice de la cellule.</param>
        /// <param name="value">Valeur en chaîne de la cellule.</param>
        public void StringToValue(int index, string value)
        {
            StringToValue(index, value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Extrait la valeur de la cellule en chaîne.
        /// </summary>
        /// <param name="index">Indice de la cellule.</param>
        /// <returns>La valeur en chaîne de la cellule</returns>
        /// <param name="culture">Information au format de la culture.</param>
        public abstract string ValueToString(int index, IFormatProvider culture);

        /// <summary>
        /// Extrait la valeur de la cellule en chaîne.
        /// </summary>
        /// <param name="index">Indice de la cellule.</param>
        /// <returns>La valeur en chaîne de la cellule</returns>
        public string ValueToString(int index)
        {
            return ValueToString(index, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Indique si une cellule est "vide".
        /// </summary>
        /// <param name="index">Indice de la cellule.</param>
        /// <returns>True si la cellule est "vide".</returns>
        public bool IsEmpty(int index)
        {
            return Cells[index].IsEmpty;
        }

        /// <summary>
        /// Extrait les cellules vides d'une colonne.
        /// </summary>
        /// <param name="collection">Collection de cellules vides.</param>
        public void GetEmptyCells(ref Collection<CellLocation> collection)
        {
            for (int cellIndex = 0; cellIndex < Cells.Count; cellIndex++)
            {
                if (Cells[cellIndex].IsEmpty)
                {
                    // Locations are appended to the caller's collection without clearing it, so
                    // several columns can accumulate their empty cells into one list; the
                    // collection must not be null.
                    collection.Add(new CellLocation(ColumnIndex, cellIndex));
                }
            }
        }

        /// <summary>
        /// Accesseur sur l'index de la colonne dans la table.
        /// </summary>
        public int ColumnIndex { get; internal set; }

        /// <summary>
        /// Obtient la valeur de la cellule sous forme d'objet
        /// </summary>
        /// <param name="index">Indice de la cellule.</param>
        /// <returns>La valeur de la cellule sous forme d'objet</returns>
        public abstract object GetValueAsObject(int index);

        /// <summary>
        /// Si on redéfinit la gestion de cet évènement dans une classe dérivée, il faut penser à appeler de temps à autres cette méthode pour qu'elle joue son rôle.
        /// </summary>
        protected override void OnNameChanged()
        {
            if (mColumnNameChangedEvent != null)
            {
                // The column event carries its index so a table-level listener can tell which
                // column changed; the generic settings event is raised afterwards in every case.
                mColumnNameChangedEvent(this, new ColumnNameChangedEventArgs(ColumnIndex, Name));
            }

            // This override replaces the base handler, so the base NameChanged event is never
            // raised for columns; subscribers must use the column events.
            OnColumnSettingsChanged();
        }

        /// <summary>
        /// Si on redéfinit la gestion de cet évènement dans une classe dérivée, il faut penser à appeler de temps à autres cette méthode pour qu'elle joue son rôle.
        /// </summary>
        protected override void OnDescriptionChanged()
        {
            if (mColumnDescriptionChangedEvent != null)
            {
                // As for the name, the base DescriptionChanged event is not raised for columns;
                // only the column-specific and settings events fire.
                mColumnDescriptionChangedEvent(this, new ColumnDescriptionChangedEventArgs(ColumnIndex, Description));
            }

            OnColumnSettingsChanged();
        }

        /// <summary>
        /// Si on redéfinit la gestion de cet évènement dans une classe dérivée, il faut penser à appeler de temps à autres cette méthode pour qu'elle joue son rôle.
        /// </summary>
        protected void OnCellValueAsStringChanged(int rowIndex)
        {
            if (mCellValueAsStringChangedEvent != null)
            {
                // The new text is computed with the current culture at raise time, so listeners
                // receive the displayed form rather than the raw value.
                mCellValueAsStringChangedEvent(this, new CellValueAsStringChangedEventArgs(ColumnIndex, rowIndex, ValueToString(rowIndex, CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Si on redéfinit la gestion de cet évènement dans une classe dérivée, il faut penser à appeler de temps à autres cette méthode pour qu'elle joue son rôle.
        /// </summary>
        protected abstract void OnColumnSettingsChanged();

        /// <summary>
        /// Handles Accept for the generic parameter visitor on this type : since it is not supported, we throw an exception.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IParameterVisitor visitor)
        {
            // Columns are visited only through the column visitor overload; the generic visitor
            // entry point always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Handles Accept for the columns parameter visitor on this type.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public abstract void Accept(IColumnParameterVisitor visitor);

        /// <summary>
        /// Retourne une nouvelle cellule
        /// </summary>
        /// <returns>Une nouvelle cellule</returns>
        protected abstract ICell NewCell();
    }
}
