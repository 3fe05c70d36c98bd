/*
 * Subscription and unsubscription of the presenter's parameter and view events are paired here.
 * ConnectEvents hooks six parameter events and two view events. Disconnect removes the same eight
 * and then drops both references.
 */
namespace Persistent.Drivers.Presenters {
	public partial class NumericalPresenter<T> {

		///	<summary>
		///	Unhooks the parameter and the view; does nothing when not connected.
		///	</summary>
		public virtual void Disconnect () {
			// The guard makes a second Disconnect harmless. Without it, the first removal would
			// dereference a Parameter already set to null.
			if (!Connected) {
				return;
			}
			Parameter.PrecisionChanged -= Parameter_PrecisionChanged;
			Parameter.ValueChanged -= mParameter_ValueChanged;
			Parameter.BoundsChanged -= mParameter_BoundsChanged;
			Parameter.UnitChanged -= mParameter_UnitChanged;
			Parameter.DescriptionChanged -= mParameter_DescriptionChanged;
			Parameter.NameChanged -= mParameter_NameChanged;
			View.Restore -= mView_Restore;
			View.ValueChanged -= mView_ValueChanged;

			// Cleared only after every handler is removed, because each removal above reads
			// Parameter or View.
			Parameter = null;
			View = null;
		}

		/// <summary>
		/// Must stay in step with Disconnect. A handler added here but not removed there stays
		/// subscribed after disconnection.
		/// </summary>
		void ConnectEvents () {
			Parameter.PrecisionChanged += Parameter_PrecisionChanged;
			Parameter.ValueChanged += mParameter_ValueChanged;
			Parameter.BoundsChanged += mParameter_BoundsChanged;
			Parameter.UnitChanged += mParameter_UnitChanged;
			Parameter.DescriptionChanged += mParameter_DescriptionChanged;
			Parameter.NameChanged += mParameter_NameChanged;
			View.Restore += mView_Restore;
			View.ValueChanged += mView_ValueChanged;
		}
	}
}
