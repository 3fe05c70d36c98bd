#region USING DIRECTIVES

using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Views.Status;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Presenters;
using System;
using System.Globalization;

#endregion

namespace Nortadex.Drivers.FusionGC.Presenters
{

	/// <summary>
	/// Status presenter
	/// </summary>
	public class StatusPresenter : IDisposable
	{
		#region VARIABLE DECLARATIONS

		/// <summary>
		/// Number of module status presenters
		/// </summary>
		private const int MaxSupportedModules = 4;

		/// <summary>
		/// The Status model
		/// </summary>
		private StatusParameters mStatusParameters;

		/// <summary>
		/// The Status View
		/// </summary>
		private IStatusView mView;

		/// <summary>
		/// Presenters to be used for the module statuses
		/// </summary>
		private ModuleStatusPresenter[] mModuleStatusPresenters;

		/// <summary>
		/// EnumPresenter to be used for StatusHeaderStatusIcon
		/// </summary>
		private EnumPresenter mStatusIconHeaderPresenter;

		/// <summary>
		/// SetPointActualPresenter to be used for run time
		/// </summary>
		private SetPointActualPresenter<double> mRuntimePresenter;

		/// <summary>
		/// SetPointActualPresenter to be used for inlet temp
		/// </summary>
		private SetPointActualPresenter<int> mInletTemperaturePresenter;

		/// <summary>
		/// StringPresenter
		/// </summary>
		private StringPresenter mConsolidatedStatusPresenter;

		/// <summary>
		/// StringPresenter
		/// </summary>
		private StringPresenter mCommunicationStatePresenter;

		/// <summary>
		/// The configuration parameters
		/// </summary>
		private ConfigurationParameters mConfiguration;

		#endregion VARIABLE DECLARATIONS

		#region CONTRUCTORS AND DESTRUCTOR

		/// <summary>
		/// Initializes a new instance of the StatusPresenter class
		/// </summary>
		/// <param name="configuration">The mconfiguration parameters</param>
		/// <param name="statusParameters">The model</param> 
		/// <param name="statusView">The view</param> 
		public StatusPresenter(ConfigurationParameters configuration, StatusParameters statusParameters, IStatusView statusView)
		{
			// The configuration is stored before Connect, since the later visibility and status
			// updates read it.
			mConfiguration = configuration;
			Connect(statusParameters, statusView);
		}

