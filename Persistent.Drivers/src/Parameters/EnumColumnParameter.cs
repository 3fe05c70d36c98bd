/*
 * Holds one enum-valued column: each row is an EnumCell holding an element index, and one shared
 * EnumParameter holds the element strings, their visibility and the unit for all rows. Writes go
 * through SetValue, which checks the index against that parameter and then raises
 * CellValueAboutToBeChanged, stores the value and raises CellValueChanged. Changes to the unit,
 * element text or visibility raise their own event and then ColumnSettingsChanged, which carries
 * the current name, description, elements and unit. The event-argument classes here carry the
 * column index plus the changed row, element or unit.
 */
using System;
using System.Collections.ObjectModel;
using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;


namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Stores one row's element index and an IsEmpty flag; new rows start empty because NewCell
    /// uses the parameterless constructor.
    /// </summary>
    class EnumCell : ICell 
    {
        int mValue;

        public EnumCell(int value)
        {
            IsEmpty = false;
            mValue = value;
        }

        /// <summary>
        /// mValue keeps its default of 0 here, so reading an empty cell returns index 0 and not an
        /// error.
        /// </summary>
        public EnumCell()
        {
            IsEmpty = true;
        }

        public int Value
        {
            get { return mValue; }
            // Any assignment clears IsEmpty, even when the value stored is 0.
            set
            {
                IsEmpty = false;
                mValue = value;
            }
        }

        public bool IsEmpty { get; private set; }
    }

    /// <summary>
    /// Value is the new element index, and RowIndex is the cell's row within the column.
    /// </summary>
    public class EnumColumnCellValueChangedEventArgs : TypedEventArgs<int>
    {
        public int ColumnIndex {get; private set;}
        public int RowIndex { get; private set; }

        public EnumColumnCellValueChangedEventArgs(int columnIndex, int rowIndex, int value) : base(value)
        {
            this.ColumnIndex = columnIndex;
            this.RowIndex = rowIndex;
        }
    }

    /// <summary>
    /// The element collection is the column's full element list after the change, not only the
    /// element that changed.
    /// </summary>
    public class
    EnumColumnElementVisibilityChangedEventArgs :
        TypedEventArgs<ReadOnlyCollection<EnumString>>
    {
        public int ColumnIndex {get; private set;}
        public int ElementIndex { get; private set; }
        
        public EnumColumnElementVisibilityChangedEventArgs(
                    int columnIndex,
                    int itemIndex,
                    ReadOnlyCollection<EnumString> elements
        ) 
            : base(elements)
        {
            this.ColumnIndex = columnIndex;
            this.ElementIndex = itemIndex;
        }
    }

    /// <summary>
    /// Raised after an element's text is replaced; ElementIndex is the replaced position and the
    /// collection holds the full updated list.
    /// </summary>
    public class
    EnumColumnElementValueChangedEventArgs :
        TypedEventArgs<ReadOnlyCollection<EnumString>>
    {
        public int ColumnIndex { get; private set; }
        public int ElementIndex { get; private set; }
        
        public EnumColumnElementValueChangedEventArgs(
                    int columnIndex,
                    int itemIndex,
                    ReadOnlyCollection<EnumString> elements
        ) 
            : base(elements)
        {
            this.ColumnIndex = columnIndex;
            this.ElementIndex = itemIndex;
        }
    }

    public class EnumColumnUnitChangedEventArgs : TypedEventArgs<Unit>
    {
        public int ColumnIndex { get; private set; }

        public EnumColumnUnitChangedEventArgs(int columnIndex, Unit unit) : base(unit)
        {
            this.ColumnIndex = columnIndex;
        }
    }

    /// <summary>
    /// Sent after every unit, element-text or visibility change, so a listener can rebuild its view
    /// of the column from this one event.
    /// </summary>
    public class
    EnumColumnSettingsChangedEventArgs :
        ColumnSettingsChangedEventArgs
    {
        public ReadOnlyCollection<EnumString> Elements { get; private set; }
        public Unit Unit { get; private set; }

        public EnumColumnSettingsChangedEventArgs(
                    int columnIndex,
                    string name,
                    string description,
                    ReadOnlyCollection<EnumString> elements,
                    Unit unit
        ) 
            : base(columnIndex, name, description)
        {
            this.Elements = elements;
            this.Unit = unit;
        }
    }

    public class EnumColumnParameter : ColumnParameter
    {
        /// <summary>
        /// Null if SettingsParameter is not an EnumParameter; every member that works on elements
        /// or the unit reads through this property.
        /// </summary>
        private EnumParameter EnumSettingsParameter
        {
            get { return SettingsParameter as EnumParameter; }
        }
       
        public EnumColumnParameter(
                    string identifier,
                    string name,
                    Unit parameterUnit,
                    string[] elements
        ) 
            : this(
                    identifier,
                    name,
                    new EnumParameter(identifier, name, parameterUnit, elements, 0)
            )
        {}

        /// <summary>
        /// Used by the generic subclass to supply an EnumParameter&lt;T&gt;. The public constructor
        /// selects element 0.
        /// </summary>
        protected EnumColumnParameter(string identifier, string name, EnumParameter settingsParameter) : base(identifier, name)
        {
            SettingsParameter = settingsParameter;
        }

        /// <summary>
        /// An empty cell returns 0; an index outside the base class's Cells collection fails in
        /// that collection's indexer.
        /// </summary>
        public int GetValue(int index)
        {
            EnumCell cell = Cells[index] as EnumCell;

            return cell.Value;
        }

        public void SetValue(int index, int value)
        {
            EnumCell cell = Cells[index] as EnumCell;

            // The IsEmpty test lets the first write of 0 into an empty cell store it and raise the
            // events, even though Value already reads 0. Writing the same value into a filled cell
            // returns at once, with no validation and no events.
            if (! cell.Value.Equals(value) || cell.IsEmpty) {
                if (EnumSettingsParameter.IsIndexValid(value)) {
                    // The about-to-change event runs before the cell is updated, so handlers still
                    // read the old value through GetValue or the indexer.
                    EmitCellValueAboutToBeChanged(index, value);
                    cell.Value = value;
                    EmitCellValueChanged(index, value);
                } else {
                    throw new EnumIndexOutOfBoundsException(
                                    value,
                                    EnumSettingsParameter.Count(),
                                    Name
                    );
                }
            }
        }

        public event EventHandler<EnumColumnElementVisibilityChangedEventArgs>
        ElementVisibilityChanged;

        public event EventHandler<EnumColumnCellValueChangedEventArgs>
        CellValueChanged;

        public event EventHandler<EnumColumnCellValueChangedEventArgs>
        CellValueAboutToBeChanged;

        public event EventHandler<EnumColumnUnitChangedEventArgs>
        UnitChanged;

        public event EventHandler<EnumColumnSettingsChangedEventArgs>
        ColumnSettingsChanged;

        public event EventHandler<EnumColumnElementValueChangedEventArgs>
        ElementValueChanged;

        /// <summary>
        /// Read-only indexer; writes must go through SetValue so that validation and events run.
        /// </summary>
        public int this[int index] { get { return GetValue(index); } }

        private void EmitCellValueChanged(int index, int value)
        {
            if (CellValueChanged != null) {
                CellValueChanged(
                                this,
                                new EnumColumnCellValueChangedEventArgs(
                                                        ColumnIndex,
                                                        index,
                                                        value));
            }

            // Runs after the typed event, so the base class is told about the text change even
            // when no one subscribes to CellValueChanged.
            OnCellValueAsStringChanged(index);
        }

        private void EmitCellValueAboutToBeChanged(int index, int value)
        {
            if (CellValueAboutToBeChanged != null) {
                CellValueAboutToBeChanged(
                                this,
                                new EnumColumnCellValueChangedEventArgs(
                                                        ColumnIndex,
                                                        index,
                                                        value)
                                );
            }
        }

        /// <summary>
        /// Reads the unit back from the settings parameter, so it must be called after the new unit
        /// is stored.
        /// </summary>
        private void EmitUnitChanged()
        {
            if (UnitChanged != null)
                UnitChanged(
                            this,
                            new EnumColumnUnitChangedEventArgs(
                                                    ColumnIndex,
                                                    EnumSettingsParameter.Unit
                                    )
                );

            OnColumnSettingsChanged();
        }

        private void EmitItemVisibilityChanged(int itemIndex, ReadOnlyCollection<EnumString> value)
        {
            if (ElementVisibilityChanged != null)
                ElementVisibilityChanged(
                                this,
                                new EnumColumnElementVisibilityChangedEventArgs(
                                                        ColumnIndex,
                                                        itemIndex,
                                                        value)
                );

            OnColumnSettingsChanged();
        }

        private void EmitElementValueChanged(int itemIndex, ReadOnlyCollection<EnumString> value)
        {
            if (ElementValueChanged != null)
                ElementValueChanged(
                    this,
                    new EnumColumnElementValueChangedEventArgs(
                        ColumnIndex,
                        itemIndex,
                        value));

            OnColumnSettingsChanged();
        }

        /// <summary>
        /// Builds the argument from the current properties when it is called, so all changes made
        /// before the call are already included.
        /// </summary>
        protected override void OnColumnSettingsChanged()
        {
            if (ColumnSettingsChanged != null) {
                ColumnSettingsChanged(
                                this,
                                new EnumColumnSettingsChangedEventArgs(
                                                        ColumnIndex,
                                                        Name,
                                                        Description,
                                                        Elements,
                                                        Unit)
                );
            }
        }

        protected override ICell NewCell()
        {
            return new EnumCell();
        }
        
        /// <summary>
        /// The culture argument is not used; matching is an exact string comparison against the
        /// element texts.
        /// </summary>
        public override void StringToValue(int index, string value, IFormatProvider culture)
        {
            // The shared settings parameter works as a lookup here. A matching text becomes that
            // parameter's current Value and may raise its own ValueChanged. An unknown text throws
            // InvalidEnumElementStringException before the cell is changed.
            EnumSettingsParameter.StringToValue(value);
            SetValue(index, EnumSettingsParameter.Value);
        }

        /// <summary>
        /// An empty cell gives element 0's text; a column with no elements throws
        /// EnumIndexOutOfBoundsException.
        /// </summary>
        public override string ValueToString(int index, IFormatProvider culture)
        {
            return GetElement(GetValue(index)).Value;
        }

        #region enum methods

        public Unit Unit
        {
            get { return EnumSettingsParameter.Unit; }
            set
            {
                // Setting the unit it already has does nothing. A new unit also raises the
                // settings parameter's own UnitChanged before this column's events.
                if (EnumSettingsParameter.Unit != value)
                {
                    EnumSettingsParameter.Unit = value;
                    EmitUnitChanged();
                }
            }
        }

        public string UnitToString()
        {
            return Utilities.Units.Tools.UnitToString(EnumSettingsParameter.Unit);
        }
        #endregion


        #region methods string
        /// <exception cref="EnumIndexOutOfBoundsException">
        /// Throws an exception if the index is out of range.
        /// </exception>
        public EnumString GetElement(int elementIndex)
        {
            if (elementIndex < 0 || elementIndex >= EnumSettingsParameter.Count())
            {
                throw new EnumIndexOutOfBoundsException(
                                    elementIndex,
                                    EnumSettingsParameter.Count(),
                                    Name
                );
            }

            return EnumSettingsParameter.Element(elementIndex);
        }

        /// <returns>
        /// An EnumStringCollection object containing a read-only collection of EnumStrings. 
        /// Such collection stores the string and whether a string is visible or not. 
        /// </returns>
        public ReadOnlyCollection<EnumString> Elements
        {
            get { return EnumSettingsParameter.Elements(); }
        }

        /// <summary>
        /// EnumParameter checks the index and throws before either column event is raised. It puts
        /// a new EnumString object in that position and keeps the old visibility, so references to
        /// the old object keep the old text.
        /// </summary>
        public void ChangeEnumStringValue(int index, string value)
        {
            EnumSettingsParameter.ChangeEnumStringValue(index, value);
            EmitElementValueChanged(index, Elements);
        }

        public int ElementsCount
        {
            get { return EnumSettingsParameter.Count(); }
        }

        /// <exception cref="EnumIndexOutOfBoundsException">
        /// Throws an exception if the index is out of range.
        /// </exception>
        public void SetElementVisibility(int elementIndex, bool visible)
        {
            // Uses the same bounds as EnumParameter.Element, but this method throws first, so the
            // exception is raised here.
            if (elementIndex < 0 || elementIndex >= ElementsCount)
                throw new EnumIndexOutOfBoundsException(elementIndex, ElementsCount, Name);

            // The element is changed in place through the shared object. This raises the column's
            // events but not the settings parameter's ItemVisibilityChanged.
            EnumString element = EnumSettingsParameter.Element(elementIndex);
            if (element.Visible != visible)
            {
                element.Visible = visible;
                EmitItemVisibilityChanged(elementIndex, EnumSettingsParameter.Elements());
            }
        }

        /// <exception cref="EnumIndexOutOfBoundsException">
        /// Throws an exception if the index is out of range.
        /// </exception>
        public void
        SetElementsVisibility(int elementStartIndex, int elementNumber, bool visible)
        {
            // Inclusive last index. For example, start 2 and count 3 give max_index 4, which needs
            // at least 5 elements. Count 0 gives start minus 1: with start 0 that is -1 and
            // throws, but with start 2 it is 1 and passes, so nothing changes.
            int max_index = elementStartIndex + elementNumber - 1;
            if (elementStartIndex < 0 || elementStartIndex >= ElementsCount)
                throw new EnumIndexOutOfBoundsException(
                                    elementStartIndex,
                                    ElementsCount,
                                    Name
                );
            else if (max_index < 0 || max_index >= ElementsCount)
                throw new EnumIndexOutOfBoundsException(max_index, ElementsCount, Name);
            else
            {
                // Elements that already have the requested visibility are skipped, but the loop
                // still continues over the whole range.
                for (int element_index = elementStartIndex; element_index <= max_index; element_index++)
                {
                    EnumString element = EnumSettingsParameter.Element(element_index);
                    if (element.Visible != visible)
                        element.Visible = visible;
                }
                // One event for the whole range, reported at the start index and raised even if no
                // element actually changed.
                EmitItemVisibilityChanged(elementStartIndex, EnumSettingsParameter.Elements());
            }
        }
        #endregion


        public override void Accept(IColumnParameterVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// The element index is returned as a boxed int, not as the element text.
        /// </summary>
        public override object GetValueAsObject(int index)
        {
            return GetValue(index);
        }
    }
}
