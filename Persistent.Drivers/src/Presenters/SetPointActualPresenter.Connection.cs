/*
 * Connects an actual parameter and its set point parameter to one view, and disconnects them.
 * Connect first clears any earlier pairing. It then copies the current name, description, both
 * values and the unit into the view, and then subscribes five handlers on the actual parameter and
 * two on the set point. Disconnect removes the same seven handlers and nulls all three references,
 * so the two methods must stay in step.
 */
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities.Units;
using Persistent.Drivers.Views;

namespace Persistent.Drivers.Presenters
{
    public partial class SetPointActualPresenter<T>
    {
        #region Connect/Disconnect
        /// <summary>
        /// Connects the actual and set point parameters to the view. Name, description and unit come
        /// from the actual parameter.
        /// </summary>
        public void Connect(NumericalParameter<T> actualParameter, NumericalParameter<T> setPointParameter, ISetPointActualView view)
        {
            // Drops any earlier pairing first, so connecting again does not stack subscriptions.
            Disconnect();
            // The fields are stored before the view is filled, so the reads below go through them.
            mActualParameter = actualParameter;
            mSetPointParameter = setPointParameter;
            mView = view;

            // Current values are pushed to the view before any handler is attached, so later
            // events only carry changes made after connection.
            mView.DisplayName = mActualParameter.Name;
            mView.SetDescription(mActualParameter.Description);
            mView.ActualValue = ValueToDisplay(mActualParameter.Value, mActualParameter.Precision);
            // Each value is formatted with its own parameter's precision, so actual and set point
            // can show different numbers of decimals.
            mView.SetPointValue = ValueToDisplay(mSetPointParameter.Value, mSetPointParameter.Precision);
            mView.Unit = Tools.UnitToString(UnitToDisplay());

            // The set point gets no name, description or unit handlers, because the view takes
            // those only from the actual parameter.
            mActualParameter.ValueChanged += mActualParameter_ValueChanged;
            mActualParameter.PrecisionChanged += mActualParameter_PrecisionChanged;
            mActualParameter.NameChanged += mActualParameter_NameChanged;
            mActualParameter.DescriptionChanged += mActualParameter_DescriptionChanged;
            mActualParameter.UnitChanged += mActualParameter_UnitChanged;
            mSetPointParameter.ValueChanged += mSetPointParameter_ValueChanged;
            mSetPointParameter.PrecisionChanged += mSetPointParameter_PrecisionChanged;
        }

        /// <summary>
        /// Unhooks both parameters; does nothing when not connected.
        /// </summary>
        public virtual void Disconnect()
        {
            // This guard makes the Disconnect call at the start of Connect harmless on first use,
            // and makes repeated calls harmless too.
            if (!Connected)
            {
                return;
            }
            mActualParameter.ValueChanged -= mActualParameter_ValueChanged;
            mActualParameter.PrecisionChanged -= mActualParameter_PrecisionChanged;
            mActualParameter.NameChanged -= mActualParameter_NameChanged;
            mActualParameter.DescriptionChanged -= mActualParameter_DescriptionChanged;
            mActualParameter.UnitChanged -= mActualParameter_UnitChanged;
            mSetPointParameter.ValueChanged -= mSetPointParameter_ValueChanged;
            mSetPointParameter.PrecisionChanged -= mSetPointParameter_PrecisionChanged;

            // Cleared after unsubscribing, because the removals above read these fields.
            mActualParameter = null;
            mSetPointParameter = null;
            mView = null;
        }
        #endregion
    }
}