		/// <summary>
		/// Finalizes an instance of the StatusPresenter class.
		/// </summary>
		~StatusPresenter()
		{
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

		#endregion CONTRUCTORS AND DESTRUCTOR

		#region METHODS

		/// <summary>
		/// Connects to the model and view.
		/// </summary>
		public void Connect(StatusParameters statusParameters, IStatusView statusView)
		{
			Disconnect();
			mStatusParameters = statusParameters;
			mView = statusView;

			// The array always has four presenters, one per module view, whatever the installed
			// count. ModulesStatus must therefore have at least four entries.
			mModuleStatusPresenters = new ModuleStatusPresenter[MaxSupportedModules];
			mModuleStatusPresenters[0] = new ModuleStatusPresenter(statusParameters.ModulesStatus[0], statusView.ModuleAStatusView);
			mModuleStatusPresenters[1] = new ModuleStatusPresenter(statusParameters.ModulesStatus[1], statusView.ModuleBStatusView);
			mModuleStatusPresenters[2] = new ModuleStatusPresenter(statusParameters.ModulesStatus[2], statusView.ModuleCStatusView);
			mModuleStatusPresenters[3] = new ModuleStatusPresenter(statusParameters.ModulesStatus[3], statusView.ModuleDStatusView);

			mInletTemperaturePresenter = new SetPointActualPresenter<int>();
			mInletTemperaturePresenter.Connect(mStatusParameters.ActualInletTemperature, mStatusParameters.SetInletTemperature, mView.InletTemperatureView);

			mRuntimePresenter = new SetPointActualPresenter<double>();
			mRuntimePresenter.Connect(mStatusParameters.ElapsedRuntime, mStatusParameters.TotalRuntime, mView.RuntimeView);
		
			mStatusIconHeaderPresenter = new EnumPresenter(mStatusParameters.StatusHeaderParameter, mView.StatusGroupIcon);

			mConsolidatedStatusPresenter = new StringPresenter(mStatusParameters.RunStateDescription, mView.ConsolidatedStatusView);
			mCommunicationStatePresenter = new StringPresenter(statusParameters.CommunicationStateDescription, mView.CommunicationStateView);

			// This subscription is removed in Disconnect.
			mStatusParameters.SetInletTemperature.ValueChanged += SetInletTemperature_ValueChanged;
		}

		/// <summary>
		/// Closes down the connect.
		/// </summary>
		public void Disconnect()
		{
			if (mView != null)
			{
				// All four module presenters are disconnected, including those for modules not
				// installed.
				for (int i = 0; i < MaxSupportedModules; i++)
				{
					mModuleStatusPresenters[i].Disconnect();
				}

				mInletTemperaturePresenter.Disconnect();
				mRuntimePresenter.Disconnect();
				mStatusIconHeaderPresenter.Disconnect();
				mConsolidatedStatusPresenter.Disconnect();
				mCommunicationStatePresenter.Disconnect();

				mStatusParameters.SetInletTemperature.ValueChanged -= SetInletTemperature_ValueChanged;
				mView = null;
				mStatusParameters = null;
			}
		}

		/// <summary>
		/// Control visibility based on the configuration
		/// </summary>
		public void ConfigurationChanged()
		{
			// Only installed modules are updated. An installed count above MaxSupportedModules
			// would index past the array.
			for (int i = 0; i < mConfiguration.NumberOfModulesInstalled.Value; i++)
			{
				mModuleStatusPresenters[i].ConfigurationChanged(mConfiguration);
			}

			ControlModuleStatusVisibility();
			ControlInletTemperatureVisibility();
		}

		/// <summary>
		/// Notifies the presenter of a status change
		/// </summary>
		public void StatusChanged()
		{
			// The loop index is also passed as the module index that the status model uses for its
			// readiness checks.
			for (int i = 0; i < mConfiguration.NumberOfModulesInstalled.Value; i++)
			{
				mModuleStatusPresenters[i].StatusReceived(i);
			}
		}

		/// <summary>
		/// Control Inlet temperature visibility based on the configuration
		/// </summary>
		private void ControlInletTemperatureVisibility()
		{
			LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "StatusUI.ControlInletTemperatureVisibility() = IsSampleInletHeaterPresent - " + mStatusParameters.Configuration.IsSampleInletHeaterPresent());
			LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "StatusUI.ControlInletTemperatureVisibility() = Config - " + mStatusParameters.Configuration.Serialize());
			// Visibility is taken from the stored configuration, while the traces above read the
			// configuration held by the status parameters.
			mView.InletTemperatureView.SetVisibility(this.mConfiguration.IsSampleInletHeaterPresent());
		}

		/// <summary>
		/// Control module visibility based on number of installed modules
		/// </summary>
		private void ControlModuleStatusVisibility()
		{
			int numModulesInstalled = mConfiguration.NumberOfModulesInstalled.Value;
			// All four views are hidden first, then modules A to D are shown in order up to the
			// installed count; a count of zero hides them all.
			mView.ModuleAStatusView.IsVisible = false;
			mView.ModuleBStatusView.IsVisible = false;
			mView.ModuleCStatusView.IsVisible = false;
			mView.ModuleDStatusView.IsVisible = false;

			if (numModulesInstalled > 0)
			{
				mView.ModuleAStatusView.IsVisible = true;
			}

			if (numModulesInstalled > 1)
			{
				mView.ModuleBStatusView.IsVisible = true;
			}

			if (numModulesInstalled > 2)
			{
				mView.ModuleCStatusView.IsVisible = true;
			}

			if (numModulesInstalled > 3)
			{
				mView.ModuleDStatusView.IsVisible = true;
			}
		}

		/// <summary>
		/// Fired when inlet temperatuer is changed
		/// </summary>
		private void SetInletTemperature_ValueChanged(object sender, NumericalValueChangedEventArgs<int> e)
		{
			// A negative inlet set point hides the inlet temperature; otherwise visibility again
			// follows the configuration.
			if (mStatusParameters.SetInletTemperature.Value < 0)
			{
				mView.InletTemperatureView.SetVisibility(false);
			}
			else
			{
				ControlInletTemperatureVisibility();
			}
		}

		#endregion METHODS
	}
}
