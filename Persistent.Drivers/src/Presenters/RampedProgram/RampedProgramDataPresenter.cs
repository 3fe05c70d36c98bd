namespace Persistent.Drivers.Presenters.RampedProgram {
	using System;

	using Parameters;
	using Parameters.Exceptions;
	using Persistent.Drivers.Parameters.Extra;

	using Utilities;
	using Utilities.Units;

	///	<summary>
	///	One can use this presenter with RampedProgramParameter 
	/// in order to handle multiple unit as well as a title line or description (first row displaying the column description)
	///	</summary>
	public class RampedProgramDataPresenter : TableDataPresenter {
		#region Fields

		RampedProgramParameter mRampedProgram;
		UnitSelectionParameter mUnitSelector;

		#endregion

		#region Constructor

		///	<param name="rampedProgram"> Currently the ramped program is not a generic TableParameter so we have to type it specifically. </param>
		///	<param name="unitSelector">
		///	The unit of the Rate and Set Point columns will be modified when this changes.
		///	This one must not be null ( don't undersimplificate it ) as we rely on a correct unit selection to display things correctly.
		///	We also update the RateColumn itself by adding "/mn".
		///	</param>
		public RampedProgramDataPresenter(RampedProgramParameter rampedProgram, UnitSelectionParameter unitSelector)
			: base(rampedProgram, null) {
			mRampedProgram = rampedProgram;
			mUnitSelector = unitSelector;

			// The selector may be null; every unit-aware override below also tests for null and
			// then falls back to the base table behaviour.
			if (mUnitSelector != null) {
				mUnitSelector.ValueChanged += mUnitSelector_ValueChanged;
			}
		}

		/// <summary>
		/// Builds a detached column carrying the displayed unit and bounds converted into it, so
		/// names and descriptions follow the selector without touching the stored column.
		/// </summary>
		NumericalColumnParameter<Double> GetTempColumnForNameAndDescription (int columnIndex) {
			// we don't want to update the Unit Column ( as it might goes weird / in an inconsistant state )
			// so creating a new column
			NumericalColumnParameter<Double> orgCurrentColumn = mRampedProgram.GetColumn<NumericalColumnParameter<Double>> (columnIndex);
			Unit currentSelectedUnit = GetColumnUnit (columnIndex);
			Bounds<Double>convertBoundWithCurrentUnit = orgCurrentColumn.Bounds != null ? Tools.ConvertPressureBounds (orgCurrentColumn.Bounds, orgCurrentColumn.Unit, currentSelectedUnit, orgCurrentColumn.Precision) : null;
			NumericalColumnParameter<Double> retCol = new NumericalColumnParameter<Double> (orgCurrentColumn.Identifier, orgCurrentColumn.Name, convertBoundWithCurrentUnit, currentSelectedUnit, orgCurrentColumn.Precision);
			return retCol;
		}
		#endregion

		#region Event Handler

		/// <summary>
		/// The refresh comes first so cell values are redrawn in the new unit before the Set Point
		/// and Rate headers are rebuilt.
		/// </summary>
		void mUnitSelector_ValueChanged (object sender, EnumValueChangedEventArgs e) {
			DoRefresh();
			DoColumnSettingsChanged (mRampedProgram.SetPointColumn.ColumnIndex);
			DoColumnSettingsChanged (mRampedProgram.RateColumn.ColumnIndex);
		}
		#endregion

		#region Helper Method

		/// <summary>
		/// The stored value stays in the column's own unit and is converted only for display, so
		/// switching units never rounds the stored data.
		/// </summary>
		string GetConvertedCellValue (int columnIndex, int rowIndex) {
			NumericalColumnParameter<double> col = mRampedProgram.GetColumn<NumericalColumnParameter<Double>> (columnIndex);
			if (col.IsEmpty (rowIndex)) {
				return string.Empty;
			}
			Double originalValue = col.GetValue (rowIndex);
			// Only reached when IsCellNeedUnitConvertion held, which guarantees mUnitSelector is
			// not null.
			Double convertValue = Tools.ConvertPressure (originalValue, col.Unit, mUnitSelector.ValueAsUnit);
			return Formatting.ValueToString (convertValue, col.Precision);
		}

		bool IsInitialCell (int columnIndex, int rowIndex) {
			return rowIndex == 0 && columnIndex == mRampedProgram.RateColumn.ColumnIndex;
		}

		bool IsTotalTimeCell (int columnIndex, int rowIndex) {
			return rowIndex == mRampedProgram.RowCount - 1 && columnIndex == mRampedProgram.HoldTimeColumn.ColumnIndex;
		}

		/// <summary>
		/// Every cell of the last row except the current time column shows blank; the total time
		/// cell is caught earlier, so its label is not hidden.
		/// </summary>
		bool IsUnusedCell (int columnIndex, int rowIndex) {
			return rowIndex == mRampedProgram.RowCount - 1 && !(columnIndex == mRampedProgram.CurrentTimeColumn.ColumnIndex);
		}

		bool IsCellNeedUnitConvertion (int columnIndex) {
			return (columnIndex == mRampedProgram.RateColumn.ColumnIndex || columnIndex == mRampedProgram.SetPointColumn.ColumnIndex)
				&& mUnitSelector != null;
		}

		#endregion

		#region ITableDataPresenter Members

		///	<remarks>
		///	We perform a little bit of processing for the rate column
		///	</remarks>
		public override string GetCellValue (int columnIndex, int rowIndex) {
			// we leave the checking of the validity of the index to the table
			if (IsInitialCell (columnIndex, rowIndex)) {
				// Row 0 of the rate column shows a fixed label instead of a number, because the
				// first step has no rate of its own.
				return (TranslatableStrings.String_Initial);
			}
			if (IsTotalTimeCell (columnIndex, rowIndex)) {
				return (TranslatableStrings.String_TotalTime);
			}

			if (IsUnusedCell (columnIndex, rowIndex)) {
				return string.Empty;
			}

			// Rate and Set Point are the only converted columns, and only when a selector exists.
			if (IsCellNeedUnitConvertion (columnIndex)) {
				return GetConvertedCellValue (columnIndex, rowIndex);
			}

			return base.GetCellValue (columnIndex, rowIndex);
		}


		///	<remarks>
		///	This methods return the coresponidng value as a numerical one;
		///	used mainly when needing to process the values (like user complex edition)
		///	</remarks>
		///	
		public double GetCellValueAsDouble (int columnIndex, int rowIndex) {
			// Unlike GetCellValue, this returns the raw stored number for the first-row rate and
			// last-row cells, with no label or blank applied.
			NumericalColumnParameter<double> col = mRampedProgram.GetColumn<NumericalColumnParameter<Double>> (columnIndex);

			// we leave the checking of the validity of the index to the table
			Double numValue = col.GetValue (rowIndex);
			if (IsCellNeedUnitConvertion (columnIndex)) {
				return Tools.ConvertPressure (numValue, col.Unit, mUnitSelector.ValueAsUnit);
			}

			return numValue;

		}
		///	<summary>
		///	We do not test for if columnIndex is currentTimeColumnIndex
		/// As it should not come from the string presenter
		/// This case is handled by the editor ( direct access to the presenter through flagger event );
		/// </summary>
		///	<remarks>
		///	We do not really check the validity of the indexes as the driver will do this for us.
		///	The only thing is that we have to be sure that we do not re-convert the unitedisplayed values that come from the string presenter
		///	</remarks>
		/// <remarks>
		///	We catch the potential Bound exceptions, as the bounds are expressed depending on the selected unit
		///	when not catching, the wrong bounds are displayed.
		///	As a condition of arriving in this function; the value to be set is expressed in the selected unit
		///	</remarks>
		///	<exception cref="OutOfBoundsException{Double}"> A bounds exception with the correct bounds for the selected unitcolumn is launched</exception>
		public override bool SetCellValue (int columnIndex, int rowIndex, string value) {
			// The incoming string is in the selected unit, so it is converted back into the column
			// unit before storing; the base path would store it unconverted.
			if (IsCellNeedUnitConvertion (columnIndex)) {
				NumericalColumnParameter<double> col = mRampedProgram.GetColumn<NumericalColumnParameter<Double>> (columnIndex);
				try {
					col.SetValue (rowIndex, Tools.ConvertPressure (Formatting.StringToValue<Double> (value), mUnitSelector.ValueAsUnit, mRampedProgram.GetColumn<NumericalColumnParameter<Double>> (columnIndex).Unit));
				} catch (OutOfBoundsException<Double> ex) {
					// The column throws with bounds in its own unit; they are converted to the
					// selected unit so the message matches what the user typed.
					Bounds<Double> correctBounds = Tools.ConvertPressureBounds (col.Bounds, col.Unit, mUnitSelector.ValueAsUnit, col.Precision);
					OutOfBoundsException<Double> NewEx = new OutOfBoundsException<Double> (Formatting.StringToValue<Double> (value), correctBounds, ex.ParameterName);
					throw NewEx;
				}
				return true;
			}
			return base.SetCellValue (columnIndex, rowIndex, value);
		}
		#endregion
		#region Overriden methods

		public override bool GetCellErrorStatus (int columnIndex, int rowIndex, out string message) {
			message = string.Empty;

			// because bad value from Wais are converted to 0
			// but we would'nt like to flag them 
			if (rowIndex == 0 && columnIndex == mRampedProgram.RateColumn.ColumnIndex) {
				return false;
			}

			// because total time is always computed so cannot be wrong
			if (rowIndex == mRampedProgram.RowCount - 1) {
				return false;
			}

			// The current time column is never flagged, on any row.
			if (columnIndex == mRampedProgram.CurrentTimeColumn.ColumnIndex) {
				return false;
			}

			return base.GetCellErrorStatus (columnIndex, rowIndex, out message);
		}

		public override void GetCellStatus (int columnIndex, int rowIndex, ref bool enabled, ref bool readOnlyState) {
			// because bad value from Wais are converted to 0
			// but we would'nt like to flag them 
			if (rowIndex == 0 && columnIndex == mRampedProgram.RateColumn.ColumnIndex) {
				enabled = false;
				readOnlyState = true;
			}

			// because total time is always computed
			if (rowIndex == mRampedProgram.RowCount - 1) {
				enabled = false;
				readOnlyState = true;
			}

			// Current time stays enabled but read-only, so it reads as live rather than greyed
			// out.
			if (columnIndex == mRampedProgram.CurrentTimeColumn.ColumnIndex) {
				enabled = true;
				readOnlyState = true;
			}

			base.GetCellStatus (columnIndex, rowIndex, ref enabled, ref readOnlyState);

		}
		public override bool CanRemoveRow (int index) {
			// The first row and the total row are fixed and can never be removed.
			if (index == 0 || index == mRampedProgram.RowCount - 1) {
				return false;
			}
			return base.CanRemoveRow (index);
		}
		public override void AddRow () {
			// New rows go just before the total row so it stays last.
			mRampedProgram.InsertRow (mRampedProgram.RowCount - 1);
		}

		public override void ClearRows () {
			// Resetting to defaults rather than emptying keeps the fixed first and total rows.
			mRampedProgram.ResetToDefault ();
			DoRefresh ();
		}

		public override bool CanInsertRow (int index) {
			// Nothing may be inserted above the first row, which must stay first.
			if (index == 0) {
				return false;
			}

			return base.CanInsertRow (index);
		}

		///	<remarks>
		///	Redifinition of column description to make it updated as the selected unit change
		///	</remarks>
		public override string GetColumnDescription (int columnIndex) {
			if (mUnitSelector != null) {
				if (columnIndex == mRampedProgram.SetPointColumn.ColumnIndex || columnIndex == mRampedProgram.RateColumn.ColumnIndex) {
					NumericalColumnParameter<double> corectedColumn = GetTempColumnForNameAndDescription (columnIndex);
					return BuildColumnDescription.GetDescription (corectedColumn);
				}
			}
			return base.GetColumnDescription (columnIndex);

		}

		///	<remarks>
		///	Redifinition of column name to make it updated as the selected unit change
		///	</remarks>
		public override string GetColumnName (int columnIndex) {
			if (mUnitSelector != null) {
				if (columnIndex == mRampedProgram.SetPointColumn.ColumnIndex || columnIndex == mRampedProgram.RateColumn.ColumnIndex) {
					NumericalColumnParameter<double> corectedColumn = GetTempColumnForNameAndDescription (columnIndex);
					return BuildColumnName.GetName (corectedColumn);
				}
			}
			return base.GetColumnName (columnIndex);
		}
		///	<remarks>
		///	Redifinition of column unit to make it updated as the selected unit change
		///	</remarks>
		public override Unit GetColumnUnit (int columnIndex) {
			if (mUnitSelector != null) {
				if (columnIndex == mRampedProgram.SetPointColumn.ColumnIndex || columnIndex == mRampedProgram.RateColumn.ColumnIndex) {
					// Rate shows a per-minute unit derived from the selected unit; Set Point shows
					// the selected unit itself.
					return columnIndex == mRampedProgram.RateColumn.ColumnIndex ? Tools.GetCorrespondingRateUnitInMinutes (mUnitSelector.ValueAsUnit) : mUnitSelector.ValueAsUnit;
				}
			}
			return base.GetColumnUnit (columnIndex);
		}
		#endregion

		#region IDisposable members

		///	<remarks>
		///	the event subscription to the selector must be removed
		///	</remarks>
		protected override void Dispose (bool cleanManaged) {
			// Only detached when disposing managed state; a finalizer thread must not touch other
			// managed objects.
			if (cleanManaged && mUnitSelector != null) {
				mUnitSelector.ValueChanged -= mUnitSelector_ValueChanged;
			}
			base.Dispose (cleanManaged);
		}

		#endregion
	}

}
