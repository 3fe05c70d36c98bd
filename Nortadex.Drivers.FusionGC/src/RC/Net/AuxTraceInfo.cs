namespace Nortadex.Drivers.FusionGC.RC.Net
{
	using Agilent.RapidControl.DataInterfaces;
	using Persistent.Drivers.Libraries.RCnet;
	using Persistent.Drivers.Utilities.Units;

	/// <summary>
	/// Trace Info
	/// </summary>
	internal class AuxTraceInfo : BaseTraceInfo, IRCAuxTraceInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AuxTraceInfo" /> class.
		/// </summary>
		/// <param name="traceNumber">The trace number.</param>
		/// <param name="traceName">Name of the trace.</param>
		/// <param name="ordinateAxisMultiplier">The ordinate axis multiplier.</param>
		/// <param name="ordinateAxisTitle">The ordinate axis title.</param>
		public AuxTraceInfo(int traceNumber, string traceName, double ordinateAxisMultiplier, string ordinateAxisTitle)
			: base(traceName, ordinateAxisMultiplier, ordinateAxisTitle)
		{
			// The trace name doubles as the signal ID, so two aux traces with the same name cannot
			// be told apart by ID.
			this.SignalID = traceName;
			this.DetectorPositionID = string.Empty;
			// The device short name is fixed and must match the value set in AuxTraceRunInfo for
			// the same trace.
			this.DeviceShortName = "MicroFusionGC";
			// The signal index is the driver's trace number, the same number passed to
			// GetAuxTraceData.
			this.SignalIndex = traceNumber;
		}

		#region IRCAuxTraceInfo Members

		/// <summary>
		/// Gets or sets the chem station trace info data.
		/// </summary>
		/// <value>
		/// The chem station trace info data.
		/// </value>
		public IRCChemStationTraceInfo ChemStationTraceInfo { get; set; }

		/// <summary>
		/// Gets detector position ID
		/// </summary>
		public string DetectorPositionID { get; set; }

		/// <summary>
		/// Gets device short name.
		/// </summary>
		public string DeviceShortName { get; set; }

		/// <summary>
		/// Gets signal ID.
		/// </summary>
		public string SignalID { get; set; }

		/// <summary>
		/// Gets signal index.
		/// </summary>
		public int SignalIndex { get; set; }

		#endregion
	}
}
