/*
 * Bundles the services that the driver's states share: the dispatcher that runs state machine
 * work, a ParametersProvider for settings and status, the kernel event sink and the two data
 * collectors. It starts the dispatcher on construction and reports each exception the dispatcher
 * catches to the kernel. Disposing it detaches that handler and disposes the dispatcher.
 */
using System;
using System.Globalization;
using Nortadex.Drivers.FusionGC.DataCollection;
using Nortadex.Drivers.FusionGC.Resource;
using Persistent.Drivers.Libraries.RCnet.Notification;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities.Control;

namespace Nortadex.Drivers.FusionGC.Control
{
    public class ServiceProvider : IDisposable
    {
        public ParametersProvider<ActualSettings> Parameters { get; private set; }

        public IActiveDispatcher Dispatcher { get; private set; }

        public IKernelEventsDispatcher KernelEventDispatcher { get; private set; }

        public IDataCollector DataCollector { get; private set; }

        public IAuxTraceDataCollector AuxTraceDataCollector { get; private set; }

        public ServiceProvider(IActiveDispatcher dispatcher, IKernelEventsDispatcher kernelEventDispatcher,
        IDataCollector dataCollector, IAuxTraceDataCollector auxTraceDataCollector)
        {
            KernelEventDispatcher = kernelEventDispatcher;
            Dispatcher = dispatcher;
            // Subscribed before Start, so exceptions from the very first dispatched work are
            // reported too.
            Dispatcher.OnException += Dispatcher_OnException;
            Dispatcher.Start();
 
            Parameters = new ParametersProvider<ActualSettings>(new ActualSettings());

            DataCollector = dataCollector;
            AuxTraceDataCollector = auxTraceDataCollector;
        }

        void Dispatcher_OnException(object sender, OnExceptionEventArgs e)
        {
            Nortadex.Drivers.FusionGC.Logs.LogTraces.Driver.Error("Exception occured in dispatcher", e.CaughtException);
            // Reports the exception message twice, once in the current-culture resource text and
            // once in English, with LogAndAbortSequenceAfterRunCompletes as the log type.
            KernelEventDispatcher.KernelLogError(LogType.LogAndAbortSequenceAfterRunCompletes, 
                string.Format(CultureInfo.CurrentCulture, Resource.Resources.UnexpectedError, e.CaughtException.Message),
                 ResourcesHelper.GetEnglishResource(
                Resources.ResourceManager, () =>
                Resource.Resources.UnexpectedError, e.CaughtException.Message));
        }
        public void Dispose()
        {
            Dispatcher.OnException -= Dispatcher_OnException;
            Dispatcher.Dispose();
        }


    }
}
