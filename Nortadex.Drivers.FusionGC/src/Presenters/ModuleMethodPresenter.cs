#region USING DIRECTIVES

using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Views.Method;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Physics;
using Persistent.Drivers.Presenters;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Utilities.Units;
using System;
using System.Globalization;

#endregion

namespace Nortadex.Drivers.FusionGC.Presenters
{

	/// <summary>
	/// Presenter for ModuleMethod
	/// </summary>
	public class ModuleMethodPresenter : IDisposable
	{

		#region VARIABLE DECLARATIONS

		/// <summary>
		/// The ModuleMethod View
		/// </summary>
		private IModuleMethodView mView;

		/// <summary>
		/// The ModuleMethodParameters
		/// </summary>
		private ModuleMethodParameters mParameters;

		/// <summary>
		/// EnumPresenter to be used for data rate
		/// </summary>
		private EnumPresenter mDataRatePresenter;

		/// <summary>
		/// EnumPresenter to be used for the second data rate
		/// </summary>
		private EnumPresenter mDataRatePresenter2;

		/// <summary>
		/// EnumPresenter to be used for sensitivity
		/// </summary>
		private EnumPresenter mSensitivityPresenter;

		/// <summary>
		/// NumericalPresenter to be used for injector tempterature
		/// </summary>
		private NumericalPresenter<int> mInjectorTemperaturePresenter;

		/// <summary>
		/// NumericalPresenter to be used for inject time
		/// </summary>
		private NumericalPresenter<int> mInjectTimePresenter;

		/// <summary>
		/// NumericalPresenter to be used for backflush time
		/// </summary>
		private NumericalPresenter<int> mBackFlushTimePresenter;

		/// <summary>
		/// NumericalPresenter to be used for column pressure
		/// </summary>
		private PhysicPresenter mColumnPressurePresenter;

		/// <summary>
		/// TableWithButtonPresenter to be used for column temperature program
		/// </summary>
		private TableWithButtonPresenter mColumnTemperatureProgramPresenter;

		/// <summary>
		/// Flag to track if Back Flush options are applicable
		/// </summary>
		private bool mBackFlushInjector;

		/// <summary>
		/// BooleanPresenter to be used for disabling the module
		/// </summary>
		private BooleanPresenter mDisableModulePresenter;

		#endregion

		#region CONSTRUCTORS_AND_DESTRUCTORS

		/// <summary>
		/// Initializes a new instance of the ModuleMethodPresenter class
		/// </summary>
		/// <param name="parameters">The model</param>
		/// <param name="view">The view</param>
		public ModuleMethodPresenter(ModuleMethodParameters parameters, IModuleMethodView view)
		{
			// Connect builds every child presenter and attaches the handlers after them.
			Connect(parameters, view);
		}

		#region DESTRUCTOR

		/// <summary>
		/// Finalizes an instance of the ModuleMethodPresenter class.
		/// </summary>
		~ModuleMethodPresenter()
		{
			Dispose(false);
		}

