using System;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters {
	/// <summary>
	/// Presents and maintains a boolean parameter over a text view.
	/// </summary>
	public class BooleanReadOnlyPresenter : IDisposable {
		private BooleanParameter mParameter;
		private ITextView mView;

		/// <summary>
		/// Accessor for a 'connected' state
		/// </summary>
		private bool Connected {
			get {
				return null != mParameter;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parameter">BooleanParameter to present</param>
		/// <param name="view">View that will display the boolean parameter</param>
		public BooleanReadOnlyPresenter(BooleanParameter parameter, ITextView view) {
			Connect(parameter, view);
		}

		/// <summary>
		/// Empty Constructor
		/// </summary>
		public BooleanReadOnlyPresenter() {
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~BooleanReadOnlyPresenter() {
			Dispose(false);
		}

		/// <summary>
		/// Connect a boolean parameter to the presenter over a view.
		/// </summary>
		/// <param name="parameter">BooleanParameter to connect</param>
		/// <param name="view">ITextView that will display the parameter</param>
		public void Connect(BooleanParameter parameter, ITextView view) {
			// Drops any earlier pairing first, so reconnecting never leaves handlers on the old
			// parameter.
			Disconnect();
			mParameter = parameter;
			mView = view;

			// Make sure the view shows the same informations as the model
			mView.DisplayName = mParameter.Name;
			mView.SetDescription(mParameter.Description);
			// The value is shown as text from ValueToString, so the true and false labels decide
			// what the user sees.
			mView.Value = mParameter.ValueToString();

			// Register to events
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
		/// This function does nothing if there is no BooleanParameter or no ITextView connected.
		/// </remarks>
		public void Disconnect() {
			// Only the parameter is tested, because Connect always sets the parameter and the view
			// together.
			if (!Connected) {
				return;
			}
			// Unregister to model events
			mParameter.ValueChanged -= mParameter_ValueChanged;
			mParameter.NameChanged -= mParameter_NameChanged;
			mParameter.DescriptionChanged -= mParameter_DescriptionChanged;
			mParameter.TrueValueChanged -= mParameter_TrueValueChanged;
			mParameter.FalseValueChanged -= mParameter_FalseValueChanged;

			// Reset the display and the internals parameters
			mView.DisplayName = "";
			mView.SetDescription("");
			mView.Value = "";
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
			if (cleanManaged) {
				Disconnect();
			}
		}

		#region IParameter event Handlers
		/// <summary>
		/// When a label changes, the whole text is rebuilt, because the shown string depends on the
		/// labels as well as on the value.
		/// </summary>
		private void mParameter_FalseValueChanged(object sender, BooleanFalseValueChangedEventArgs e) {
			mView.Value = mParameter.ValueToString();
		}

		private void mParameter_TrueValueChanged(object sender, BooleanTrueValueChangedEventArgs e) {
			mView.Value = mParameter.ValueToString();
		}

		private void mParameter_DescriptionChanged(object sender, DescriptionChangedEventArgs e) {
			mView.SetDescription(e.Description);
		}

		private void mParameter_NameChanged(object sender, NameChangedEventArgs e) {
			mView.DisplayName = e.Name;
		}

		private void mParameter_ValueChanged(object sender, Parameters.BooleanValueChangedEventArgs e) {
			mView.Value = mParameter.ValueToString();
		}
		#endregion IParameter event Handlers
	}
}
