using System;
using Persistent.Drivers.Parameters.resources;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Colonne de paramètres booléens.
    /// </summary>
    public class BooleanColumnParameter : ColumnParameter
    {
        #region private events
        /// <summary>
        /// Evènement du changement de la valeur d'une cellule de la colonne.
        /// </summary>
        private EventHandler<BooleanColumnCellValueChangedEventArgs> mCellValueChangedEvent;
        /// <summary>
        /// Evènement levé avant le changement de la valeur d'une cellule de la colonne.
        /// </summary>
        private EventHandler<BooleanColumnCellValueChangedEventArgs> mCellValueAboutToBeChangedEvent;
        /// <summary>
        /// Evènement du changement de la valeur à afficher en cas de true.
        /// </summary>
        private EventHandler<BooleanColumnTrueStringChangedEventArgs> mTrueStringChangedEvent;
        /// <summary>
        /// Evènement du changement de la valeur à afficher en cas de false.
        /// </summary>
        private EventHandler<BooleanColumnFalseStringChangedEventArgs> mFalseStringChangedEvent;
        /// <summary>
        /// Evènement du changement des paramètres de la colonne.
        /// </summary>
        private EventHandler<BooleanColumnSettingsChangedEventArgs> mColumnSettingsChangedEvent;
	    #endregion

        private BooleanParameter BooleanSettingsParameter
        {
            // Null if SettingsParameter was replaced with a parameter of another type; every
            // display-text access below would then fail.
            get { return SettingsParameter as BooleanParameter; }
        }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="identifier">L'identifiant du paramètre.</param>
        /// <param name="name">Le nom de la colonne.</param>
        public BooleanColumnParameter(string identifier, string name)
            : base(identifier, name)
        {
            // The settings parameter holds the true/false display texts and serves as a parser for
            // text input; its own value is a scratch area, not a cell.
            SettingsParameter = new BooleanParameter(identifier, name, false);
        }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="identifier">L'identifiant du paramètre.</param>
        /// <param name="name">Le nom de la colonne.</param>
        /// <param name="trueValue">La valeur à représenter en cas de valeur "vraie".</param>
        /// <param name="falseValue">La valeur à représenter en cas de valeur "fausse".</param>
        public BooleanColumnParameter(string identifier, string name, string trueValue, string falseValue)
            : base(identifier, name)
        {
            SettingsParameter = new BooleanParameter(identifier, name, false, trueValue, falseValue);
        }

        /// <summary>
        /// Evènement du changement de la valeur d'une cellule de la colonne.
        /// </summary>
        public event EventHandler<BooleanColumnCellValueChangedEventArgs> CellValueChanged
        {
            add
            {
                EventHandler<BooleanColumnCellValueChangedEventArgs> handler = mCellValueChangedEvent;
                EventHandler<BooleanColumnCellValueChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler + value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mCellValueChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
            remove
            {
                EventHandler<BooleanColumnCellValueChangedEventArgs> handler = mCellValueChangedEvent;
                EventHandler<BooleanColumnCellValueChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler - value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mCellValueChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
        }

        /// <summary>
        /// Evènement levé avant le changement de la valeur d'une cellule de la colonne.
        /// </summary>
        public event EventHandler<BooleanColumnCellValueChangedEventArgs> CellValueAboutToBeChanged
        {
            add
            {
                EventHandler<BooleanColumnCellValueChangedEventArgs> handler = mCellValueAboutToBeChangedEvent;
                EventHandler<BooleanColumnCellValueChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler + value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mCellValueAboutToBeChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
            remove
            {
                EventHandler<BooleanColumnCellValueChangedEventArgs> handler = mCellValueAboutToBeChangedEvent;
                EventHandler<BooleanColumnCellValueChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler - value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mCellValueAboutToBeChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
        }

        /// <summary>
        /// Evènement du changement de la valeur à afficher en cas de true.
        /// </summary>
        public event EventHandler<BooleanColumnTrueStringChangedEventArgs> TrueStringChanged
        {
            add
            {
                EventHandler<BooleanColumnTrueStringChangedEventArgs> handler = mTrueStringChangedEvent;
                EventHandler<BooleanColumnTrueStringChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler + value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mTrueStringChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
            remove
            {
                EventHandler<BooleanColumnTrueStringChangedEventArgs> handler = mTrueStringChangedEvent;
                EventHandler<BooleanColumnTrueStringChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler - value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mTrueStringChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
        }

        /// <summary>
        /// Evènement du changement de la valeur à afficher en cas de false.
        /// </summary>
        public event EventHandler<BooleanColumnFalseStringChangedEventArgs> FalseStringChanged
        {
            add
            {
                EventHandler<BooleanColumnFalseStringChangedEventArgs> handler = mFalseStringChangedEvent;
                EventHandler<BooleanColumnFalseStringChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler + value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mFalseStringChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
            remove
            {
                EventHandler<BooleanColumnFalseStringChangedEventArgs> handler = mFalseStringChangedEvent;
                EventHandler<BooleanColumnFalseStringChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler - value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mFalseStringChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
        }

        /// <summary>
        /// Evènement du changement des paramètres de la colonne.
        /// </summary>
        public event EventHandler<BooleanColumnSettingsChangedEventArgs> ColumnSettingsChanged
        {
            add
            {
                EventHandler<BooleanColumnSettingsChangedEventArgs> handler = mColumnSettingsChangedEvent;
                EventHandler<BooleanColumnSettingsChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler + value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mColumnSettingsChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
            remove
            {
                EventHandler<BooleanColumnSettingsChangedEventArgs> handler = mColumnSettingsChangedEvent;
                EventHandler<BooleanColumnSettingsChangedEventArgs> newEventHandler;
                do
                {
                    newEventHandler = handler - value;
                    handler = System.Threading.Interlocked.CompareExchange(ref mColumnSettingsChangedEvent, newEventHandler, handler);
                } while (handler != newEventHandler);
            }
        }

        private void EmitCellValueChanged(int index, bool value)
        {
            if (mCellValueChangedEvent != null)
            {
                mCellValueChangedEvent(this, new BooleanColumnCellValueChangedEventArgs(ColumnIndex, index, value));
            }

            // The typed event fires before the string event, so listeners of both see the boolean
            // first and then its display text.
            OnCellValueAsStringChanged(index);
        }

        private void EmitCellValueAboutToBeChanged(int index, bool value)
        {
            if (mCellValueAboutToBeChangedEvent != null)
            {
                mCellValueAboutToBeChangedEvent(this, new BooleanColumnCellValueChangedEventArgs(ColumnIndex, index, value));
            }
        }

        private void EmitFalseStringChanged(string value)
        {
            if (mFalseStringChangedEvent != null)
            {
                mFalseStringChangedEvent(this, new BooleanColumnFalseStringChangedEventArgs(ColumnIndex, value));
            }

            // Each display-text change also raises the aggregate settings event, so a header
            // listener needs only that one subscription.
            OnColumnSettingsChanged();
        }

        private void EmitTrueStringChanged(string value)
        {
            if (mTrueStringChangedEvent != null)
            {
                mTrueStringChangedEvent(this, new BooleanColumnTrueStringChangedEventArgs(ColumnIndex, value));
            }

            OnColumnSettingsChanged();
        }

        #region onColumnSettingsChangedReflexe
        /// <summary>
        /// Si on redéfinit la gestion de cet évènement dans une classe dérivée, il faut penser à appeler de temps à autres cette méthode pour qu'elle joue son rôle.
        /// </summary>
        protected override void OnColumnSettingsChanged()
        {
            if (mColumnSettingsChangedEvent != null)
            {
                mColumnSettingsChangedEvent(this, new BooleanColumnSettingsChangedEventArgs(ColumnIndex, Name, Description, TrueValue, FalseValue));
            }
        }
        #endregion

        /// <summary>
        /// Accesseur de la valeur d'une cellule.
        /// </summary>
        /// <param name="index">L'index de la cellule dans la colonne.</param>
        /// <returns>La valeur du booléen de la cellule.</returns>
        public bool GetValue(int index)
        {
            return (Cells[index] as BooleanCell).Value;
        }

        /// <summary>
        /// Accesseur en écriture de la valeur d'une cellule.
        /// </summary>
        /// <param name="index">L'index de la cellule dans la colonne.</param>
        /// <param name="value">La valeur du booléen à écrire.</param>
        public void SetValue(int index, bool value)
        {
            var cell = Cells[index] as BooleanCell;
            // An empty cell is written even when its stored value already equals the new one, so
            // the first assignment always raises the events and marks the cell filled.
            if (!cell.Value.Equals(value) || cell.IsEmpty)
            {
                // The before-event receives the new value while the cell still holds the old one,
                // letting handlers compare both.
                EmitCellValueAboutToBeChanged(index, value);
                cell.Value = value;
                EmitCellValueChanged(index, value);
            }
        }

        /// <summary>
        /// Accesseur de la valeur en chaîne à afficher en cas de "vrai".
        /// </summary>
        public string TrueValue
        {
            get
            {
                return BooleanSettingsParameter.TrueValue;
            }

            set
            {
                // Setting the same text again raises nothing; only an actual change updates the
                // settings parameter and notifies.
                if (BooleanSettingsParameter.TrueValue != value)
                {
                    BooleanSettingsParameter.TrueValue = value;
                    EmitTrueStringChanged(value);
                }
            }
        }

        /// <summary>
        /// Accesseur de la valeur en chaîne à afficher en cas de "faux".
        /// </summary>
        public string FalseValue
        {
            get
            {
                return BooleanSettingsParameter.FalseValue;
            }

            set
            {
                if (BooleanSettingsParameter.FalseValue != value)
                {
                    BooleanSettingsParameter.FalseValue = value;
                    EmitFalseStringChanged(value);
                }
            }
        }

        /// <summary>
        /// Accepte le visiteur générique.
        /// Travaille en dispatch dynamique sur la méthode Visit dans le visiteur.
        /// </summary>
        /// <param name="visitor">Le visiteur.</param>
        public override void Accept(IColumnParameterVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Retourne la valeur de la cellule spécifiée sous forme d'objet
        /// </summary>
        /// <param name="index">Index de la cellule</param>
        /// <returns>La valeur de la cellule spécifiée sous forme d'objet</returns>
        public override object GetValueAsObject(int index)
        {
            return GetValue(index);
        }

        protected override ICell NewCell()
        {
            // New rows start as false cells; whether such a cell reports itself empty depends on
            // the cell type.
            return new BooleanCell(false);
        }

        /// <summary>
        /// Affecte la valeur d'une cellule à partir d'une chaîne.
        /// </summary>
        /// <param name="index">Indice de la cellule.</param>
        /// <param name="value">Valeur en chaîne de la cellule.</param>
        /// <param name="culture">Information au format de la culture.</param>
        public override void StringToValue(int index, string value, IFormatProvider culture)
        {
            // Parsing goes through the shared settings parameter, so the text is matched against
            // this column's own display texts; the culture argument is not used.
            BooleanSettingsParameter.StringToValue(value);
            SetValue(index, BooleanSettingsParameter.Value);
        }

        /// <summary>
        /// Extrait la valeur de la cellule en chaîne.
        /// </summary>
        /// <param name="index">Indice de la cellule.</param>
        /// <returns>La valeur en chaîne de la cellule</returns>
        /// <param name="culture">Information au format de la culture.</param>
        public override string ValueToString(int index, IFormatProvider culture)
        {
            // The display text ignores culture and depends only on the column's true and false
            // texts, so changing them changes how every cell reads.
            return (GetValue(index) ? BooleanSettingsParameter.TrueValue : BooleanSettingsParameter.FalseValue);
        }
    }
}
