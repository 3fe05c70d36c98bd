using System.Linq;

namespace Nortadex.Drivers.FusionGC.Constants
{
    /// <summary>
    /// Xml commands that need to be constructed and sent to the instrument.
    /// The SCM does not support XML as request body; therefore query parameters are used.
    /// SCM commands require a specific request body format.
    /// Due to the complexity of parsing the query parameters from the URL by the instrument,
    /// the query parameters are encoded. 
    /// When data is requested from the instrument, it returns the encoded response.
    /// The host will have to decode the response.
    /// 
    /// Note: Only the SCM commands have the request body formatted in a specific way; these are encoded,
    /// hence decoding is required.
    /// IMS commands do not require encoding/decoding of the request body.
    /// </summary>
    public static class CommandConstants
    {
        /// <summary>
        /// Http Command prefix.
        /// </summary>
        public const string HttpCommand = "http://";

        /// <summary>
        /// Get the current (Read Only) Temperature of the TCD Detector Heater.
        /// </summary>
        public const string TCDHeaterStatus = "/v1/scm/sessions/{0}:tcdHeater/$public/value";

        /// <summary>
        /// Get the current (Read Only) Temperature of the Injector Heater.
        /// </summary>
        public const string InjectorTemperatureStatus = "/v1/scm/sessions/{0}:injectorDieHeater/$public/value";

        /// <summary>
        /// Get the current (Read Only) Temperature of the Column Heater.
        /// </summary>
        public const string ColumnHeaterTemperatureStatus = "/v1/scm/sessions/{0}:columnHeater/$public/value";

        /// <summary>
        /// Get the current (Read Only) Column Heater Set Point.
        /// </summary>
        public const string ColumnHeaterTemperatureSetPointStatus = "/v1/scm/sessions/{0}:columnHeater/$public/setpoint";

        /// <summary>
        /// Get the current (Read Only) Carrier Head Pressure of the VSO (Virtual Stream Outlet).
        /// </summary>
        public const string ColumnHeadPressureStatus = "/v1/scm/sessions/{0}:carrierVSO/$public/value";

        /// <summary>
        /// Get the current (Read Only) Carrier Head Pressure Set Point of the VSO (Virtual Stream Outlet).
        /// </summary>
        public const string ColumnHeadPressureSetPointStatus = "/v1/scm/sessions/{0}:carrierVSO/$public/setpoint";

        /// <summary>
        /// Get the current (Read Only) Temperature of the Flow Manifold Heater.
        /// </summary>
        public const string FlowManifoldHeaterStatus = "/scm/sessions/{0}:flowManifoldHeater/$public/value";

        /// <summary>
        /// Get the current (Read Only) Temperature of the External Column Heater.
        /// </summary>
        public const string ExternalColumnHeaterStatus = "/scm/sessions/{0}:externalColumnHeater/$public/value";

        /// <summary>
        /// Get the current (Read Only) Injector temperature Set Point.
        /// </summary>
        public const string InjectorTemperatureSetPointStatus = "/v1/scm/sessions/{0}:injectorDieHeater/$public/setpoint";

        /// <summary>
        /// Get the current (Read Only) Sample Inlet heater Temperature.
        /// </summary>
        public const string SampleInletHeaterTemperatureStatus = "/scm/sessions/systemModule:sampleInletHeater/$public/value";

        /// <summary>
        /// Get the current (Read Only) Sample Inlet heater Temperature status Set Point.
        /// </summary>
        public const string SampleInletHeaterTemperatureSetPointStatus = "/scm/sessions/systemModule:sampleInletHeater/$public/setpoint";

        /// <summary>
        /// Get the current (Read Only) run device status.
        /// </summary>
        public const string InstrumentStatus = "/v1/scm/sessions/system-manager/publicConfiguration";   // GET http://{host}/v1/scm/sessions/system-manager/publicConfiguration

        /// <summary>
        /// Sends the contents of globals.deviceMethod to the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: POST /v1/scm/sessions/system-manager!cmd.loadMethod?methodLocation=/v1/methods/userMethods/EZChromMethod
        /// </remarks>
        public const string DownloadMethod = "/v1/scm/sessions/system-manager!cmd.loadMethod?methodLocation=/v1/methods/userMethods/EZChromMethod";

        /// <summary>
        /// Updates the sampling time value on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/sampling/sampleDurations/0
        /// </remarks>
        public const string DownloadScanEventsSamplingTimeValue =
            "/methods/userMethods/EZChromMethod/sampling/sampleDurations/0!put?{0}";    // "value=45e-3"

