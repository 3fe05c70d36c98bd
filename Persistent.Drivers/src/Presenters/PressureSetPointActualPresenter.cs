/*
 * Specializes SetPointActualPresenter<double> so that both the actual and the set point values
 * appear in the unit chosen by a UnitSelectionParameter. ValueToDisplay converts both values from
 * the actual parameter's unit. A change of selector re-renders both values and the unit label.
 */
using System;

using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Parameters.Extra;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;
using Persistent.Drivers.Views;
using EnumValueChangedEventArgs = Persistent.Drivers.Parameters.EnumValueChangedEventArgs;

namespace Persistent.Drivers.Presenters
{
	/// <summary>
	/// Presenter for a set point pressure and actual pressure that can both be changed by setter and getter driver's methods.
	/// </summary>
	public sealed class PressureSetPointActualPresenter : SetPointActualPresenter<double>
	{
		public PressureSetPointActualPresenter(NumericalParameter<double> actualParameter, NumericalParameter<double> setPointParameter, UnitSelectionParameter selector, ISetPointActualView view) : base()
		{
			Connect(actualParameter, setPointParameter, selector, view);
		}
		public void Connect(NumericalParameter<double> actualParameter, NumericalParameter<double> setPointParameter, UnitSelectionParameter selector, ISetPointActualView view)
		{
			// Disconnect drops any previous selector's handler. mSelector must be stored before
			// the base Connect, because the overrides below read it.
			Disconnect();
			mSelector = selector;
			mSelector.ValueChanged += new EventHandler<EnumValueChangedEventArgs>(mSelector_ValueChanged);
			Connect(actualParameter, setPointParameter, view);
		}
		public override void Disconnect()
		{
			// Connected needs both parameters to be set; only then is the selector unsubscribed
			// and cleared.
			if(Connected)
			{
				mSelector.ValueChanged -= new EventHandler<EnumValueChangedEventArgs>(mSelector_ValueChanged);
				mSelector = null;
				base.Disconnect();
			}
		}
		protected override String ValueToDisplay(double value, int precision)
		{
			// The conversion always starts from ActualParameter.Unit, even for the set point
			// value, and ends in the selected unit; formatting then uses the precision passed in.
			return Formatting.ValueToString<double>(Tools.ConvertPressure<double>(value,
				 ActualParameter.Unit, mSelector.ValueAsUnit), precision);
		}
		protected override Unit UnitToDisplay()
		{
			return mSelector.ValueAsUnit;
		}

		#region Events handlers
		private void mSelector_ValueChanged(object sender, EnumValueChangedEventArgs e)
		{
			// Both values are re-rendered with their own precisions, then the label is updated
			// from the new unit.
			View.ActualValue = ValueToDisplay(ActualParameter.Value, ActualParameter.Precision);
			View.SetPointValue = ValueToDisplay(SetPointParameter.Value, SetPointParameter.Precision);
			View.Unit = Tools.UnitToString(UnitToDisplay());
		}
		#endregion

		#region Data
		private UnitSelectionParameter mSelector;
		#endregion
	}
}
