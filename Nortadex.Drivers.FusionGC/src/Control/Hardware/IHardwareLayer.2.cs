/*
 * Declares the disposable contract for the instrument layer. It covers activation, status reads,
 * setting transfers, runs and host name lookup. Most settings come as a Download/Upload pair with
 * matching value types. Most members take a ModuleName. The instrument-wide items, such as scan
 * events, the sample inlet heater and the sample conditioner, take none.
 */
using System;
using Nortadex.Drivers.FusionGC.BusinessObjects;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    /// <summary>
    /// This interface encapsulates the FusionGC instrument communication layer.
    /// </summary>
    public interface IHardwareLayer : IDisposable
    {
        /// <summary>
        /// Success comes back as a bool, while the serial number and a remote security string come
        /// back through out parameters.
        /// </summary>
        bool ActivateCommunication(string IPAddress, out string serialNumber, out string remoteSecurityObject);
        /// <summary>
        /// Takes the caller's ConfigurationParameters instance and returns only a bool.
        /// </summary>
        bool GetConfigurationFromInstrument(ConfigurationParameters configuration);

        /// <summary>
        /// These are per-module status reads. The column header temperature values are double,
        /// while the other temperatures and pressures are int.
        /// </summary>
        int GetColumnHeadPressureStatusValue(ModuleName moduleName);
        int GetColumnHeadPressureSetPointStatusValue(ModuleName moduleName);
        double GetColumnHeaderTemperatureStatusValue(ModuleName moduleName);
        double GetColumnHeaderTemperatureSetPointStatusValue(ModuleName moduleName);
        int GetFlowManifoldHeaterStatusValue(ModuleName moduleName);
        int GetInjectorTemperatureStatusValue(ModuleName moduleName);
        int GetTCDHeaterTemperatureStatusValue(ModuleName moduleName);
        int GetExternalColumnHeaterStatusValue(ModuleName moduleName);
        int GetInjectorTemperatureSetPointStatusValue(ModuleName moduleName);

        /// <summary>
        /// Unlike the module status reads, the sample inlet heater reads take no ModuleName.
        /// </summary>
        int GetSampleInletHeaterTemperatureValue();
        int GetSampleInletHeaterTemperatureSetPointValue();

        string GetInstrumentStatusValue();

        /// <summary>
        /// Sampling time goes down as an int and comes back as an int, matching
        /// UploadScanEventsSamplingTimeValue. Continuous scan and inlet heater values travel as
        /// strings both ways.
        /// </summary>
        void DownloadScanEventsSamplingTimeValue(int samplingTime);
        void DownloadScanEventsSamplingTimeRearValue(int samplingTime);
        void DownloadScanEventsContinuousValue(string downloadValue);
        void DownloadSampleInletHeaterTemperatureValue(string downloadValue);

        void LoadMethodOnInstrument();

        int UploadScanEventsSamplingTimeValue();
        int UploadScanEventsSamplingTimeRearValue();
        string UploadScanEventsContinuousValue();
        string UploadSampleInletHeaterTemperatureValue();

        void DownloadInjectorTemperatureValue(ModuleName moduleName, int downloadValue);
        void DownloadInjectTimeValue(ModuleName moduleName, int downloadValue);
        void DownloadBackFlushTimeValue(ModuleName moduleName, int downloadValue);
        void DownloadColumnPressureValue(ModuleName moduleName, int downloadValue);
        /// <summary>
        /// The temperature program travels as a single string here and in UploadTemperatureProgram.
        /// </summary>
        void DownloadTemperatureProgram(ModuleName moduleName, string downloadValue);

        void DownloadDataRateValue(ModuleName moduleName, string downloadValue);
        int GetDetectorType(ModuleName moduleName);

        void DownloadSensitivityValue(ModuleName moduleName, string downloadValue);

        int UploadInjectorTemperatureValue(ModuleName moduleName);
        int UploadInjectTimeValue(ModuleName moduleName);
        int UploadBackFlushTimeValue(ModuleName moduleName);
        int UploadColumnPressureValue(ModuleName moduleName);
        string UploadTemperatureProgram(ModuleName moduleName);
        string UploadDataRateValue(ModuleName moduleName);
        string UploadSensitivityValue(ModuleName moduleName);
        string UploadModelMethodFromInstrument();
        void CreateDriverMethodOnInstrumentWithModelMethod(string modelMethod);

        string StartRunOnDevice();
        /// <summary>
        /// Selects the module by an int index, not by ModuleName, and takes a working data location
        /// string.
        /// </summary>
        string GetRunData(string workingDataLocation, int moduleIndex);
        void  AbortRun();
        /// <summary>
        /// The collect time is a double, while the per-module timing values above are int.
        /// </summary>
        void DownloadTotalTimeForModule(ModuleName moduleName, double collectTime);
        string GetRunDataLocation();

        string UploadSampleConditionerFlowRateValue();
        int UploadPurgeTimeValue();
        string UploadSampleConditionerEnableHeaterValue();
        void DownloadSampleConditionerFlowRateValue(string value);
        void DownloadPurgeTimeValue(int value);
        void DownloadSampleConditionerEnableHeaterValue(string value);
        /// <summary>
        /// Follows the same bool-plus-out pattern as ActivateCommunication.
        /// </summary>
        bool GetIPAddressFromHostName(string hostName, out string instrumentIPAddress);

        void DownloadDisableModuleValue(ModuleName moduleName, bool value);
        bool UploadDisableModuleValue(ModuleName moduleName);
    }
}
