using System;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities.Units;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters {
	/// <summary>
	/// Presents and maintains an enum parameters over a text view.
	/// </summary>
	public class EnumReadOnlyPresenter : IDisposable {
		private EnumParameter mParameter;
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
		/// <param name="parameter">EnumParameters to present</param>
		/// <param name="view">View that will display the enum parameter</param>
		public EnumReadOnlyPresenter(EnumParameter parameter, ITextView view) {
			Connect(parameter, view);
		}

		/// <summary>
		/// Empty Constructor
		/// </summary>
		public EnumReadOnlyPresenter() {
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~EnumReadOnlyPresenter() {
			Dispose(false);
		}

		/// <summary>
		/// Connect a enum parameter to the presenter over a view.
		/// </summary>
		/// <param name="parameter">EnumParameter to connect</param>
		/// <param name="view">ITextView that will display the parameter</param>
		public void Connect(EnumParameter parameter, ITextView view) {
			// Drops any earlier pairing first, so reconnecting never leaves handlers on the old
			// parameter.
			Disconnect();
			mParameter = parameter;
			mView = view;

			// Make sure the view shows the same informations as the model
			mView.DisplayName = mParameter.Name;
			mView.SetDescription(mParameter.Description);
			mView.Value = mParameter.ValueToString();
			// The unit is shown in a separate field here, and is not appended to each item as
			// EnumPresenter does.
			mView.SetUnit(mParameter.UnitToString());

			// Register to events
			mParameter.ValueChanged += mParameter_ValueChanged;
			mParameter.UnitChanged += mParameter_UnitChanged;
			mParameter.NameChanged += mParameter_NameChanged;
			mParameter.DescriptionChanged += mParameter_DescriptionChanged;
		}

		/// <summary>
		/// Disconnect the parameter and the view.
		/// </summary>
		/// <remarks>
		/// This function does nothing if there is no EnumParameter or no ITextView connected.
		/// </remarks>
		public void Disconnect() {
			if (!Connected) {
				return;
			}
			// Unregister to model events
			mParameter.ValueChanged -= mParameter_ValueChanged;
			mParameter.UnitChanged -= mParameter_UnitChanged;
			mParameter.NameChanged -= mParameter_NameChanged;
			mParameter.DescriptionChanged -= mParameter_DescriptionChanged;

			// Reset the display and the internals parameters
			mView.DisplayName = "";
			mView.SetDescription("");
			// The unit field is not cleared, so the last unit stays shown until the next Connect.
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
		private void mParameter_ValueChanged(object sender, Parameters.EnumValueChangedEventArgs e) {
			mView.Value = mParameter.ValueToString();
		}

		private void mParameter_UnitChanged(object sender, EnumUnitChangedEventArgs e) {
			mView.SetUnit(e.Unit.UnitToString());
		}

		private void mParameter_DescriptionChanged(object sender, DescriptionChangedEventArgs e) {
			mView.SetDescription(e.Description);
		}

		private void mParameter_NameChanged(object sender, NameChangedEventArgs e) {
			mView.DisplayName = e.Name;
		}
		#endregion IParameter event Handlers
	}
}