		/// <summary>
		/// Cleans up resources and disconnects from the model and view.
		/// </summary>
		public void Dispose()
		{
			// Disconnect already guards on the view, so calling Dispose more than once does
			// nothing further.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Cleans up resources and disconnects from the model and view.
		/// </summary>
		/// <param name="cleanManaged">Whether or not to clean up managed objects</param>
		protected virtual void Dispose(bool cleanManaged)
		{
			// From the finalizer nothing is touched, because the child presenters and the view may
			// already have been collected.
			if (cleanManaged)
			{
				Disconnect();
			}
		}

		#endregion DESTRUCTOR

		#endregion CONSTRUCTORS_AND_DESTRUCTORS

		#region METHODS

		/// <summary>
		/// Connects to the model and view.
		/// </summary>
		public void Connect(ModuleMethodParameters parameters, IModuleMethodView view)
		{
			// Disconnect is a no-op on the first call, because the view is still null; on a
			// reconnect it releases the previous child presenters before they are replaced.
			Disconnect();
			mParameters = parameters;
			mView = view;

			mView.DisplayName = mParameters.Name;

			mSensitivityPresenter = new EnumPresenter(mParameters.TCDSensitivity, mView.TCDSensitivityView);
			mDataRatePresenter2 = new EnumPresenter(mParameters.TCDDataRate2, mView.TCDDataRateView2);
			mDataRatePresenter = new EnumPresenter(mParameters.TCDDataRate1, mView.TCDDataRateView);

			mInjectorTemperaturePresenter = new NumericalPresenter<int>(mParameters.InjectorTemperature, mView.InjectorTemperatureView);
			mInjectTimePresenter = new NumericalPresenter<int>(mParameters.InjectTime, mView.InjectTimeView);
			mBackFlushTimePresenter = new NumericalPresenter<int>(mParameters.BackFlushTime, mView.BackFlushTimeView);
			// Backflush text is intercepted before it is stored, so it can be checked against the
			// ramp time and rejected with an error.
			mBackFlushTimePresenter.AboutToSetParameterValue += BackFlushTimePresenter_AboutToSetParameterValue;
			// Backflush time is held to 0-240 here, and a stored value outside that range is
			// truncated. The error check in the backflush handler relies on this same upper limit.
			mParameters.BackFlushTime.SetBoundsAndTruncateValue(new Bounds<int>(0, 240));

			mColumnPressurePresenter = new PhysicPresenter();
			mColumnPressurePresenter.Connect(mParameters.ColumnPressure, mParameters.UnitSelection, mView.ColumnPressureView);

			mColumnTemperatureProgramPresenter = new TableWithButtonPresenter(mView.ColumnTemperatureProgramView, mParameters.ColumnTemperatureProgramDataPresenter);

			mDisableModulePresenter = new BooleanPresenter(mParameters.DisableModule, mView.DisableModuleView);
			// This subscription is removed again in Disconnect.
			mParameters.DisableModule.ValueChanged += DisableModule_ValueChanged;

			// Any edit to the temperature program reruns the backflush check against the new total
			// ramp time.
			mParameters.ColumnTemperatureProgram.CellValueChanged += ColumnTemperatureProgram_CellValueChanged;
		}

		/// <summary>
		/// Closes down the connect.
		/// </summary>
		public void Disconnect()
		{
			// A null view means the presenter is not connected, so this check is what keeps a
			// second Disconnect from calling into released presenters.
			if (mView != null)
			{
				mSensitivityPresenter.Disconnect();
				mDataRatePresenter.Disconnect();
				mDataRatePresenter2.Disconnect();

				mInjectorTemperaturePresenter.Disconnect();
				mInjectTimePresenter.Disconnect();
				mBackFlushTimePresenter.Disconnect();
				mColumnPressurePresenter.Disconnect();
				mColumnTemperatureProgramPresenter.Disconnect();
				mDisableModulePresenter.Disconnect();
				mParameters.DisableModule.ValueChanged -= DisableModule_ValueChanged;
				mParameters.ColumnTemperatureProgram.CellValueChanged -= ColumnTemperatureProgram_CellValueChanged;

				mView = null;
				mParameters = null;
			}
		}

		/// <summary>
		/// Notify that configuration has changed
		/// </summary>
		public void ConfigurationChanged(int moduleIndex, ConfigurationParameters config)
		{
			// Group names, bounds and visibility are set first; the data rate and sensitivity
			// parameters are rebuilt last, so they pick up the module's current detector type.
			SetGroupNames(moduleIndex, config.ModuleConfiguration);
			SetBounds(moduleIndex, config);
			SetControlVisibility(moduleIndex, config.ModuleConfiguration);
			SetDataRateValues(moduleIndex, config.ModuleConfiguration);
			SetDataSensativityValues(moduleIndex, config.ModuleConfiguration);
		}

		/// <summary>
		/// Notify that method has changed
		/// </summary>
		public void MethodChanged()
		{
			LogTraces.Driver.Trace(CultureInfo.InvariantCulture, "ModuleMethodPresenter.MethodChanged");
			
			ControlBackFlushValue();

			// The handler is removed and then added again so it is attached exactly once, even if
			// it was never attached or was detached earlier.
			mParameters.ColumnTemperatureProgram.CellValueChanged -= ColumnTemperatureProgram_CellValueChanged;
			mParameters.ColumnTemperatureProgram.CellValueChanged += ColumnTemperatureProgram_CellValueChanged;
		}

		/// <summary>
		/// Stops back flush validation on changes of the column temperature program
		/// </summary>
		public void DisconnectBackFlushFromTemperatureTimeProgram()
		{
			LogTraces.Driver.Trace(CultureInfo.InvariantCulture, "ModuleMethodPresenter.DisconnectBackFlushFromTemperatureTimeProgram");
			// After this, edits to the temperature program no longer recheck the backflush time
			// until MethodChanged is called again.
			mParameters.ColumnTemperatureProgram.CellValueChanged -= ColumnTemperatureProgram_CellValueChanged;
		}

		/// <summary>
		/// Enables or disables the module view when the disable flag changes
		/// </summary>
		private void DisableModule_ValueChanged(object sender, BooleanValueChangedEventArgs e)
		{
			// The flag means "disabled", so the view's enable state is its inverse.
			mView.EnableDisableModule(!e.Value);
		}

		/// <summary>
		/// Sets control visibility based on configuration
		/// </summary>
		private void SetControlVisibility(int moduleIndex, ModuleConfigurationParameters config)
		{
			// Only the two backflush injector types show the backflush time, and the same result
			// sets the flag that gates ControlBackFlushValue.
			if (config.ModuleInjectorType.GetValueAsEnum(moduleIndex) == InjectorType.BackFlushOneMicroLiter ||
				config.ModuleInjectorType.GetValueAsEnum(moduleIndex) == InjectorType.BackFlushZeroPointFourMicroLiter)
			{
				mView.BackFlushTimeView.SetVisibility(true);
				mBackFlushInjector = true;
			}
			else
			{
				mView.BackFlushTimeView.SetVisibility(false);
				mBackFlushInjector = false;
			}
			// A TCD2 detector uses the second data rate list, and its sensitivity is fixed, so
			// that control is disabled rather than hidden.
			if(config.ModuleDetectorType.GetValue(moduleIndex) == ((int)DetectorType.TCD2))
			{
				mView.TCDDataRateView.SetVisibility(false);
				mView.TCDDataRateView2.SetVisibility(true);
				mView.TCDSensitivityView.SetEnabled(false);
			}
			else
			{
				mView.TCDDataRateView.SetVisibility(true);
				mView.TCDDataRateView2.SetVisibility(false);
				mView.TCDSensitivityView.SetEnabled(true);
			}
		}

		/// <summary>
		/// Sets bounds based on the configuration
		/// </summary>
		private void SetBounds(int moduleIndex, ConfigurationParameters config)
		{
			// Pressure units come from the configuration, so the column pressure view follows the
			// instrument's unit setting.
			mParameters.UnitSelection.ValueAsUnit = config.GetPressureUnit();
			// Inject time can run from zero up to the per-module limit from the configuration.
			mParameters.InjectTime.Bounds = new Bounds<int>(0, config.ModuleConfiguration.InjectTimeMaxLimit.GetValue(moduleIndex));

			// The set point lower limit is fixed at 30.0, and the upper limit is the module's
			// maximum column temperature.
			mParameters.ColumnTemperatureProgram.SetPointColumn.Bounds = new Bounds<double>(MethodConstants.TemperatureColumnLowerLimit, Convert.ToDouble(config.ModuleConfiguration.MaxColumnTemperature.GetValue(moduleIndex)));

			// Ramp rate is between 0.1 and the module's maximum ramp step, so a zero rate cannot
			// be entered.
			mParameters.ColumnTemperatureProgram.RateColumn.Bounds = new Bounds<double>(MethodConstants.RateColumnLowerLimit, Convert.ToDouble(config.ModuleConfiguration.MaxColumnRampageStep.GetValue(moduleIndex)));
		  }

		/// <summary>
		/// Returns the injector time based on the injector type
		/// </summary>
		private int GetInjectTimeFromInjectorType(int moduleIndex, ModuleConfigurationParameters config)
		{
			int injectTime = 0;
			// Any injector type not listed here, including None, falls through and yields 0.
			switch (config.ModuleInjectorType.GetValueAsEnum(moduleIndex))
			{
				case InjectorType.BackFlushOneMicroLiter:
					injectTime = 250;
					break;
				case InjectorType.BackFlushZeroPointFourMicroLiter:
					injectTime = 250;
					break;
				case InjectorType.FixedVolume:
					injectTime = 50;
					break;
				case InjectorType.LargeVolume:
					injectTime = 400;
					break;
				case InjectorType.VariableVolume:
					injectTime = 100;
					break;
			}
			return injectTime;
		}

		/// <summary>
		/// Sets the group names
		/// </summary>
		private void SetGroupNames(int moduleIndex, ModuleConfigurationParameters config)
		{
			mView.InjectorGroupName = Resources.Injector + " - " + config.ModuleInjectorType.ValueToString(moduleIndex, CultureInfo.InvariantCulture);
			mView.ColumnGroupName = Resources.Column + " - " + config.ColumnDescription.ValueToString(moduleIndex, CultureInfo.InvariantCulture);
			if (config.ModuleDetectorType.GetValue(moduleIndex) == ((int)DetectorType.TCD2))
			{
				mView.DetectorGroupName = Resources.Detector + " - " + Resources.TCD + "2";
			}
			else
			{
				mView.DetectorGroupName = Resources.Detector + " - " + Resources.TCD;
			}
		}

		/// <summary>
		/// Sets the DataRate values
		/// </summary>
		private void SetDataRateValues(int moduleIndex, ModuleConfigurationParameters config)
		{
			string[] enumValues = null;
			// Set Data Rates for TCD
			enumValues = new string[] { Resources.Fifty, Resources.OneHundred, Resources.TwoHundred, Resources.FourHundred };
			// Both data rate parameters are rebuilt with fresh defaults on every configuration
			// change, which replaces any value already chosen. The default is Hundred here and
			// HundredAndTen below.
			mParameters.TCDDataRate2 = new EnumParameter<DataRateTCD2>("TCDDataRate2", Resources.DataRate, Unit.Hertz, enumValues, DataRateTCD2.Hundred);
			// The earlier EnumPresenter for this view is replaced without being disconnected
			// first.
			mDataRatePresenter2 = new EnumPresenter(mParameters.TCDDataRate2, mView.TCDDataRateView2);

			enumValues = new string[] { Resources.TwentySevenAndHalf, Resources.FiftyFive, Resources.HundredAndTen };
			mParameters.TCDDataRate1 = new EnumParameter<DataRate>("TCDDataRate1", Resources.DataRate, Unit.Hertz, enumValues, DataRate.HundredAndTen);
			mDataRatePresenter = new EnumPresenter(mParameters.TCDDataRate1, mView.TCDDataRateView);
		}

		/// <summary>
		/// Sets the Detector Sensitivity values
		/// </summary>
		private void SetDataSensativityValues(int moduleIndex, ModuleConfigurationParameters config)
		{
			EnumParameter sensitivityParameter;
			// A TCD2 detector is offered only High; any other detector can choose High or Standard
			// and defaults to Standard.
			if (config.ModuleDetectorType.GetValue(moduleIndex) == ((int)DetectorType.TCD2))
			{
				sensitivityParameter = new EnumParameter<Sensitivity>("TCDSensitivity", Resources.Sensitivity, Unit.None, new string[] { Resources.High }, Sensitivity.High);
			}
			else
			{
				sensitivityParameter = new EnumParameter<Sensitivity>("TCDSensitivity", Resources.Sensitivity, Unit.None, new string[] { Resources.High, Resources.Standard }, Sensitivity.Standard);
			}
			// This parameter is only bound to the view and is never stored in mParameters. The
			// choice still reaches the method through the presenter that Connect bound to
			// mParameters.TCDSensitivity, which stays connected to the same view.
			mSensitivityPresenter = new EnumPresenter(sensitivityParameter, mView.TCDSensitivityView);
		}

		/// <summary>
		/// Get injector type resource string
		/// </summary>
		private string GetInjectorTypeResourceString(InjectorType injectorType)
		{
			string injectTypeString = string.Empty;
			switch (injectorType)
			{
				case InjectorType.BackFlushOneMicroLiter:
					injectTypeString = Resources.InjectorTypeBackFlushOneMictoLitre;
					break;
				case InjectorType.BackFlushZeroPointFourMicroLiter:
					injectTypeString = Resources.InjectorTypeBackFlushZeroPointFourMicroLitre;
					break;
				case InjectorType.FixedVolume:
					injectTypeString = Resources.InjectorTypeFixedVolume;
					break;
				case InjectorType.LargeVolume:
					injectTypeString = Resources.InjectorTypeLargeVolume;
					break;
				case InjectorType.VariableVolume:
					injectTypeString = Resources.InjectorTypeVariableVolume;
					break;
				// A type outside this switch returns an empty string.
				case InjectorType.None:
					injectTypeString = "Not specified";
					break;
			}
			return injectTypeString;
		}

		/// <summary>
		/// Sets the backflush time int he parameter and validates the value
		/// </summary>
		private void BackFlushTimePresenter_AboutToSetParameterValue(object sender, AboutToSetParameterValueEventArgs e)
		{
			// The text is parsed with the current culture and may contain decimals.
			// Convert.ToInt32 rounds to even, so 12.5 becomes 12 and 13.5 becomes 14.
			double backFlushTimeDecimal = Formatting.StringToValue<double>(e.Value, CultureInfo.CurrentCulture);
			// The value is stored before the check below runs, so an entry that fails the check is
			// kept but shown with an error.
			mParameters.BackFlushTime.Value = Convert.ToInt32(backFlushTimeDecimal, CultureInfo.InvariantCulture);

			// The raw decimal is compared, not the rounded value. For example, with a total ramp
			// time of 120, an entry of 120.4 is stored as 120 but still flagged. Values above 240
			// are not flagged here.
			if (mParameters.BackFlushTime.Value <= 240 && (mParameters.ColumnTemperatureProgram.TotalRampTime < backFlushTimeDecimal))
			{
				e.Error = string.Format(CultureInfo.CurrentCulture, FusionGC.Resource.Resources.BackFlushTimeError, mParameters.ColumnTemperatureProgram.TotalRampTime);
			}
		}

		/// <summary>
		/// ColumnTemperatureProgram_CellValueChanged
		/// </summary>
		private void ColumnTemperatureProgram_CellValueChanged(object sender, CellValueAsStringChangedEventArgs e)
		{		
			ControlBackFlushValue();		
		}

		/// <summary>
		/// Back Flush validation logic
		/// </summary> 
		private void ControlBackFlushValue()
		{

			// The check applies only when SetControlVisibility found a backflush injector, so the
			// time is ignored when the field is hidden.
			if (mBackFlushInjector)
			{
				if (mParameters.ColumnTemperatureProgram.TotalRampTime < mParameters.BackFlushTime.Value)
				{
					mView.BackFlushTimeView.DisplayError(string.Format(CultureInfo.CurrentCulture, Resources.BackFlushTimeError, mParameters.ColumnTemperatureProgram.TotalRampTime));
				}
				else
				{
					// Setting the value back onto itself clears an error shown earlier on the
					// view.
					mView.BackFlushTimeView.Value = mView.BackFlushTimeView.Value;
				}
			}
		}

		#endregion METHODS
	}
}
