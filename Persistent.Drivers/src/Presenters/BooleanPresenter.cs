using System;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters {
	/// <summary>
	/// Present and maintains a boolean parameter over a boolean view.
	/// </summary>
	public class BooleanPresenter : IDisposable {
		private BooleanParameter mParameter;
		private IBooleanView mView;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parameter">BooleanParameter to present</param>
		/// <param name="view">View that will display the boolean parameter</param>
		public BooleanPresenter(BooleanParameter parameter, IBooleanView view) {
			Connect(parameter, view);
		}

		/// <summary>
		/// Empty Constructor
		/// </summary>
		public BooleanPresenter() {
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~BooleanPresenter() {
			Dispose(false);
		}

		/// <summary>
		/// Connect a boolean parameter to the presenter over a view.
		/// </summary>
		/// <param name="parameter">BooleanParameter to connect</param>
		/// <param name="view">IBooleanView that will display the parameter</param>
		public void Connect(BooleanParameter parameter, IBooleanView view) {
			// Drops any earlier pairing first, so calling Connect again never leaves handlers on
			// the old parameter or view. A null parameter or view throws below, after the old
			// pairing is already gone.
			Disconnect();
			mParameter = parameter;
			mView = view;

			// Make sure the view shows the same informations as the model
			mView.DisplayName = mParameter.Name;
			mView.SetDescription(mParameter.Description);
			mView.SetFalseString(mParameter.FalseValue);
			mView.SetTrueString(mParameter.TrueValue);
			mView.Value = mParameter.Value;

			// Register to events
			mView.ValueChanged += mView_ValueChanged;
			mParameter.ValueChanged += mParameter_ValueChanged;
			mParameter.NameChanged += mParameter_NameChanged;
			mParameter.DescriptionChanged += mParameter_DescriptionChanged;
			mParameter.TrueValueChanged += mParameter_TrueValueChanged;
			mParameter.FalseValueChanged += mParameter_FalseValueChanged;
		}

		/// <summary>
		/// Disconnect the parameter and the view.
		/// </summary>
		/// <remarks>
		/// This function does nothing if there is no BooleanParameter or no IBooleanView connected.
		/// </remarks>
		public void Disconnect() {
			// Only the parameter is tested, because Connect always sets the parameter and the view
			// together.
			if (!Connected) {
				return;
			}
			// Unregister to model and view events
			mParameter.ValueChanged -= mParameter_ValueChanged;
			mParameter.NameChanged -= mParameter_NameChanged;
			mParameter.DescriptionChanged -= mParameter_DescriptionChanged;
			mParameter.TrueValueChanged -= mParameter_TrueValueChanged;
			mParameter.FalseValueChanged -= mParameter_FalseValueChanged;
			mView.ValueChanged -= mView_ValueChanged;

			// Reset the display and the internals parameters
			mView.DisplayName = "";
			mView.SetDescription("");
			mView.SetFalseString("");
			mView.SetTrueString("");
			mView.Value = false;
			// Clearing the parameter is what makes Connected false, so a second Disconnect or
			// Dispose does nothing.
			mParameter = null;
			mView = null;
		}

		/// <summary>
		/// Dispose the object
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
			// From the finalizer, the parameter and view may already have been collected, so they
			// are not touched. Subscriptions left on a live parameter keep this presenter
			// reachable, so an undisposed presenter that is still subscribed is never finalized.
			if (cleanManaged) {
				Disconnect();
			}
		}

		#region IView event Handlers
		private void mView_ValueChanged(object sender, Views.BooleanValueChangedEventArgs e) {
			// Writing the parameter raises its ValueChanged, which sets the view back to the same
			// value.
			mParameter.Value = e.Value;
		}
		#endregion IView event Handlers

		#region IParameter event Handlers

		private void mParameter_FalseValueChanged(object sender, BooleanFalseValueChangedEventArgs e) {
			mView.SetFalseString(e.FalseValue);
		}

		private void mParameter_TrueValueChanged(object sender, BooleanTrueValueChangedEventArgs e) {
			mView.SetTrueString(e.TrueValue);
		}

		private void mParameter_DescriptionChanged(object sender, DescriptionChangedEventArgs e) {
			mView.SetDescription(e.Description);
		}

		private void mParameter_NameChanged(object sender, NameChangedEventArgs e) {
			mView.DisplayName = e.Name;
		}

		private void mParameter_ValueChanged(object sender, Parameters.BooleanValueChangedEventArgs e) {
			mView.Value = e.Value;
		}
		#endregion IParameter event Handlers

		/// <summary>
		/// Accessor for a 'connected' state
		/// </summary>
		private bool Connected {
			get {
				return null != mParameter;
			}
		}
	}
}
