/*
 * Describes the run settings of one auxiliary trace for RC.Net. AuxTraceRunInfo fills the shared
 * base fields, then attaches a post-run acquisition setting and a scaling setting, built from the
 * two small classes below with fixed defaults.
 */
namespace Nortadex.Drivers.FusionGC.RC.Net
{
	using Agilent.RapidControl.DataInterfaces;
	using Persistent.Drivers.Utilities.Units;

	internal class AuxTraceRunInfo : TraceRunInfoBase, IRCAuxTraceRunInfo
	{
		/// <summary>
		/// The sample frequency is passed as 1 for every trace, whatever its number or name.
		/// </summary>
		public AuxTraceRunInfo(int traceNumber, string traceName, double runTime, double axisMult, Unit unit) :
			base(traceName, runTime, 1, unit)
		{
			// Runs after the base constructor has set YAxisMult to 1, so axisMult replaces that
			// default. For example, axisMult 1000 leaves a multiplier of 1000.
			this.YAxisMult = axisMult;

			// Post-run acquisition is switched off and no data is cleared.
			this.PostRunACQ = new TraceRunInfoPostRunACQ
			{
				ClearData = false,
				EnablePostRunACQ = false
			};
			this.AdjustRunTime = false;
			this.Scaling = new TraceRunInfoScaling();
			this.DetectorPositionID = string.Empty;
			this.DeviceShortName = "MicroFusionGC";
			this.SignalID = traceName;
			this.SignalIndex = traceNumber;
		}

		#region IRCAuxTraceRunInfo Members

		public bool AdjustRunTime { get; set; }

		public IRCTraceRunInfoPostRunACQ PostRunACQ { get; set; }

		public IRCTraceRunInfoScaling Scaling { get; set; }

		public string DetectorPositionID { get; set; }

		public string DeviceShortName { get; set; }

		public string SignalID { get; set; }

		public int SignalIndex { get; set; }

		#endregion
	}

	internal class TraceRunInfoPostRunACQ : IRCTraceRunInfoPostRunACQ
	{
		public TraceRunInfoPostRunACQ()
		{
		}

		#region IRCTraceRunInfoPostRunACQ Members

		public bool ClearData { get; set; }

		public bool EnablePostRunACQ { get; set; }

		#endregion
	}

	internal class TraceRunInfoScaling : IRCTraceRunInfoScaling
	{
		public TraceRunInfoScaling()
		{
			// A new scaling starts with scale type 1. Its max and min ranges stay at 0 until set.
			this.TraceScaleType = 1;
		}

		#region IRCTraceRunInfoScaling Members

		public double TraceMaxScaleRange { get; set; }

		public double TraceMinScaleRange { get; set; }

		public int TraceScaleType { get; set; }

		#endregion
	}
}
