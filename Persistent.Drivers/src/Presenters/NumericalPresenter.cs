namespace Persistent.Drivers.Presenters {
	using System;

	using Parameters;
	using Parameters.Exceptions;

	using Utilities;
	using Utilities.Units;

	using Views;
	///	<summary>
	///	A base presenter for handling text display and entry, should not be used as such,
	///	please use a derived class according to which type of numerical value is represented.
	///	</summary>
	public partial class NumericalPresenter<T> : IDisposable
		where T : IComparable, IConvertible {
		///	<summary>
		///	The parameter that is going to be exposed to the GUI
		///	</summary>
		protected NumericalParameter<T> Parameter { get; private set; }

		#region Event handlers from Parameter

		private void Parameter_PrecisionChanged (object sender, NumericalPrecisionChangedEventArgs e) {
			// Precision changes the formatting of both the value and the bounds in the
			// description, so both are rebuilt.
			View.Value = ValueToDisplay (Parameter.Value);
			View.SetDescription (BuildDescription ());
		}
		void mParameter_ValueChanged (object sender, NumericalValueChangedEventArgs<T> e) {
			View.Value = ValueToDisplay (Parameter.Value);
		}

		void mParameter_BoundsChanged (object sender, NumericalBoundsChangedEventArgs<T> e) {
			View.SetDescription (BuildDescription ());
		}

		void mParameter_UnitChanged (object sender, NumericalUnitChangedEventArgs e) {
			View.SetUnit (Tools.UnitToString (UnitToDisplay ()));
			View.SetDescription (BuildDescription ());
		}

		void mParameter_DescriptionChanged (object sender, DescriptionChangedEventArgs e) {
			View.SetDescription (BuildDescription ());
		}

		void mParameter_NameChanged (object sender, NameChangedEventArgs e) {
			View.DisplayName = e.Name;
		}

		#endregion
		#region Event handler from View

		void mView_Restore (object sender, EventArgs e) {
			View.Value = ValueToDisplay (Parameter.Value);
		}

		void mView_ValueChanged (object sender, TextValueChangedEventArgs eventArgs) {
			try {
				AboutToSetParameterValueEventArgs args = new AboutToSetParameterValueEventArgs (eventArgs.Value);
				if (AboutToSetParameterValue != null) {
					AboutToSetParameterValue (this, args);
				}
				if (string.IsNullOrEmpty (args.Error)) {
					// Comparing display strings skips the write when the text is unchanged, so
					// reformatting alone never sets the parameter.
					if (!args.Cancel && args.Value != ValueToDisplay (Parameter.Value)) {
						// we test the parameter against the limits
						// bounds are expressed in the displayed unit 
						// so we make all the transformation in that frame of work
						T newValue = Formatting.StringToValue<T> (eventArgs.Value);
						// Limits are checked in the displayed unit before DisplayToValue converts
						// back to the parameter unit.
						CheckLimits (newValue);
						// set value of the parameter
						// the value is given in the parameter frame of work
						Parameter.Value = DisplayToValue (newValue);
					}
				} else { // error case
					// A handler that sets Error stops the write and leaves the view text as
					// entered.
					View.DisplayError (args.Error);
					return;
				}

			} catch (DriversException e) {
				View.DisplayError (e.Message);
				return;
			}
			// Rewritten from the parameter so the view shows the value as formatted after a set or
			// a cancel.
			View.Value = ValueToDisplay (Parameter.Value);
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// The non-virtual Do* helpers are for use during construction, where a derived override
		/// could run before its own state is set.
		/// </summary>
		Unit DoUnitToDisplay () {
			return Parameter.Unit;
		}

		String DoValueToDisplay (T value) {
			return Formatting.ValueToString (value, Parameter.Precision);
		}

		static T DoDisplayToValue (T value) {
			return value;
		}

		void ConnectAtConstruction (NumericalParameter<T> parameter, ITextView view) {
			Parameter = parameter;
			View = view;

			View.DisplayName = Parameter.Name;
			// Built from the non-virtual helpers because a derived class has not run its
			// constructor yet.
			View.SetDescription (BuildDescriptionAtConstruction ());
			View.Value = DoValueToDisplay (Parameter.Value);
			View.SetUnit (Tools.UnitToString (DoUnitToDisplay ()));

			View.SetNumericalPadDecimalSeparatorReplacement (true);

			ConnectEvents ();
		}

		string BuildDescriptionAtConstruction () {
			if (Parameter.Bounds != null) {
				if (Parameter.Unit != Unit.None) {
					return Message.NumericalBoundsDescription (Parameter.Description,
															   DoValueToDisplay (Parameter.Bounds.Min),
															   DoValueToDisplay (Parameter.Bounds.Max),
															   DoUnitToDisplay ());
				}
				return Message.NumericalBoundsDescriptionWithoutUnit (Parameter.Description,
																	  DoValueToDisplay (Parameter.Bounds.Min),
																	  DoValueToDisplay (Parameter.Bounds.Max));
			}
			return Parameter.Description;
		}
		#endregion

		#region Protected Methods
		///	<summary>
		///	Displayed value version of Parameter.ValueToString
		///	</summary>
		///	<remarks>
		///	Might be overriden by the concrete derived presenter
		///	</remarks>
		protected virtual string ValueToDisplay (T value) {
			return DoValueToDisplay (value);
		}
		///	<summary>
		///	Opposite transformation of ValueToDisplay
		///	</summary>
		///	<remarks>
		///	Might be overriden by the concrete derived presenter
		///	</remarks>
		protected virtual T DisplayToValue (T value) {
			return value;
		}
		///	<summary>
		///	Displayed Unit of the value version of Parameter.Unit
		///	</summary>
		///	<remarks>
		///	Might be overriden by the concrete derived presenter
		///	</remarks>
		protected virtual Unit UnitToDisplay () {
			return DoUnitToDisplay ();
		}
		///	<summary>
		///	Next levels might redfine the way to build a description if they need to add to it or 
		///	transform it.
		///	</summary>
		protected virtual string BuildDescription () {
			if (Parameter.Bounds != null) {
				// Bounds are printed in the parameter's own unit; derived presenters that change
				// the unit override this.
				string minString = Parameter.Bounds.MinToString (Parameter.Precision);
				string maxString = Parameter.Bounds.MaxToString (Parameter.Precision);
				if (Parameter.Unit != Unit.None) {
					return Message.NumericalBoundsDescription (Parameter.Description, minString, maxString, UnitToDisplay ());
				}
				return Message.NumericalBoundsDescriptionWithoutUnit (Parameter.Description, minString, maxString);
			}
			return Parameter.Description;
		}
		///	<summary>
		///	checks wethter or not the value is acceptable according to the parameter bounds (if any)
		///	</summary>
		///	<remarks>
		///	This checks numbers which have been converted to displayed unit
		///	in case of physic value, we cannot read it from the parameter (WAIS Client-Server)
		///	This is why we check for the parameter bounds after the conversion
		///	</remarks>
		protected virtual void CheckLimits (T displayedValue) {
			// Virtual so that one may redefine
		}
		#endregion

		#region Protected's Properties

		///	<summary>
		///	The ITextView implementation to connect with this presenter
		///	</summary>
		protected ITextView View { get; set; }

		///	<summary>
		///	whether or not we gave a valid couple of parameter and view to the presenter
		///	and connect it thus
		///	</summary>
		protected bool Connected {
			// Connected depends only on Parameter; the view is not checked.
			get { return Parameter != null; }
		}
		#endregion

		#region Constructors
		///	<summary>
		///	A constructor that setup all the parameter.
		///	</summary>
		public NumericalPresenter (NumericalParameter<T> parameter, ITextView view) {
			ConnectAtConstruction (parameter, view);
		}

		///	<summary>
		///	This constructor is to be used when the validateble presenter is to be connected later on 
		///	</summary>
		public NumericalPresenter () {
		}
		#endregion

		#region IDisposable Members
		~NumericalPresenter () {
			Dispose (false);
		}

		///	<summary>
		///	Connects the Numerical presenter with a parameter and a view.
		///	Please note that this must not be called again without some
		///	disposal of internal method, this is why we force the use of Disconnect
		///	</summary>
		public void Connect (NumericalParameter<T> parameter, ITextView view) {
			// Unhooks any previous parameter first, so calling Connect again does not stack event
			// subscriptions.
			Disconnect ();

			Parameter = parameter;
			View = view;

			View.DisplayName = Parameter.Name;
			View.SetDescription (BuildDescription ());
			// Unlike the constructor path, this uses the virtual helpers so derived unit
			// conversions apply.
			View.Value = ValueToDisplay (Parameter.Value);
			View.SetUnit (Tools.UnitToString (UnitToDisplay ()));

			View.SetNumericalPadDecimalSeparatorReplacement (true);

			ConnectEvents ();
		}

		public event EventHandler<AboutToSetParameterValueEventArgs> AboutToSetParameterValue;

		public void Dispose () {
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool cleanManaged) {
			if (cleanManaged) {
				Disconnect ();
			}
		}
		#endregion
	}

}
