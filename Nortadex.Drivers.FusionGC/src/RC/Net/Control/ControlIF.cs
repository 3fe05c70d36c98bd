namespace Nortadex.Drivers.FusionGC.RC.Net.Control
{
	using System;
	using System.Globalization;
	using System.Linq;
	using Agilent.RapidControl.ControlInterfaces;
	using Agilent.RapidControl.DataInterfaces;
	using Agilent.RapidControl.Types;
	using Nortadex.Drivers.FusionGC.Control;
	using Nortadex.Drivers.FusionGC.Logs;
	using Nortadex.Drivers.FusionGC.RC.Net;
	using Persistent.Drivers.Libraries.RCnet;
	using Persistent.Drivers.Libraries.RCnet.Notification;

	/// <summary>
	/// RC.Net control interface
	/// per Agilent.RapidControl.ControlInterfaces
	/// </summary>
	public class ControlIF : IRCControlDeviceControl,
							 IRCControlDeviceStatus,
							 IRCControlRun,
							 IRCControlBasicRunStatesEvents,
							 IRCControlDeviceGroupRuntime,
							 IRCControlMethodUpload,
							 IDisposable,
							 IRCControlChromTraces,
							 IRCControlAuxTraces
	{
		/// <summary>
		/// The kernel
		/// </summary>
		private Nortadex.Drivers.FusionGC.Control.IKernel mKernel;

		/// <summary>
		/// The kernel event dispatcher
		/// </summary>
		private Persistent.Drivers.Libraries.RCnet.Notification.KernelToControlIFEventsDispatcher mKernelEventDispatcher;

		/// <summary>
		/// The kernel factory
		/// </summary>
		private Nortadex.Drivers.FusionGC.Control.IKernelFactory mKernelFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlIF"/> class.
		/// </summary>
		public ControlIF()
			: this(new Persistent.Drivers.Libraries.RCnet.Notification.KernelToControlIFEventsDispatcher(Nortadex.Drivers.FusionGC.Logs.LogTraces.Driver))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlIF"/> class.
		/// </summary>
		/// <param name="kernelNotification">The kernel notification.</param>
		public ControlIF(Persistent.Drivers.Libraries.RCnet.Notification.KernelToControlIFEventsDispatcher kernelNotification)
			: this(new Nortadex.Drivers.FusionGC.Control.KernelFactory(), kernelNotification)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlIF"/> class.
		/// </summary>
		/// <param name="kernelFactory">The kernel factory.</param>
		/// <param name="kernelEventDispatcher">The kernel event dispatcher.</param>
		public ControlIF(Nortadex.Drivers.FusionGC.Control.IKernelFactory kernelFactory, Persistent.Drivers.Libraries.RCnet.Notification.KernelToControlIFEventsDispatcher kernelEventDispatcher)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.ControlIF()");

			this.mKernelFactory = kernelFactory;
			this.mKernelEventDispatcher = kernelEventDispatcher;
			// The kernel is created once here and shares the dispatcher, so kernel events reach
			// whoever subscribed through this object's event accessors.
			this.mKernel = kernelFactory.CreateDriverKernel(this.mKernelEventDispatcher);
		}

		/// <summary>
		/// Occurs when [set device connection state].
		/// </summary>
		public event ConnectionStateEventHandler SetDeviceConnectionState
		{
			// Subscriptions are forwarded to the dispatcher rather than stored here; after Dispose
			// nulls the dispatcher, adding or removing a handler throws a NullReferenceException.
			add { this.mKernelEventDispatcher.SetDeviceConnectionState += value; }
			remove { this.mKernelEventDispatcher.SetDeviceConnectionState -= value; }
		}

		/// <summary>
		/// Occurs when [set device error state].
		/// </summary>
		public event ErrorStateEventHandler SetDeviceErrorState
		{
			add { this.mKernelEventDispatcher.SetDeviceErrorState += value; }
			remove { this.mKernelEventDispatcher.SetDeviceErrorState -= value; }
		}

		/// <summary>
		/// Occurs when [set device ready state].
		/// </summary>
		public event ReadyStateEventHandler SetDeviceReadyState
		{
			add { this.mKernelEventDispatcher.SetDeviceReadyState += value; }
			remove { this.mKernelEventDispatcher.SetDeviceReadyState -= value; }
		}

		/// <summary>
		/// Occurs when [set device run state].
		/// </summary>
		public event RunStateEventHandler SetDeviceRunState
		{
			add { this.mKernelEventDispatcher.SetDeviceRunState += value; }
			remove { this.mKernelEventDispatcher.SetDeviceRunState -= value; }
		}

		/// <summary>
		/// Occurs when [device notification].
		/// </summary>
		public event Agilent.RapidControl.ControlInterfaces.DeviceNotificationEventHandler DeviceNotification;

		/// <summary>
		/// Occurs when [driver request].
		/// </summary>
		public event Agilent.RapidControl.Types.DriverRequestEventHandler DriverRequest;

		/// <summary>
		/// Occurs when [log error].
		/// </summary>
		public event Agilent.RapidControl.ControlInterfaces.LogErrorEventHandler LogError
		{
			add { this.mKernelEventDispatcher.LogError += value; }
			remove { this.mKernelEventDispatcher.LogError -= value; }
		}

		#region IRCControlDeviceControl Members

		/// <summary>
		/// Aborts the run.
		/// </summary>
		/// <remarks>
		/// This method is only called during sequencer shut down.
		/// This method and TerminateDevice()  will not be  called at the same time.
		/// </remarks>
		public void AbortRun()
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.AbortRun()");
			this.mKernel.AbortRun();
		}

		/// <summary>
		/// Downloads the config settings.
		/// </summary>
		/// <param name="xmlConfigSettings">The XML config settings.</param>
		/// <remarks>
		/// Used to download module configuration data.
		/// this method only called at initialization and from the configuration panel OK,Apply,Cancel buttons 
		/// this method will not be called while the module is asleep
		/// </remarks>
		public void DownloadConfigSettings(string xmlConfigSettings)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.DownloadConfigSettings()");
			// Shares the same kernel path as SetConfigSettings; both calls only replace the
			// configuration held by the kernel.
			this.mKernel.DeserializeConfiguration(xmlConfigSettings);
		}

		/// <summary>
		/// Initializes the device.
		/// </summary>
		/// <remarks>
		/// this method must activate communications with the instrument
		/// </remarks>
		public void InitializeDevice()
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.InitializeDevice()");

			this.mKernel.ActivateCommunication();
		}

		/// <summary>
		/// Sets the config settings.
		/// </summary>
		/// <param name="xmlConfigSettings">The XML config settings.</param>
		/// <remarks>
		/// Used to download a system/device configuration file  
		/// This configuration data downloaded here applied to the instrument.
		/// The device is not necessarily connected but it may have been initialized and may be ready or not ready 
		/// </remarks>
		public void SetConfigSettings(string xmlConfigSettings)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.SetConfigSettings()");
			this.mKernel.DeserializeConfiguration(xmlConfigSettings);
		}

		/// <summary>
		/// Sets the connection info.
		/// </summary>
		/// <param name="connectionInfo">The connection info.</param>
		public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.SetConnectionInfo()");
		}

		/// <summary>
		/// Sets the instrument info.
		/// </summary>
		/// <param name="tempPath">The temp path.</param>
		/// <param name="instID">The inst ID.</param>
		/// <remarks>
		/// This method passes instrument info that can be used by the device driver
		/// to locate the file paths to odyssey files and data dirs from the the executable directory.
		/// It can also provide the instID AKA RCDefaultType
		/// </remarks>
		public void SetInstrumentInfo(string tempPath, string instID)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.SetInstrumentInfo()");
		}

		/// <summary>
		/// Starts the run.
		/// </summary>
		/// <remarks>
		/// this method triggers an actual data acquisition run
		/// The state of the instrument is still InitializedForRun and when the timed run is complete
		/// the instrument state will once again revert to NotInitializedForRun.
		/// </remarks>
		public void StartRun()
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.StartRun()");

			this.mKernel.StartRun();
		}

		/// <summary>
		/// Terminates the device.
		/// </summary>
		/// <remarks>
		/// Chromatographer software controlled cancel sequence:
		/// In the event of an error of some sort, the Chromatographer software 
		/// will issue an immediate software controlled "cancel sequence" that 
		/// includes the following chromatographer control object method sequence:
		/// The calling sequence will include IsDeviceReadyForInjection(), 
		/// AbortRun() and TerminateDevice() in this order without exception.
		/// TerminateDevice is called at shut down or when a driver's individual detector 
		/// is configured out. Unlike AbortRun this method is called after every run 
		/// </remarks>
		public void TerminateDevice()
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.TerminateDevice()");

			// TerminateDevice runs after every run, so the kernel stays for the next run and is
			// released in Dispose.
		}

		#endregion

		#region IRCControlDeviceStatus Members

		/// <summary>
		/// Gets the status of the device.
		/// </summary>
		/// <param name="xmlStatus">The XML status.</param>
		/// <remarks>
		/// Used by the Agilent LC QuickStatus module to show the current status,
		/// connectivity, faults, errors and warnings for the device.
		/// no data is passed to this method
		/// </remarks>
		public void GetDeviceStatus(out string xmlStatus)
		{
			// Not traced, unlike the other entry points, because status is polled often and
			// logging each call would flood the log.
			xmlStatus = this.mKernel.SerializeStatus();
		}

		#endregion

		#region IRCControlBasicRunStatesEvents Members

		/// <summary>
		/// Acquisitions the is complete.
		/// </summary>
		/// <remarks>
		/// If a device is implemented such that it cannot be sent back to the state 
		/// of NotInitializedForRun until after deconstructing the thread that 
		/// controls the local data acquisition, then it will be called at this time. 
		/// This function is called subsequent to IsDeviceRunComplete() when that function 
		/// has returned true.  However This method should not be called if the run was a fail
		/// run.  The fail run would occurred at or before the device entered the state of Initialized.
		/// Any initialization that would be required after a fail run should be initialized in the  
		/// ControlIFIsDeviceInitializedForRun   implementation.
		/// </remarks>
		public void AcquisitionIsComplete()
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.AcquisitionIsComplete()");
			this.mKernel.AcquisitionIsComplete();
		}

		/// <summary>
		/// Downloads the settings.
		/// </summary>
		/// <param name="method">The method.</param>
		/// <param name="downloadInfo">The download info.</param>
		/// <remarks>
		/// This method downloads an actual method.
		/// </remarks>
		public void DownloadSettings(string method, IRCDownloadInfo downloadInfo)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture,
				"ControlIF.DownloadSettings(downloadOnly={0})", downloadInfo.DownloadOnly);

			// DownloadOnly is inverted: true means store the method without applying it, so the
			// kernel receives false for its apply flag.
			this.mKernel.DownloadMethodSettings(method, !downloadInfo.DownloadOnly);
		}

		/// <summary>
		/// Initializes the device for run.
		/// </summary>
		/// <param name="flags">The flags.</param>
		/// <remarks>
		/// This method is called at the beginning of every run.
		/// </remarks>
		public void InitializeDeviceForRun(IRCInitializeDeviceFlags flags)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.InitializeDeviceForRun()");

			this.mKernel.InitializeDeviceForRun();
		}

		/// <summary>
		/// Determines whether [is device initialized for run].
		/// </summary>
		/// <returns>
		///   <c>true</c> if [is device initialized for run]; otherwise, <c>false</c>.
		/// </returns>
		/// <remarks>
		/// Called only once per run this method is called on multiple intervals
		/// until it returns true. 
		/// </remarks>
		public bool IsDeviceInitializedForRun()
		{
			// Polled repeatedly until true, so the kernel call must return quickly and must not
			// block on the instrument.
			return this.mKernel.IsDeviceInitializedForRun();
		}

		/// <summary>
		/// Determines whether [is device ready for injection].
		/// </summary>
		/// <returns>EDeviceReadyForInjection.FALSE/EDeviceReadyForInjection.CONSERVATIVE_TRUE</returns>
		/// <remarks>
		/// Called multiple times in every run until the run is started. After IsDeviceInitializedForRun()returns true. 
		/// This method must return EDeviceReadyForInjection.FALSE until the when the readyness state change is toggled.
		/// occurring when the instrument has settled into a state where the conditions are 
		/// suitable for a run to begin.
		/// This method may return EDeviceReadyForInjection.CONSERVATIVE_TRUE if the instrument
		/// is in a state where only non critical conditions are being actively being
		/// monitored. If EDeviceReadyForInjection.CONSERVATIVE_TRUE is returned
		/// the we will continue to inject and start the run but inform the instrument that conditions are in a conservative state.
		/// </remarks>
		public EDeviceReadyForInjection IsDeviceReadyForInjection()
        {
            // Only FALSE or CONSERVATIVE_TRUE are ever returned; a ready kernel still yields the
            // conservative value, never a plain true.
            if (this.mKernel.IsDeviceReadyForRun() == false)
            {
                return EDeviceReadyForInjection.FALSE;
            }

            return EDeviceReadyForInjection.CONSERVATIVE_TRUE;
        }

		/// <summary>
		/// Determines whether [is device run complete].
		/// </summary>
		/// <returns>
		///   <c>true</c> if [is device run complete]; otherwise, <c>false</c>.
		/// </returns>
		/// <remarks>
		/// Called on an interval while the Run is in progress. When the run is over it returns true.
		/// </remarks>
		public bool IsDeviceRunComplete()
		{
			// Polled while the run is in progress; after true, AcquisitionIsComplete follows
			// unless the run failed.
			return this.mKernel.IsDeviceRunComplete();
		}

		/// <summary>
		/// Runs the has been triggered.
		/// </summary>
		/// <remarks>
		/// Called when the Sequencer determines that it can turn control over to the local device for the actual raw 
		/// data acquisition. This function is called only once per run.
		/// </remarks>
		public void RunHasBeenTriggered()
		{
			// currently unused
		}

		/// <summary>
		/// Systems the is ready for run.
		/// </summary>
		/// <remarks>
		/// Called only once per run.
		/// </remarks>
		public void SystemIsReadyForRun()
		{
			// currently unused
		}

		#endregion

		/// <summary>
		/// Sets the device runtime.
		/// </summary>
		/// <param name="deviceRuntime">The device runtime.</param>
		/// <remarks>
		/// deviceRuntime - Is the total Runtime of the current method. 
		/// This information allows the module to display this information intead of a default time. 
		/// The will also use this to inform chromatographers that the value is not accurate until the module is initialized. 
		/// This method is only called when the  Method RunTime  value has been modified.
		/// It is never called with the driver in the NotInitializedForRun. 
		/// It is always called from the driver in the InitializedForRun state.
		/// It may or may not be called while the driver is in one of its Running states 
		/// </remarks>
		public void SetDeviceRuntime(double deviceRuntime)
		{
			// The runtime is only logged; the kernel never receives it.
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.SetDeviceRuntime({0})",
				deviceRuntime);
		}

		#region IRCControlDriverRequests Members

		/// <summary>
		/// Does the direct control.
		/// </summary>
		/// <param name="xmlDirectInfo">The XML direct info.</param>
		/// <remarks>
		/// Used by the AgilentLC QuickStatus module to provide the instrument
		/// the ability to send a driver direct control request.
		/// These direct control request would be IRCDriverDirectControl derived
		/// descripttors values.
		/// It may also be used by a device manager for the same purpose.
		/// The calls to this method may be asynchronous to the run sequence. 
		/// </remarks>
		public void DoDirectControl(string xmlDirectInfo)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.DoDirectControl()");
		}

		/// <summary>
		/// Does the request response.
		/// </summary>
		/// <param name="xmlRequest">The XML request.</param>
		/// <param name="xmlResponse">The XML response.</param>
		/// <remarks>
		/// Used by the AgilentLC QuickStatus module to provide the instrument
		/// the ability to send a driver direct control request.
		/// These direct control request would be IRCDriverDirectControl derived
		/// descripttors values.
		/// It may also be used by a device manager for the same purpose.
		/// The calls to this method may be asynchronous to the run sequence. 
		/// </remarks>
		public void DoRequestResponse(string xmlRequest, out string xmlResponse)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.DoRequestResponse()");

			// Preset so the out parameter is assigned even if creating the kernel throws before
			// the response is read.
			xmlResponse = string.Empty;
			// A separate short-lived kernel serves each request, so requests that arrive
			// asynchronously to the run do not touch the run kernel; it is disposed as soon as the
			// response is read.
			using (IKernel kernel = this.mKernelFactory.CreateDriverKernel(this.mKernelEventDispatcher))
			{
				xmlResponse = kernel.DriverRequest(xmlRequest);
			}
		}

		#endregion

		#region IRCControlMethodUpload Members

		/// <summary>
		/// Uploads the settings.
		/// </summary>
		/// <param name="xmlMethod">The XML method.</param>
		/// <remarks>
		/// This method retrieves the settings on the instrument.
		/// </remarks>
		public void UploadSettings(out string xmlMethod)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.UploadSettings()");

			// Assigned before the call to satisfy the out rule; the kernel call overwrites it.
			xmlMethod = string.Empty;

			this.mKernel.UploadMethodSettings(out xmlMethod);
		}

		#endregion

		#region IRCControlChromTraces Members

		/// <summary>
		/// Gets the chrom trace data.
		/// </summary>
		/// <param name="traceNumber">The trace number.</param>
		/// <param name="time">The time.</param>
		/// <param name="chromData">The chrom data.</param>
		/// <param name="traceDataInfo">The trace data info.</param>
		public void GetChromTraceData(int traceNumber, out double[] time, out double[] chromData,
			out Agilent.RapidControl.DataInterfaces.IRCChromTraceDataInfo traceDataInfo)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(
				CultureInfo.InvariantCulture,
				"ControlIF.GetChromTraceData() - traceNumber - " + traceNumber);

			// The kernel decides the end-of-data flag for chromatogram traces; it is passed
			// through unchanged.
			bool eodSet = false;
			this.mKernel.GetChromeTraceData(traceNumber, out time, out chromData, out eodSet);

			traceDataInfo = new RCChromTraceDataInfo(eodSet);
		}

		/// <summary>
		/// Gets the chrom trace data start offset.
		/// This method is used by the Sequencer to find out whether the incoming chrom data is offset from the beginning ( &lt; 0 ) time of the main chromtogram.
		/// </summary>
		/// <param name="traceNumber">The trace number.</param>
		/// <param name="offsetTime">The offset time.</param>
		public void GetChromTraceDataStartOffset(int traceNumber, out double offsetTime)
		{
			// Always zero: chromatogram data is reported as starting at the same time as the main
			// chromatogram.
			offsetTime = 0.0;
		}

		#endregion

		#region IRCControlAuxTraces Members

		/// <summary>
		/// Gets the aux trace data.
		/// </summary>
		/// <param name="traceNumber">The trace number.</param>
		/// <param name="time">The time.</param>
		/// <param name="data">The data.</param>
		/// <param name="traceDataInfo">The trace data info.</param>
		/// <remarks>
		/// Sequential calls are being made to this method to provide the storage with additional data values.
		/// No explicit call is made to stop the calls. Therefore, normal stopping behaviour is required based on
		/// the EndOfData value in the IRCAuxTraceDataInfo class.
		/// </remarks>
		public void GetAuxTraceData(int traceNumber, out double[] time, out double[] data,
			out Agilent.RapidControl.DataInterfaces.IRCAuxTraceDataInfo traceDataInfo)
		{
			string xmlScaling;
			bool eodSet = false;
			// The returned sequence is enumerated again by every Count() and ElementAt() below, so
			// it must give the same items each time; for n points the loop does on the order of n
			// squared enumeration steps on a lazy sequence.
			var dataPoints = this.mKernel.GetAuxTraceData(traceNumber, out xmlScaling, out eodSet);

			time = new double[dataPoints.Count()];
			data = new double[dataPoints.Count()];

			// An empty result yields two empty arrays and keeps the kernel's flag.
			for (int i = 0; i < dataPoints.Count(); i++)
			{
				time[i] = dataPoints.ElementAt(i).Time;
				data[i] = dataPoints.ElementAt(i).Value;

				if (dataPoints.ElementAt(i).EndOfData == true)
				{
					// End of data is set if the kernel flag or any single point marks it, and it
					// is never cleared here; once true the caller stops polling this trace.
					eodSet = true;
				}
			}

			traceDataInfo = new AuxTraceDataInfo()
			{
				EndOfData = eodSet,
			};
		}

		/// <summary>
		/// Sets the collect aux trace info.
		/// </summary>
		/// <param name="traceNum">The trace num.</param>
		/// <param name="auxRunTime">The aux run time.</param>
		public void SetCollectAuxTraceInfo(int traceNum, double auxRunTime)
		{
			// not used for this driver.
		}

		#endregion

		/// <summary>
		/// Finalizes an instance of the <see cref="ControlIF"/> class.
		/// </summary>
		~ControlIF()
		{
			// The finalizer passes false, so managed objects such as the kernel and dispatcher are
			// left to their own finalizers.
			this.Dispose(false);
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing,
		/// or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="cleanManaged">
		/// <c>true</c> to release managed resources;
		/// otherwise, <c>false</c>.
		/// </param>
		protected virtual void Dispose(bool cleanManaged)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.Dispose()");

			if (cleanManaged)
			{
				// Disposing also terminates the device and releases the kernel, which TerminateDevice
				// keeps for the next run; the null check keeps a second Dispose from disposing it twice.
				this.TerminateDevice();
				if (this.mKernel != null)
				{
					this.mKernel.Dispose();
					this.mKernel = null;
				}
				if (this.mKernelEventDispatcher != null)
				{
					this.mKernelEventDispatcher.Dispose();
					this.mKernelEventDispatcher = null;
				}
			}
		}

		/// <summary>
		/// Called when [device notification event].
		/// </summary>
		/// <param name="notifyId">The notify id.</param>
		/// <param name="xmlNotify">The XML notify.</param>
		protected void OnDeviceNotificationEvent(EDeviceNotification notifyId, string xmlNotify)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ControlIF.DeviceNotification raised");

			// The delegate is checked and invoked in two separate reads, so a handler removed
			// between them on another thread can cause a null call.
			if (this.DeviceNotification != null)
			{
				this.DeviceNotification(notifyId, xmlNotify);
			}
		}

		/// <summary>
		/// Called when [driver request event].
		/// </summary>
		/// <param name="identifiers">The identifiers.</param>
		/// <param name="requestList">The request list.</param>
		protected void OnDriverRequestEvent(string[] identifiers, IRCDriverRequest[] requestList)
		{
			Nortadex.Drivers.FusionGC.Logs.LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "DetectorControlIF.DriverRequest raised");

			if (this.DriverRequest != null)
			{
				this.DriverRequest(identifiers, ref requestList);
			}
		}
	}
}