        /// <summary>
        /// Updates the sampling time value on the instrument - For Rear inlet
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/sampling/sampleDurations/1
        /// </remarks>
        public const string DownloadScanEventsSamplingTimeRearValue =
           "/methods/userMethods/EZChromMethod/sampling/sampleDurations/1!put?{0}";    // "value=45e-3"

        /// <summary>
        /// Updates the "continuous" value on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/sampling/continuousMode
        /// </remarks>
        public const string DownloadScanEventsContinuousValue =
            "/methods/userMethods/EZChromMethod/sampling/continuousMode!put?{0}";

        /// <summary>
        /// Updates sample inlet heater temperature on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/sampling/sampleInletHeater/profile
        /// </remarks>
        public const string DownloadSampleInletHeaterTemperatureValue =
            "/methods/userMethods/EZChromMethod/sampling/sampleInletHeater/profile!put?{0}";

        /// <summary>
        /// Updates sampling time value on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /methods/userMethods/EZChromMethod/sampling/sampleDurations/0
        /// </remarks>
        public const string UploadScanEventsSamplingTimeValue =
            "/methods/userMethods/EZChromMethod/sampling/sampleDurations/0";

        /// <summary>
        /// Updates sampling time value on the instrument - For Rear Inlet.
        /// </summary>
        /// <remarks>
        /// Interface: GET /methods/userMethods/EZChromMethod/sampling/sampleDurations/1
        /// </remarks>
        public const string UploadScanEventsSamplingTimeRearValue =
            "/methods/userMethods/EZChromMethod/sampling/sampleDurations/1";

        /// <summary>
        /// Updates sample inlet heater temperature on the instrument
        /// </summary>
        /// <remarks>
        /// Interface: GET /methods/userMethods/EZChromMethod/sampling/sampleInletHeater/profile
        /// </remarks>
        public const string UploadSampleInletHeaterTemperatureValue =
            "/methods/userMethods/EZChromMethod/sampling/sampleInletHeater/profile";

        /// <summary>
        /// Updates the "continuous" value on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /methods/userMethods/EZChromMethod/sampling/continuousMode
        /// </remarks>
        public const string UploadScanEventsContinuousValue =
            "/methods/userMethods/EZChromMethod/sampling/continuousMode";

        /// <summary>
        /// Updates the injector temperature on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /v1/methods/userMethods/EZChromMethod/modules/{0}/devices/injectorDieHeater/profile!put?{1}
        /// </remarks>
        public const string DownloadInjectorTemperatureValue =
            "/methods/userMethods/EZChromMethod/modules/{0}/devices/injectorDieHeater/profile!put?{1}";   // Module_A; value=80;rateUnit="60_CELSIUS_PER_MINUTE"

        /// <summary>
        /// Updates inject hold time on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/inject
        /// </remarks>
        public const string DownloadInjectTimeValue
            = "/methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/inject!put?{1}";  // Module_A; value=30.0

        /// <summary>
        /// Updates inject hold time on the instrument when injector type is Back Flush.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/inject
        /// </remarks>
        public const string DownloadInjectTimeValueForBackFlush
            = "/methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/inject!put?{1}";  // Module_A; value=40.0

        /// <summary>
        /// Updates back flush hold time on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/preColumnForeflushPass
        /// </remarks>
        public const string DownloadBackFlushTimeValue
            = "/methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/preColumnForeflushPass!put?{1}"; // Module_A; value=1.0

        /// <summary>
        /// Updates the column temperature program on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/modules/{0}/devices/columnHeater/profile
        /// </remarks>
        public const string DownloadColumnTemperatureProgramValue
            = "/methods/userMethods/EZChromMethod/modules/{0}/devices/columnHeater/profile!put?{1}";

        /// <summary>
        /// Updates column pressure program on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/modules/Module_A/devices/carrierVSO/profile
        /// </remarks>
        public const string DownloadColumnPressureValue
            = "/methods/userMethods/EZChromMethod/modules/{0}/devices/carrierVSO/profile!put?{1}";

        /// <summary>
        /// Updates the detector data rate on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/dataRate
        /// </remarks>
        public const string DownloadDataRateValue =
            "/methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/dataRate!put?%22{1}%22";

