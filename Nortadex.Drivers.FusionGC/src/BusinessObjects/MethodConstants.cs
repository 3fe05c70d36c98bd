namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Method Constants class.
    /// </summary>
    public static class MethodConstants
    {
        /// <summary>
        /// Default back flush value in seconds.
        /// </summary>
        public const int DefaultPurgeTime = 0;

        /// <summary>
        /// Maximum Back Flush hold time in seconds. For F&B.
        /// </summary>
        public const int PurgeTimeUpperLimit = 3600;

        /// <summary>
        /// Minimum Back Flush hold time in seconds. For F&B.
        /// </summary>
        public const int PurgeTimeLowerLimit = 0;

        /// <summary>
        /// Maximum sample inlet heater temperature in Celsius. 
        /// </summary>
        public const int SampleInletHeaterUpperLimit = 140;

        /// <summary>
        /// Minimum sample inlet heater temperature in Celsius.
        /// </summary>
        public const int SampleInletHeaterLowerLimit = 20;

        /// <summary>
        /// Default sample inlet heater temperature in Celsius.
        /// </summary>
        public const int DefaultSampleInletHeater = 100;

        /// <summary>
        /// Default sampling time in seconds.
        /// </summary>
        public const int SamplingTimeLowerLimit = 0; //seconds

        /// <summary>
        /// Default sampling time in seconds.
        /// </summary>
        public const int SamplingTimeUpperLimit = 60; //seconds

        /// <summary>
        /// Default sampling time in seconds.
        /// </summary>
        public const int DefaultSamplingTime = 15; //seconds

        /// <summary>
        /// Maximum Temperature for Column in Celsius.
        /// </summary>
        public const double TemperatureColumnUpperLimit = 300;

        /// <summary>
        /// Default Minimum Temperature for Column in Celsius.
        /// </summary>
        public const double TemperatureColumnLowerLimit = 30;

        /// <summary>
        /// Minimum Rate of heating used for Column in Celsius.
        /// </summary>
        public const double RateColumnLowerLimit = 0.1;

        /// <summary>
        /// Maximum Rate of heating used for Column in Celsius.
        /// </summary>
        public const double RateColumnUpperLimit = 10;

        /// <summary>
        /// Maximum Time Hold for Column Heater in seconds.
        /// </summary>
        public const double TimeColumnUpperLimit = 3600;

        /// <summary>
        /// Default column pressure in psi.
        /// </summary>
        public const double DefaultColumnPressure = 30;

        /// <summary>
        /// Default temperature program initial Set Point.
        /// </summary>
        public const double TemperatureProgramInitialSetPoint = 50;

        /// <summary>
        /// Default temperature program initial hold time in seconds.
        /// </summary>
        public const double TemperatureProgramInitialHoldTime = 20;

        /// <summary>
        /// Default minimum pressure in psi.
        /// </summary>
        public const double ColumnPressureLowerLimit = 10;

        /// <summary>
        /// Default maximum pressure in psi.
        /// </summary>
        public const double ColumnPressureUpperLimit = 50;

        /// <summary>
        /// Default back flush duration in seconds.
        /// </summary>
        public const int DefaultBackFlush = 2;

        /// <summary>
        /// Default Inject Time in seconds.
        /// </summary>
        public const int DefaultInjectTime = 30;

        /// <summary>
        /// Default Injector Heater temperature in Celsius.
        /// </summary>
        public const int DefaultInjectorTemperature = 90;

        /// <summary>
        /// Default Injector Heater temperature in Celsius.
        /// </summary>
        public const int InjectorTemperatureLowerLimit = 20;

        /// <summary>
        /// Default Injector Heater temperature in Celsius.
        /// </summary>
        public const int InjectorTemperatureUpperLimit = 100;
    }
}
