namespace Persistent.Drivers.Parameters
{
   using System;
   using Persistent.Drivers.Parameters.Physics;

   /// <summary>
   /// Visitor to connect a table to column parameters
   /// </summary>
   internal class ColumnEventsVisitor : IColumnParameterVisitor
   {
      /// <summary>
      /// Constructor of a ColumnEventsVisitor
      /// </summary>
      /// <param name="tableParameter">Parent table parameter</param>
      public ColumnEventsVisitor(TableParameter tableParameter)
      {
         mTableParameter = tableParameter;
      }

      /// <summary>
      /// Connect a column parameter to its parent resolver
      /// </summary>
      /// <param name="columnParameter">Parameter to connect</param>
      public void Connect(ColumnParameter columnParameter)
      {
         // Double dispatch: each column type calls back the matching Visit overload, so every
         // column kind gets its own settings handler.
         columnParameter.Accept(this);
      }

      /// <inheritdoc/>
      public void Visit<T>(NumericalColumnParameter<T> parameter) where T : IConvertible, IComparable
      {
         // Handlers are added and never removed in this class, so calling Connect twice on the
         // same column forwards each event twice.
         parameter.ColumnSettingsChanged += new EventHandler<NumericalColumnSettingsChangedEventArgs>(this.parameter_ColumnSettingsChanged);
         parameter.CellValueAsStringChanged += new EventHandler<CellValueAsStringChangedEventArgs>(this.parameter_CellValueChanged);
      }

      /// <inheritdoc/>
      public void Visit(BooleanColumnParameter parameter)
      {
         parameter.ColumnSettingsChanged += new EventHandler<BooleanColumnSettingsChangedEventArgs>(this.parameter_ColumnSettingsChanged);
         parameter.CellValueAsStringChanged += new EventHandler<CellValueAsStringChangedEventArgs>(this.parameter_CellValueChanged);
      }

      /// <inheritdoc/>
      public void Visit(StringColumnParameter parameter)
      {
         parameter.ColumnSettingsChanged += new EventHandler<StringColumnSettingsChangedEventArgs>(this.parameter_ColumnSettingsChanged);
         parameter.CellValueAsStringChanged += new EventHandler<CellValueAsStringChangedEventArgs>(this.parameter_CellValueChanged);
      }

      /// <inheritdoc/>
      public void Visit(EnumColumnParameter parameter)
      {
         parameter.ColumnSettingsChanged += new EventHandler<EnumColumnSettingsChangedEventArgs>(this.parameter_ColumnSettingsChanged);
         parameter.CellValueAsStringChanged += new EventHandler<CellValueAsStringChangedEventArgs>(this.parameter_CellValueChanged);
      }

      /// <inheritdoc/>
      public void Visit(PhysicColumnParameter parameter)
      {
         // A physics column is a numerical column of double, so it reuses that wiring and its
         // settings arrive as NumericalColumnSettingsChangedEventArgs.
         this.Visit<double>(parameter);
      }

      /// <summary>
      /// Event handler for a numerical column settings changed event
      /// </summary>
      /// <param name="sender">Column emmitter</param>
      /// <param name="e">Arguments emmitted</param>
      private void parameter_ColumnSettingsChanged(object sender, NumericalColumnSettingsChangedEventArgs e)
      {
         mTableParameter.OnNumericalColumnSettingsChanged(e);
      }

      /// <summary>
      /// Event handler for a boolean column settings changed event
      /// </summary>
      /// <param name="sender">Column emmitter</param>
      /// <param name="e">Arguments emmitted</param>
      private void parameter_ColumnSettingsChanged(object sender, BooleanColumnSettingsChangedEventArgs e)
      {
         mTableParameter.OnBooleanColumnSettingsChanged(e);
      }

      /// <summary>
      /// Event handler for a string column settings changed event
      /// </summary>
      /// <param name="sender">Column emmitter</param>
      /// <param name="e">Arguments emmitted</param>
      private void parameter_ColumnSettingsChanged(object sender, StringColumnSettingsChangedEventArgs e)
      {
         mTableParameter.OnStringColumnSettingsChanged(e);
      }

      /// <summary>
      /// Event handler for an enum column settings changed event
      /// </summary>
      /// <param name="sender">Column emmitter</param>
      /// <param name="e">Arguments emmitted</param>
      private void parameter_ColumnSettingsChanged(object sender, EnumColumnSettingsChangedEventArgs e)
      {
         mTableParameter.OnEnumColumnSettingsChanged(e);
      }

      /// <summary>
      /// Event handler for a cell value changed event
      /// </summary>
      /// <param name="sender">Cell emmitter</param>
      /// <param name="e">Arguments emmitted</param>
      private void parameter_CellValueChanged(object sender, CellValueAsStringChangedEventArgs e)
      {
         // Every column type sends its cell changes through this one handler, in string form.
         mTableParameter.OnCellValueChanged(e);
      }

      /// <summary>
      /// Private member to store the table parameter associated to this visitor
      /// </summary>
      private TableParameter mTableParameter;
   }
}
