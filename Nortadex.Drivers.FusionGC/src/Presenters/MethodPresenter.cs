/*
 * Binds MethodParameters to an IMethodView through one presenter per field, plus a controller
 * pairing the inlet heater flag with the heater temperature view. Four ModuleMethodPresenter
 * instances cover module views A to D. The ConfigurationParameters given to the constructor is
 * kept for the object's lifetime, while Connect and Disconnect swap only the method and the view.
 * Configuration, method and backflush notifications go to the first NumberOfModulesInstalled
 * module presenters, and the view's module count and the inlet and conditioner visibility are
 * refreshed from configuration.
 */
#region Using Directives


using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Views.Method;

using Persistent.Drivers.Parameters;
using Persistent.Drivers.Presenters;

#endregion

namespace Nortadex.Drivers.FusionGC.Presenters
{
    [SuppressMessage("Microsoft.Maintainability","CA1506:AvoidExcessiveClassCoupling")]
    internal class MethodPresenter : IDisposable
    {

        /// <summary>
        /// Must run while connected, because it dereferences mView and mMethod. It refreshes
        /// visibility first, then passes each installed module presenter its index and the
        /// configuration, and sets the view's displayed module count last.
        /// </summary>
        public void ConfigurationChanged()
        {
            LogTraces.Driver.Trace(
                CultureInfo.InvariantCulture,
                "MethodPresenter.Configuration {0} changed",
                 this.mConfiguration.Name);

            ControlInletTemperatureVisibility();

            // NumberOfModulesInstalled must stay between 0 and 4. The array has four entries, so a
            // larger value indexes past its end, while 0 skips the loop.
            for (int i = 0; i < mConfiguration.NumberOfModulesInstalled.Value; i++)
            {
                mModulePresenters[i].ConfigurationChanged(
                    i,
                    this.mConfiguration);
            }

            this.mView.NumberOfModulesDisplayed = mConfiguration.NumberOfModulesInstalled.Value;
        }

        public MethodPresenter(
            ConfigurationParameters configurationParameters,
            MethodParameters methodParameters,
            IMethodView methodView)
        {
            // mConfiguration is assigned before Connect because the steps after it read the field;
            // Connect and Disconnect never change it.
            this.mConfiguration = configurationParameters;
            this.Connect(
                methodParameters,
                methodView);


            this.mView.NumberOfModulesDisplayed = mConfiguration.NumberOfModulesInstalled.Value;

            this.ControlInletTemperatureVisibility();

            for (int i = 0; i < mConfiguration.NumberOfModulesInstalled.Value; i++)
            {
                this.mModulePresenters[i].ConfigurationChanged(
                    i,
                    this.mConfiguration);
            }
        }

        public void Connect(
            MethodParameters methodParameters,
            IMethodView methodView)
        {
            // Disconnects the previous method and view before the presenter fields are
            // overwritten; on the first call mView is null, so nothing happens.
            this.Disconnect();
            this.mMethod = methodParameters;
            this.mView = methodView;


            this.mSampleInletHeaterTemperaturePresenter =
                new NumericalPresenter<Int32>(
                    mMethod.SampleInletHeaterTemperature,
                    mView.SampleInletHeaterTemperatureView);


            this.mSamplingTimePresenter =
                new NumericalPresenter<Int32>(
                    mMethod.SamplingTime,
                    mView.SamplingTimeView);

            this.mScanEventsContinuousPresenter =
                new BooleanPresenter(
                    mMethod.ContinuousScanEvents,
                    mView.ScanEventsContinuousView);

            this.mEnableSampleInletHeaterPresenter =
                new BooleanPresenter(
                    mMethod.EnableSampleHeater,
                    mView.SampleInletHeaterEnableView);

            mSampleInletHeaterTemperatureEnableControl =
                new EnableDisableController(
                    mMethod.EnableSampleHeater,
                    new Persistent.Drivers.Views.IView[]
                    {
                        mView.SampleInletHeaterTemperatureView
                    });

            // Index i pairs ModuleParameters[i] with view letter A to D in order, and the loops
            // over installed modules rely on that order.
            this.mModulePresenters = new ModuleMethodPresenter[4];

            this.mModulePresenters[0] =
                new ModuleMethodPresenter(
                    mMethod.ModuleParameters[0],
                    mView.ModuleAMethodView);

            this.mModulePresenters[1] =
                new ModuleMethodPresenter(
                    mMethod.ModuleParameters[1],
                    mView.ModuleBMethodView);

            this.mModulePresenters[2] =
                new ModuleMethodPresenter(
                    mMethod.ModuleParameters[2],
                    mView.ModuleCMethodView);

            this.mModulePresenters[3] =
                new ModuleMethodPresenter(
                    mMethod.ModuleParameters[3],
                    mView.ModuleDMethodView);

            mSampleConditionerEnableHeaterPresenter =
                new BooleanPresenter(
                    mMethod.EnableSampleConditionerHeater,
                    mView.SampleConditionerEnableHeaterView);

            mSampleConditionerPurgeFlowRatePresenter =
                new EnumPresenter(
                    mMethod.PurgeFlowRate,
                    mView.SampleConditionerPurgeFlowRateView);

            mSampleConditionerPurgeTimePresenter =
                new NumericalPresenter<int>(
                    mMethod.PurgeTime,
                    mView.SampleConditionerPurgeTimeView);

            LogTraces.Driver.Trace(
                CultureInfo.InvariantCulture,
                "MethodPresenter.Connect({0},{1})",
                this.mMethod,
                this.mView);
        }

