namespace Persistent.Drivers.Presenters {
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;

	using Parameters;
	using Parameters.Exceptions;
	using Parameters.Extra;
	using Parameters.Physics;

	using Utilities;
	using Utilities.Units;

	using Views;
	using EnumValueChangedEventArgs = Persistent.Drivers.Parameters.EnumValueChangedEventArgs;

	///	<summary>
	///		Presenter used to manipulate physic quantities.
	///	</summary>
	public class PhysicPresenter : NumericalPresenter<Double> {

		///	<summary>
		///	Gets the selector used for unit's conversion for displayed data
		///	</summary>
		/// <remarks>
		/// The presenter consume the value changed event of this selector's
		/// but it does not dispose it
		/// </remarks>
		public UnitSelectionParameter UnitSelector { get; private set; }
		///	<summary>
		/// Gets the physic parameter to be displayed
		/// </summary>
		public PhysicParameter PhysicParameter { get; private set; }

		#region Constructors
		public PhysicPresenter () {
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// unit selector must be connected to parameters before that.
		/// or bad things may happen when the view asks for the values.
		/// </summary>
		[SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "We want the user to use a PhysicParameter and not any other NumericalParameter")]
		public void Connect (PhysicParameter parameter, UnitSelectionParameter selector, ITextView view) {
			Disconnect ();
			// The selector must be set and subscribed before the base Connect, since it calls the
			// overrides that read UnitSelector.
			PhysicParameter = parameter;
			UnitSelector = selector;
			UnitSelector.ValueChanged +=
				 mSelector_ValueChanged;
			Connect (parameter, view);
		}

		#endregion

		#region Overriden methods
		public override void Disconnect () {
			// Only unhooks the selector when connected; a presenter never connected has no
			// selector to release.
			if (Connected) {
				UnitSelector.ValueChanged -=
					 mSelector_ValueChanged;
				UnitSelector = null;
				base.Disconnect ();
			}
		}
		#endregion

		#region Protected's Methods

		protected override void CheckLimits (Double displayedValue) {
			if (Parameter.Bounds != null) {
				Bounds<Double> currentBounds = PhysicParameter.ConvertBounds (UnitSelector.ValueAsUnit);
				if (!currentBounds.Check (displayedValue)) {
					throw new OutOfBoundsException<Double> (displayedValue, currentBounds, PhysicParameter.Name);
				}
			}
		}

		protected override string ValueToDisplay (Double value) {
			// The conversion also gets the bounds and precision, so the shown value follows the
			// same rounding as the shown bounds.
			return PhysicParameter.ConvertAsString (value, Parameter.Precision, Parameter.Bounds, Parameter.Unit, UnitSelector.ValueAsUnit, CultureInfo.CurrentCulture);
		}

		protected override Double DisplayToValue (Double value) {
			return PhysicParameter.ConvertTo (value, UnitSelector.ValueAsUnit, Parameter.Unit);
		}

		protected override Unit UnitToDisplay () {
			return UnitSelector.ValueAsUnit;
		}

		protected override String BuildDescription () {
			if (Parameter.Bounds != null) {
				Bounds<Double> currenBounds = PhysicParameter.ConvertBounds (UnitSelector.ValueAsUnit);
				// Precision is converted too, since a value in another unit can need a different
				// number of decimals.
				string max = currenBounds.MaxToString (PhysicParameter.ConvertPrecision (UnitSelector.ValueAsUnit));
				string min = currenBounds.MinToString (PhysicParameter.ConvertPrecision (UnitSelector.ValueAsUnit));
				if (Parameter.Unit != Unit.None) {
					return Message.NumericalBoundsDescription (Parameter.Description, min, max, UnitToDisplay ());
				}
				return Message.NumericalBoundsDescriptionWithoutUnit (Parameter.Description, min, max);
			}
			return Parameter.Description;
		}
		#endregion

		#region Event Handler

		void mSelector_ValueChanged (object sender, EnumValueChangedEventArgs e) {
			// The description, value and unit all depend on the selected unit, so all three are
			// refreshed.
			View.SetDescription (BuildDescription ());
			View.Value = ValueToDisplay (Parameter.Value);
			View.SetUnit (Tools.UnitToString (UnitToDisplay ()));
		}
		#endregion
	}


}
