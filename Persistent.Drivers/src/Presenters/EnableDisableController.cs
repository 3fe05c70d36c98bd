using System;
using System.Collections.ObjectModel;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters {
	/// <summary>
	/// Controller that enable/disable views based on boolean parameter value.
	/// </summary>
	public class EnableDisableController : IDisposable {
		private BooleanParameter mParameter;
		private Collection<IView> mViews;

		/// <summary>
		/// Constructor
		/// </summary>
		public EnableDisableController(BooleanParameter parameter, params IView[] views) {
			Connect(parameter, views);
		}
		/// <summary>
		/// Empty Constructor
		/// </summary>
		public EnableDisableController() {
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~EnableDisableController() {
			Dispose(false);
		}

		/// <summary>
		/// Connect a boolean parameter to listen the values and enable/disable the given views if the parameter value is true/false.
		/// </summary>
		public void Connect(BooleanParameter parameter, params IView[] views) {
			// Drops any earlier pairing first, so reconnecting never leaves the handler on the old
			// parameter.
			Disconnect();
			// A fresh collection is built on each call, so views from an earlier Connect are no
			// longer enabled or disabled.
			mViews = new Collection<IView>();
			mParameter = parameter;
			foreach (IView view in views) {
				mViews.Add(view);
				// Each view takes the current state right away, instead of waiting for the first
				// change.
				view.SetEnabled(parameter.Value);
			}
			mParameter.ValueChanged += mParameter_ValueChanged;
		}

		/// <summary>
		/// Disconnect the parameter.
		/// </summary>
		/// <remarks>
		/// This function does nothing if there is no BooleanParameter
		/// </remarks>
		public void Disconnect() {
			if (!Connected) {
				return;
			}
			mParameter.ValueChanged -= mParameter_ValueChanged;
			mParameter = null;
			// Views keep whatever enabled state they last had. Disconnect does not re-enable them.
			mViews = null;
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
		private void mParameter_ValueChanged(object sender, Parameters.BooleanValueChangedEventArgs e) {
			foreach (IView view in mViews) {
				view.SetEnabled(e.Value);
			}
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
