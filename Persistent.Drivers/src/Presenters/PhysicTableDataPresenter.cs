/*
 * Extends the table data presenter so that columns mapped to a unit selector show and accept
 * values in that selector's unit, while the stored values stay in each column's own unit. The
 * constructor records every selector's current value and subscribes one shared handler to all of
 * them. When any selector changes, the handler finds which columns' selections moved, raises a
 * cell change for each of their rows and then a column-settings change. Names, descriptions, units
 * and cell text for mapped columns are built from the selected unit, and Dispose unsubscribes the
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Parameters.Physics;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;
using System.Globalization;

namespace Persistent.Drivers.Presenters {
	/// <summary>
	/// This presenter is intended to be use for a table whose content contain some phisics line values
	/// in one common place, we manage multiple unit columns (that is to say one binded unit selector
	/// per psysical column).
	/// </summary>
	public class PhysicTableDataPresenter : TableDataPresenter {
		Dictionary<int, UnitSelectionParameter> mUnitSelectionParameters = null;
		/// <summary>
		/// Last selector value seen per column; the shared handler ignores its sender and compares
		/// against this map to find which columns changed.
		/// </summary>
		Dictionary<int, int> mCurrentUnitSelection = null;
		public PhysicTableDataPresenter (TableParameter table, ITableSortingMachine sortingMachine, Dictionary<int, UnitSelectionParameter> unitSelectionParameters, Collection<int> hiddenColumns)
			: base (table, sortingMachine, hiddenColumns) {
			mUnitSelectionParameters = unitSelectionParameters;
			mCurrentUnitSelection = new Dictionary<int, int> ();
			foreach (KeyValuePair<int, UnitSelectionParameter> pair in mUnitSelectionParameters) {
				mCurrentUnitSelection.Add (pair.Key, pair.Value.Value);
				// The selector map must not be null: this loop and the column lookups below use it
				// without a check.
				pair.Value.ValueChanged += new EventHandler<EnumValueChangedEventArgs> (Value_ValueChanged);
			}
		}

		#region Overriden Methodss

		public override string GetColumnDescription (int columnIndex) {
			ColumnParameter col = Table[columnIndex];
			if (mUnitSelectionParameters.ContainsKey (columnIndex)) {
				return BuildColumnDescription.GetDescription (col, mUnitSelectionParameters[columnIndex].ValueAsUnit);
			}
			return base.GetColumnDescription (columnIndex);
		}

		public override string GetColumnName (int columnIndex) {
			ColumnParameter col = Table[columnIndex];
			if (mUnitSelectionParameters.ContainsKey (columnIndex)) {
				return BuildColumnName.GetName (col, mUnitSelectionParameters[columnIndex].ValueAsUnit);
			}
			return base.GetColumnName (columnIndex);
		}

		public override Unit GetColumnUnit (int columnIndex) {
			ColumnParameter col = Table[columnIndex];
			if (mUnitSelectionParameters.ContainsKey (columnIndex)) {
				return BuildColumnName.GetUnit (col, mUnitSelectionParameters[columnIndex].ValueAsUnit);
			}
			return base.GetColumnUnit (columnIndex);
		}
		#endregion
		#region Event Handler

		void Value_ValueChanged (object sender, EnumValueChangedEventArgs e) {
			foreach (KeyValuePair<int, UnitSelectionParameter> pair in mUnitSelectionParameters) {
				// For example, with selectors on columns 2 and 5, if only column 5's selector
				// moves from 0 to 1, only column 5's rows are refreshed and its entry becomes 1.
				if (pair.Value.Value != mCurrentUnitSelection[pair.Key]) {
					for (int i = 0; i < Table.RowCount; ++i) {
						DoCellChanged (pair.Key, i);
					}
					// Recording the new value keeps a later change to another selector from
					// refreshing this column again.
					mCurrentUnitSelection[pair.Key] = mUnitSelectionParameters[pair.Key].Value;
					DoColumnSettingsChanged (pair.Key);
				}
			}
		}
		#endregion
		#region PresenterTableDataPresenter Override Methods

		public override string GetCellValue (int columnIndex, int rowIndex) {
			// Empty cells return null before any unit conversion is tried.
			if (Table[columnIndex].IsEmpty (rowIndex)) {
				return null;
			}
			if (mUnitSelectionParameters != null && mUnitSelectionParameters.ContainsKey (columnIndex)) {
				PhysicColumnParameter column = Table[columnIndex] as PhysicColumnParameter;
				if (column != null) {
					return column.ConvertAsString (rowIndex, mUnitSelectionParameters[columnIndex].ValueAsUnit, CultureInfo.CurrentCulture);
				}
			}
			// Unmapped columns, and mapped columns that are not physic columns, use the column's
			// plain formatting.
			return Table[columnIndex].ValueToString (rowIndex, CultureInfo.CurrentCulture);
		}

		public override bool SetCellValue (int columnIndex, int rowIndex, string value) {
			if (mUnitSelectionParameters != null && mUnitSelectionParameters.ContainsKey (columnIndex)) {
				PhysicColumnParameter phyParam = Table[columnIndex] as PhysicColumnParameter;
				if (phyParam != null) {
					Unit selectedUnit = mUnitSelectionParameters[columnIndex].ValueAsUnit;
					Double docValue = Formatting.StringToValue<Double> (value, CultureInfo.CurrentCulture);
					if (phyParam.Bounds != null) {
						// The bounds are converted into the selected unit so they can be checked
						// against the typed value as is, and the exception reports limits in the
						// unit the user sees.
						Bounds<Double> currentBounds = phyParam.ConvertBounds (selectedUnit);
						if (!currentBounds.Check (docValue)) {
							throw new OutOfBoundsException<Double> (docValue, currentBounds, phyParam.Name);
						}
					}
					// The value is converted from the selected unit back to the column's own unit
					// before it is stored.
					phyParam.SetValue (rowIndex, phyParam.ConvertTo (docValue, selectedUnit, phyParam.Unit));
				}
			} else {
				Table[columnIndex].StringToValue (rowIndex, value, CultureInfo.CurrentCulture);
			}

			// Out-of-bounds input throws instead of returning false.
			return true;
		}
		protected override void Dispose (bool cleanManaged) {
			base.Dispose (cleanManaged);
			if (cleanManaged) {
				foreach (KeyValuePair<int, UnitSelectionParameter> pair in mUnitSelectionParameters) {
					// A new delegate removes the earlier one because delegates compare equal by
					// target and method.
					pair.Value.ValueChanged -= new EventHandler<EnumValueChangedEventArgs> (Value_ValueChanged);
				}
			}
		}
		#endregion
	}


}
