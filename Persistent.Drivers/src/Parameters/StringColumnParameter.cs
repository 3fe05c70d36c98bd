namespace Persistent.Drivers.Parameters
{
   using System;
   using System.Text.RegularExpressions;
   using Persistent.Drivers.Parameters.Exceptions;
   using Persistent.Drivers.Utilities;

   /// <summary>
   /// Cell containing a string.
   /// </summary>
   internal class StringCell : ICell
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="value">Value associated to the cell</param>
      public StringCell(string value)
      {
         // Any explicit value, even string.Empty, marks the cell as set.
         IsEmpty = false;
         mValue = value;
      }

      /// <summary>
      /// Default constructor.
      /// </summary>
      public StringCell()
      {
         // A new cell holds string.Empty but is flagged empty, so a first write of string.Empty
         // still counts as a change.
         IsEmpty = true;
         mValue = string.Empty;
      }

      /// <summary>
      /// Gets or sets a value for the cell.
      /// </summary>
      public string Value
      {
         get
         {
            return mValue;
         }

         set
         {
            // Assigning a value always clears the empty flag, and the flag can never be set back
            // to true.
            IsEmpty = false;
            mValue = value;
         }
      }

      /// <inheritdoc />
      public bool IsEmpty { get; private set; }

      /// <summary>
      /// Private value to store the given value.
      /// </summary>
      private string mValue;
   }

   /// <summary>
   /// Event args for string.
   /// </summary>
   public class StringColumnCellValueChangedEventArgs : TypedEventArgs<string>
   {
      /// <summary>
      /// Gets the column index.
      /// </summary>
      public int ColumnIndex { get; private set; }

      /// <summary>
      /// Gets the cell index.
      /// </summary>
      public int RowIndex { get; private set; }

      /// <summary>
      /// Default constructor.
      /// </summary>
      /// <param name="columnIndex">Index of the column</param>
      /// <param name="rowIndex">Index of the row</param>
      /// <param name="value">Value for the cell</param>
      public StringColumnCellValueChangedEventArgs(int columnIndex, int rowIndex, string value)
         : base(value)
      {
         ColumnIndex = columnIndex;
         RowIndex = rowIndex;
      }
   }

   /// <summary>
   /// Event args for Regex.
   /// </summary>
   public class StringColumnMaskChangedEventArgs : TypedEventArgs<Regex>
   {
      /// <summary>
      /// Gets the column index.
      /// </summary>
      public int ColumnIndex { get; private set; }

      /// <summary>
      /// Default constructor.
      /// </summary>
      /// <param name="columnIndex">Index of the column</param>
      /// <param name="mask">Mask of the column</param>
      public StringColumnMaskChangedEventArgs(int columnIndex, Regex mask)
         : base(mask)
      {
         ColumnIndex = columnIndex;
      }
   }

   /// <summary>
   /// Event args for Regex.
   /// </summary>
   public class StringColumnSettingsChangedEventArgs : ColumnSettingsChangedEventArgs
   {
      /// <summary>
      /// Gets the regex mask to test cell value
      /// </summary>
      public Regex Mask { get; private set; }

      /// <summary>
      /// Default constructor.
      /// </summary>
      /// <param name="columnIndex">Index of the column</param>
      /// <param name="name">Name of the column</param>
      /// <param name="description">Description of the column</param>
      /// <param name="mask">Mask of the column</param>
      public StringColumnSettingsChangedEventArgs(int columnIndex, string name, string description, Regex mask)
         : base(columnIndex, name, description)
      {
         Mask = mask;
      }
   }

   /// <summary>
   /// Class that describes a String column
   /// </summary>
   public class StringColumnParameter : ColumnParameter
   {
      /// <summary>
      /// Constructor with mask possibility.
      /// </summary>
      /// <param name="identifier">Identifier of the StringColumnParameter</param>
      /// <param name="name">Name of the StringColumnParameter</param>
      public StringColumnParameter(string identifier, string name)
         : this(identifier, name, null)
      {
      }

      /// <summary>
      /// Constructor with mask possibility.
      /// </summary>
      /// <param name="identifier">Identifier of the StringColumnParameter</param>
      /// <param name="name">Name of the StringColumnParameter</param>
      /// <param name="mask">Default value</param>
      public StringColumnParameter(string identifier, string name, Regex mask)
         : base(identifier, name)
      {
         // The mask lives on the inner StringParameter, so validation and the Mask property share
         // one copy; a null mask is passed through as null.
         SettingsParameter = new StringParameter(identifier, name, string.Empty) { Mask = mask };
      }

      /// <summary>
      /// Checks if a given text is valid for this parameter
      /// </summary>
      /// <param name="text">The text to check if valid.</param>
      /// <returns>True if the text is valid, false otherwise.</returns>
      public bool IsStringValid(string text)
      {
         return StringSettingsParameter.IsStringValid(text);
      }

      /// <summary>
      /// Gets the value of this column parameter at the given index
      /// </summary>
      /// <param name="index">Index of the value to get</param>
      /// <returns>Value associated to the given index</returns>
      public string GetValue(int index)
      {
         // The cell is assumed to be a StringCell; the cast returns null for any other cell type,
         // and the next member access would then throw.
         return (Cells[index] as StringCell).Value;
      }

      /// <summary>
      /// Sets the value of this column at the given index.
      /// </summary>
      /// <param name="index">Index of the value to set</param>
      /// <param name="value">Value for the given index</param>
      public void SetValue(int index, string value)
      {
         var cell = Cells[index] as StringCell;
         // An empty cell is always written, even when the new value equals its placeholder
         // string.Empty, so the first assignment always raises the events.
         if (!cell.Value.Equals(value) || cell.IsEmpty)
         {
            // Validation happens before any event fires, so listeners never see a rejected value.
            if (!StringSettingsParameter.IsStringValid(value))
            {
               throw new InvalidStringException(Name, value);
            }

            // The about-to-change event fires while the cell still holds its old value, so
            // listeners can read the previous state.
            EmitCellValueAboutToBeChanged(index, value);

            // The cell is updated between the two events, which keeps them in this order.
            cell.Value = value;

            EmitCellValueChanged(index, value);
         }
      }


      /// <summary>
      /// Event raised when a cell value has been modified
      /// </summary>
      public event EventHandler<StringColumnCellValueChangedEventArgs> CellValueChanged;

      /// <summary>
      /// Event raised just before that a cell value has to be modified
      /// </summary>
      public event EventHandler<StringColumnCellValueChangedEventArgs> CellValueAboutToBeChanged;

      /// <summary>
      /// Event raised when the mask has been modified
      /// </summary>
      public event EventHandler<StringColumnMaskChangedEventArgs> MaskChanged;

      /// <summary>
      /// Event raised when the columns settings have been modified.
      /// </summary>
      public event EventHandler<StringColumnSettingsChangedEventArgs> ColumnSettingsChanged;

      /// <summary>
      /// Gets the value associated to the given index
      /// </summary>
      /// <param name="index">Index to get</param>
      /// <returns>Value associated to the index</returns>
      public string this[int index]
      {
         get
         {
            return this.GetValue(index);
         }
      }

      /// <summary>
      /// Gets or sets the mask of the column.
      /// </summary>
      public Regex Mask
      {
         get
         {
            return StringSettingsParameter.Mask;
         }

         set
         {
            // The mask changes when exactly one of the old and new masks is null, or when both are
            // set and their pattern strings differ; Regex instances with the same pattern count as
            // equal.
            if ((value == null || StringSettingsParameter.Mask == null) && !object.Equals(StringSettingsParameter.Mask, value)
                || (value != null && value.ToString() != StringSettingsParameter.Mask.ToString()))
            {
               StringSettingsParameter.Mask = value;
               // The event fires only after the mask is stored, so handlers read the new value
               // through Mask.
               EmitMaskChanged(value);
            }
         }
      }

      /// <summary>
      /// Emit the cell value changed event
      /// </summary>
      /// <param name="index">Index of the changed cell</param>
      /// <param name="value">New value of the changed cell</param>
      private void EmitCellValueChanged(int index, string value)
      {
         if (CellValueChanged != null)
         {
            CellValueChanged(this, new StringColumnCellValueChangedEventArgs(ColumnIndex, index, value));
         }

         // The base string-change notification runs even when nobody listens to CellValueChanged;
         // a table connected through ColumnEventsVisitor relies on it.
         this.OnCellValueAsStringChanged(index);
      }

      /// <summary>
      /// Emit the cell value about to changed event
      /// </summary>
      /// <param name="index">Index of the changed cell</param>
      /// <param name="value">New value of the changed cell</param>
      private void EmitCellValueAboutToBeChanged(int index, string value)
      {
         if (CellValueAboutToBeChanged != null)
         {
            CellValueAboutToBeChanged(this, new StringColumnCellValueChangedEventArgs(ColumnIndex, index, value));
         }
      }

      /// <summary>
      /// Emit the mask changed event
      /// </summary>
      /// <param name="value">New value of the mask</param>
      private void EmitMaskChanged(Regex value)
      {
         if (MaskChanged != null)
         {
            MaskChanged(this, new StringColumnMaskChangedEventArgs(ColumnIndex, value));
         }

         // A mask change also counts as a column settings change, so table listeners receive the
         // new mask in the settings event.
         this.OnColumnSettingsChanged();
      }

      /// <inheritdoc />
      protected override void OnColumnSettingsChanged()
      {
         if (ColumnSettingsChanged != null)
         {
            // Mask is read back at this point, so the event carries the mask that is currently
            // stored.
            ColumnSettingsChanged(this, new StringColumnSettingsChangedEventArgs(ColumnIndex, Name, Description, Mask));
         }
      }

      /// <inheritdoc />
      protected override ICell NewCell()
      {
         // New rows start with empty cells, so the first SetValue always goes through.
         return new StringCell();
      }

      /// <inheritdoc />
      public override void StringToValue(int index, string value, IFormatProvider culture)
      {
         // No culture is applied; the text is validated and stored as given.
         this.SetValue(index, value);
      }

      /// <inheritdoc />
      public override string ValueToString(int index, IFormatProvider culture)
      {
         return this.GetValue(index);
      }

      /// <inheritdoc />
      public override void Accept(IColumnParameterVisitor visitor)
      {
         visitor.Visit(this);
      }

      /// <inheritdoc />
      public override object GetValueAsObject(int index)
      {
         return this.GetValue(index);
      }

      /// <summary>
      /// Gets the StringParameter of this column
      /// </summary>
      private StringParameter StringSettingsParameter
      {
         get
         {
            return SettingsParameter as StringParameter;
         }
      }

   }
}