        public void Disconnect()
        {

            // mView serves as the connected flag. The references are cleared before the presenters
            // are told to Disconnect (they are not disposed), so a second call skips this block.
            if (this.mView != null)
            {
                this.mView = null;
                this.mMethod = null;

                mSampleConditionerEnableHeaterPresenter.Disconnect();
                mSampleConditionerPurgeFlowRatePresenter.Disconnect();
                mSampleConditionerPurgeTimePresenter.Disconnect();

                mSampleInletHeaterTemperatureEnableControl.Disconnect();
                mSampleInletHeaterTemperaturePresenter.Disconnect();
                mSamplingTimePresenter.Disconnect();
                mEnableSampleInletHeaterPresenter.Disconnect();
                mScanEventsContinuousPresenter.Disconnect();

                mModulePresenters[0].Disconnect();
                mModulePresenters[1].Disconnect();
                mModulePresenters[2].Disconnect();
                mModulePresenters[3].Disconnect();

            }
        }

        public void DisconnectBackFlushFromTemperatureTimeProgram()
        {
            LogTraces.Driver.Trace(
                CultureInfo.InvariantCulture,
                "MethodPresenter.DisconnectBackFlushFromTemperatureTimeProgram",
                new object[0]);

            // Only installed modules are told; presenters at or beyond the count receive nothing.
            for (int i = 0; i < mConfiguration.NumberOfModulesInstalled.Value; i++)
            {
                mModulePresenters[i].DisconnectBackFlushFromTemperatureTimeProgram();
            }
        }

        public void MethodChanged()
        {
            LogTraces.Driver.Trace(
                CultureInfo.InvariantCulture,
                "MethodPresenter.MethodChanged",
                new object[0]);

            for (int i = 0; i < mConfiguration.NumberOfModulesInstalled.Value; i++)
            {
                mModulePresenters[i].MethodChanged();
            }
        }

        #region Destructor

        ~MethodPresenter()
        {
            this.Dispose(false);
        }

        #endregion Destructor

        #region IDisposable Implementation

        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool cleanManaged)
        {
            // Dispose(false) from the finalizer does nothing; only an explicit Dispose
            // disconnects.
            if (cleanManaged)
            {
                this.Disconnect();
            }
        }

        #endregion IDisposable Implementation

        private void ControlInletTemperatureVisibility()
        {
            // Reads the configuration reached through mMethod.Configuration, not the
            // mConfiguration field used by the module loops.
            mView.SampleInletHeaderVisible = mMethod.Configuration.IsSampleInletHeaterPresent();
            mView.IsSampleConditionerVisible = mMethod.Configuration.IsIntegratedSampleConditionerInstalled.Value;
        }

        private ConfigurationParameters mConfiguration;
        private MethodParameters mMethod;
        private IMethodView mView;

        private BooleanPresenter mScanEventsContinuousPresenter;
        private BooleanPresenter mEnableSampleInletHeaterPresenter;
        private NumericalPresenter<Int32> mSampleInletHeaterTemperaturePresenter;
        private NumericalPresenter<Int32> mSamplingTimePresenter;
        private EnableDisableController mSampleInletHeaterTemperatureEnableControl;
        private ModuleMethodPresenter[] mModulePresenters;

        private BooleanPresenter mSampleConditionerEnableHeaterPresenter;
        private EnumPresenter mSampleConditionerPurgeFlowRatePresenter;
        private NumericalPresenter<Int32> mSampleConditionerPurgeTimePresenter;
    }
}
