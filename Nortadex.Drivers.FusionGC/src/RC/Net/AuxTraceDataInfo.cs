namespace Nortadex.Drivers.FusionGC.RC.Net
{
	using Agilent.RapidControl.DataInterfaces;

	/// <summary>
	/// Aux Trace information class
	/// </summary>
	internal class AuxTraceDataInfo : IRCAuxTraceDataInfo
	{
		#region IRCAuxTraceDataInfo Members

		/// <summary>
		/// Gets or sets a value indicating whether [end of data].
		/// </summary>
		/// <value>
		///   <c>true</c> if [end of data]; otherwise, <c>false</c>.
		/// </value>
		public bool EndOfData { get; set; }

		#endregion
	}
}
