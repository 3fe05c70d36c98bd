#region USING DIRECTIVES

using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Views.Status;
using Persistent.Drivers.Presenters;
using System;
using System.Drawing;

#endregion

namespace Nortadex.Drivers.FusionGC.Presenters
{
	/// <summary>
	/// Module Status presenter
	/// </summary>
	public class ModuleStatusPresenter : IDisposable
	{
		#region VARIABLE DECLARATIONS

		/// <summary>
		/// The ModuleStatusParameters
		/// </summary>
		private ModuleStatusParameters mModuleStatus;

		/// <summary>
		/// The Module Status View
		/// </summary>
		private IModuleStatusView mView;

		/// <summary>
		/// NumericalPresenter to be used for flow heater temp
		/// </summary>
		private NumericalPresenter<int> mFlowManifoldHeaterPresenter;

		/// <summary>
		/// NumericalPresenter to be used for injector temp
		/// </summary>
		private SetPointActualPresenter<int> mInjectorTemperaturePresenter;

		/// <summary>
		/// NumericalPresenter to be used for column outlet temp
		/// </summary>
		private NumericalPresenter<int> mExternalColumnTemperaturePresenter;

		/// <summary>
		/// NumericalPresenter to be used for tcd temp
		/// </summary>
		private NumericalPresenter<int> mTCDTemperaturePresenter;

		/// <summary>
		/// NumericalPresenter to be used for column temperature
		/// </summary>
		private SetPointActualPresenter<double> mColumnTemperaturePresenter;

		/// <summary>
		/// NumericalPresenter to be used for column head pressure
		/// </summary>
		private PressureSetPointActualPresenter mColumnHeadPressurePresenter;

		/// <summary>
		/// EnumPresenter to be used for the module status header icon
		/// </summary>
		private EnumPresenter mModuleHeaderStatusView;

		#endregion VARIABLE DECLARATIONS

		#region CONSTRUCTORS_AND_DESTRUCTORS

		/// <summary>
		/// Initializes a new instance of the ModuleStatusPresenter class
		/// </summary>
		/// <param name="moduleStatusParameters">The model</param>
		/// <param name="moduleStatusView">The view</param>
		public ModuleStatusPresenter(ModuleStatusParameters moduleStatusParameters, IModuleStatusView moduleStatusView)
		{
			// All child presenters are created in Connect, so the class is usable as soon as it is
			// constructed.
			Connect(moduleStatusParameters, moduleStatusView);
		}

		#region DESTRUCTOR

		/// <summary>
		/// Finalizes an instance of the ModuleStatusPresenter class.
		/// </summary>
		~ModuleStatusPresenter()
		{
			// No managed cleanup runs from the finalizer.
			Dispose(false);
		}

		/// <summary>
		/// Cleans up resources and disconnects from the model and view.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Cleans up resources and disconnects from the model and view.
		/// </summary>
		/// <param name="cleanManaged">Whether or not to clean up managed objects</param>
		protected virtual void Dispose(bool cleanManaged)
		{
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
		public void Connect(ModuleStatusParameters moduleStatusParameters, IModuleStatusView moduleStatusView)
		{
			// Releases the previous bindings on a reconnect; on the first call the view is null
			// and nothing happens.
			Disconnect();
			mModuleStatus = moduleStatusParameters;
			mView = moduleStatusView;

			mFlowManifoldHeaterPresenter = new NumericalPresenter<int>(mModuleStatus.FlowManifoldHeater, mView.FlowManifoldHeaterView);
			mInjectorTemperaturePresenter = new SetPointActualPresenter<int>();
			mInjectorTemperaturePresenter.Connect(mModuleStatus.InjectorTemperature, mModuleStatus.InjectorTemperatureSetPoint, mView.InjectorTemperatureView);

			mExternalColumnTemperaturePresenter = new NumericalPresenter<int>(mModuleStatus.ExternalColumnTemperature, mView.ExternalColumnTemperatureView);
			mTCDTemperaturePresenter = new NumericalPresenter<int>(mModuleStatus.TCDTemperature, mView.TCDTemperatureView);
			mColumnHeadPressurePresenter = new PressureSetPointActualPresenter(mModuleStatus.ActualColumnHeadPressure, mModuleStatus.SetColumnHeadPressure, mModuleStatus.UnitSelection, mView.ColumnHeadPressureView);

			mColumnTemperaturePresenter = new SetPointActualPresenter<double>();
			mColumnTemperaturePresenter.Connect(mModuleStatus.ActualColumnTemperature, mModuleStatus.SetColumnTemperature, mView.ColumnTemperatureView);
			mModuleHeaderStatusView = new EnumPresenter(mModuleStatus.ModuleStatusHeaderParameter, mView.ModuleStatusHeaderIcon);
		}

		/// <summary>
		/// Closes down the connect.
		/// </summary>
		public void Disconnect()
		{
			// A null view marks the presenter as disconnected, so repeat calls are ignored.
			if (mView != null)
			{
				mFlowManifoldHeaterPresenter.Disconnect();
				mInjectorTemperaturePresenter.Disconnect();
				mExternalColumnTemperaturePresenter.Disconnect();
				mTCDTemperaturePresenter.Disconnect();
				mColumnHeadPressurePresenter.Disconnect();
				mColumnTemperaturePresenter.Disconnect();
				mModuleHeaderStatusView.Disconnect();

				mView = null;
				mModuleStatus = null;
			}
		}

		/// <summary>
		/// Notifies the presenter of a configuration change
		/// </summary>
		public void ConfigurationChanged(ConfigurationParameters config)
		{
			// The column head pressure display follows the pressure unit from the configuration.
			mModuleStatus.UnitSelection.ValueAsUnit = config.GetPressureUnit();
		}

		/// <summary>
		/// Notifies the presenter that a status was received
		/// </summary>
		public void StatusReceived(int moduleIndex)
		{
			// Each value is highlighted yellow while it is not ready and returns to the normal
			// control colour once it is; all three are refreshed on every status.
			if (mModuleStatus.IsColumnPressureReady(moduleIndex))
			{
				mView.ColumnHeadPressureView.HighlightActualValue(SystemColors.Control);
			}
			else
			{
				mView.ColumnHeadPressureView.HighlightActualValue(Color.Yellow);
			}

			if (mModuleStatus.IsColumnTemperatureReady(moduleIndex))
			{
				mView.ColumnTemperatureView.HighlightActualValue(SystemColors.Control);
			}
			else
			{
				mView.ColumnTemperatureView.HighlightActualValue(Color.Yellow);
			}

			if (mModuleStatus.IsInjectorTemperatureReady(moduleIndex))
			{
				mView.InjectorTemperatureView.HighlightActualValue(SystemColors.Control);
			}
			else
			{
				mView.InjectorTemperatureView.HighlightActualValue(Color.Yellow);
			}
		}

		#endregion METHODS
	}
}