        /// <summary>
        /// Updates the sensitivity on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/sensitivity
        /// </remarks>
        public const string DownloadSensitivityValue =
            "/methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/sensitivity!put?%22{1}%22"; // standard; high

        /// <summary>
        /// Updates the injector temperature on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /methods/userMethods/EZChromMethod/modules/{0}/devices/injectorDieHeater/profile
        /// </remarks>
        public const string UploadInjectorTemperatureValue =
            "/methods/userMethods/EZChromMethod/modules/{0}/devices/injectorDieHeater/profile";

        /// <summary>
        /// Updates the inject hold time on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/inject
        /// </remarks>
        public const string UploadInjectTimeValue =
            "/methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/inject";

        /// <summary>
        /// Updates the back flush hold time on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/preColumnForeflushPass
        /// </remarks>
        public const string UploadBackFlushTimeValue =
           "/methods/userMethods/EZChromMethod/modules/{0}/flowManagerHoldTimes/preColumnForeflushPass";

        /// <summary>
        /// Upload the column temperature program from the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /methods/userMethods/EZChromMethod/modules/{0}/devices/columnHeater/profile
        /// </remarks>
        public const string UploadColumnTemperatureProgramValue =
            "/methods/userMethods/EZChromMethod/modules/{0}/devices/columnHeater/profile";

        /// <summary>
        /// Upload the column pressure program from the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/methods/userMethods/EZChromMethod/modules/Module_A/devices/carrierVSO/profile
        /// </remarks>
        public const string UploadColumnPressureValue =
            "/methods/userMethods/EZChromMethod/modules/{0}/devices/carrierVSO/profile";

        /// <summary>
        /// Updates the detector data rate on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/dataRate
        /// </remarks>
        public const string UploadDataRateValue =
            "/methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/dataRate";

        /// <summary>
        /// Updates the sensitivity on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/sensitivity
        /// </remarks>
        public const string UploadSensitivityValue =
            "/methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/sensitivity"; // standard; high

        /// <summary>
        /// Updates the data from the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/methods/systemMethods/modelMethod
        /// Download the methodContents for EZChromMethod. Generate the method for the instrument from the methodContents.
        /// </remarks>
        public const string UploadModelMethodValue = "/methods/systemMethods/modelMethod";

        /// <summary>
        /// Updates the EZChromMethod on the instrument with the methodContents.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /v1/methods/userMethods/EZChromMethod
        /// </remarks>
        public const string CreateAndDownloadDriverMethod = "/methods/userMethods/EZChromMethod!put?{0}";

        /// <summary>
        /// Collect Time.
        /// </summary>
        public const string DownloadCollectTime
            = "/methods/userMethods/EZChromMethod/modules/{0}/devices/tcd/collectTime!put?{1}";

        /// <summary>
        /// Enable Sample Conditioner Heater.
        /// </summary>
        public const string DownloadEnableSampleConditionerHeater
            = "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/heaterIsOn!put?{0}";

        /// <summary>
        /// Purge Time.
        /// </summary>
        public const string DownloadPurgeTime
            = "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/purgeTime!put?{0}";

        /// <summary>
        /// Purge Flow Rate.
        /// </summary>
        public const string DownloadPurgeFlowRate
            = "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/purgeFlowRate!put?{0}";

        /// <summary>
        /// Enable Sample Conditioner Heater.
        /// </summary>
        public const string UploadEnableSampleConditionerHeater
            = "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/heaterIsOn";

        /// <summary>
        /// Purge Time.
        /// </summary>
        public const string UploadPurgeTime
            = "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/purgeTime";

        /// <summary>
        /// Purge Flow Rate.
        /// </summary>
        public const string UploadPurgeFlowRate
            = "/methods/userMethods/EZChromMethod/accessories/sampleConditioner/purgeFlowRate";
        /// <summary>
        /// Command to disable the module on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: PUT /v1/methods/userMethods/EZChromMethod/modules/Module_A/isDisabled
        /// </remarks>
        public const string DownloadDisableModule
            = "/methods/userMethods/EZChromMethod/modules/{0}/isDisabled!put?{1}"; // EZChromMethod/modules/Module_A/isDisabled!put= true

        /// <summary>
        /// Command to get the state of the module on the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/scm/sessions/modules/Module_A:tcd/$public/isDisabled
        /// </remarks>
        public const string UploadDisableModule
            = "/methods/userMethods/EZChromMethod/modules/{0}/isDisabled";
    }
}
