using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters {
	/// <summary>
	/// Presents and maintains an enum parameter over an enum view.
	/// </summary>
	public class EnumPresenter : IDisposable {
		/// <summary>
		/// Property that return the parameter used with the presenter
		/// </summary>
		protected EnumParameter Parameter { get; set; }

		/// <summary>
		/// Property that returns the view used to display the parameter
		/// </summary>
		protected IEnumView View { get; set; }
		

		/// <summary>
		/// Constructor
		/// </summary>
		public EnumPresenter(EnumParameter parameter, IEnumView view) {
			Connect(parameter, view);
		}

		/// <summary>
		/// Empty Constructor
		/// </summary>
		public EnumPresenter() {
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~EnumPresenter() {
			Dispose(false);
		}

		/// <summary>
		/// Connect an enum parameter to the presenter over an enum view.
		/// </summary>
		public void Connect(EnumParameter parameter, IEnumView view) {
			// Drops any earlier pairing first, so reconnecting never leaves handlers on the old
			// parameter or view.
			Disconnect();
			Parameter = parameter;
			View = view;

			// Make sure the view shows the same informations as the model
			View.DisplayName = Parameter.Name;
			View.SetDescription(Parameter.Description);
			// Items are keyed by their index in the full list, so hidden items leave gaps. For
			// example, items A, B (hidden) and C give the keys 0 and 2.
			View.SetItems(BuildItems(Parameter.Elements(), Parameter.UnitToString()));
			// Set after the items, so the value can be matched against the list that is now
			// loaded.
			View.Value = Parameter.Value;

			// Register to events
			View.EnumValueChanged += View_ValueChanged;
			Parameter.ValueChanged += Parameter_ValueChanged;
			Parameter.NameChanged += Parameter_NameChanged;
			Parameter.DescriptionChanged += Parameter_DescriptionChanged;
			Parameter.ItemVisibilityChanged += Parameter_StringVisibilityChanged;
			Parameter.UnitChanged += Parameter_UnitChanged;
			Parameter.StringValueChanged += Parameter_StringValueChanged;
		}

		/// <summary>
		/// Disconnect the parameter and the view.
		/// </summary>
		/// <remarks>
		/// This function does nothing if there is no EnumParameter or no IEnumView connected.
		/// </remarks>
		public void Disconnect() {
			if (!Connected) {
				return;
			}
			// Unregister to model and view events
			View.EnumValueChanged -= View_ValueChanged;
			Parameter.ValueChanged -= Parameter_ValueChanged;
			Parameter.NameChanged -= Parameter_NameChanged;
			Parameter.DescriptionChanged -= Parameter_DescriptionChanged;
			Parameter.ItemVisibilityChanged -= Parameter_StringVisibilityChanged;
			Parameter.UnitChanged -= Parameter_UnitChanged;
			Parameter.StringValueChanged -= Parameter_StringValueChanged;

			// Reset the display and the internals parameters
			View.DisplayName = "";
			View.SetDescription("");
			View.SetItems(new Dictionary<int, string>());
			// -1 is used here as the value after the items have been cleared.
			View.Value = -1;
			Parameter = null;
			View = null;
		}

		/// <summary>
		/// Accessor for a 'connected' state
		/// </summary>
		private bool Connected {
			get {
				return null != Parameter;
			}
		}

		/// <summary>
		/// Build a Dictionary based on an enum collection filtering the invisible items.
		/// </summary>
		/// <param name="collection">Collection of enum items.</param>
		/// <param name="unit">Unit in which to convert the enum items.</param>
		/// <returns>Dictionary of all enum items in the collection, whose value is their equivalent in the parameter.</returns>
		protected static Dictionary<int, string> BuildItems(ReadOnlyCollection<EnumString> collection, string unit) {
			var items = new Dictionary<int, string>();
			for (int i = 0; i < collection.Count; i++) {
				if (collection[i].Visible) {
					// The unit is appended after a space. With the unit "V", "5" becomes "5 V". No
					// suffix is added when the unit is null or empty.
					items.Add(i, collection[i].Value + (String.IsNullOrEmpty(unit) ? "" : " " + unit));
				}
			}
			return items;
		}

		/// <summary>
		/// Builds the collection of items for the view
		/// </summary>
		/// <param name="collection">Parameter collection of EnumStrings</param>
		/// <param name="unit">Unit that is being used by the parameter</param>
		/// <returns>Items of enum to view</returns>
		protected virtual Dictionary<int, string> BuildNewItems(ReadOnlyCollection<EnumString> collection, string unit) {
			return BuildItems(collection, unit);
		}


		#region IView event Handlers
		private void View_ValueChanged(object sender, Views.EnumValueChangedEventArgs e) {
			try {
				// A rejected value shows an error message and leaves the parameter unchanged.
				// Other exceptions are not caught.
				Parameter.Value = e.Value;
			}
			catch (DriversException exception) {
				View.DisplayError(exception.Message);
			}
		}
		#endregion IView event Handlers

		#region IParameter event Handlers
		private void Parameter_StringVisibilityChanged(object sender, EnumItemVisibilityChangedEventArgs e) {
			View.SetItems(BuildNewItems(e.EnumStringsCollection, Parameter.UnitToString()));
			// The value is set again after the items are rebuilt, because replacing the items can
			// drop the selection.
			View.Value = Parameter.Value;
		}

		private void Parameter_StringValueChanged(object sender, EnumStringValueChangedEventArgs e) {
			View.SetItems(BuildNewItems(e.EnumStringsCollection, Parameter.UnitToString()));
		}

		private void Parameter_UnitChanged(object sender, EnumUnitChangedEventArgs e) {
			// Takes the unit from the event args instead of from the parameter.
			View.SetItems(BuildNewItems(Parameter.Elements(), e.Unit.UnitToString()));
		}

		private void Parameter_DescriptionChanged(object sender, DescriptionChangedEventArgs e) {
			View.SetDescription(e.Description);
		}

		private void Parameter_NameChanged(object sender, NameChangedEventArgs e) {
			View.DisplayName = e.Name;
		}

		private void Parameter_ValueChanged(object sender, Parameters.EnumValueChangedEventArgs e) {
			View.Value = e.Value;
		}
		#endregion IParameter event Handlers

		/// <summary>
		/// Dispose the object.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose the object
		/// </summary>
		/// <param name="cleanManaged">True if you want to clean manage object, false otherwise</param>
		protected virtual void Dispose(bool cleanManaged) {
			if (cleanManaged) {
				Disconnect();
			}
		}
	}
}
