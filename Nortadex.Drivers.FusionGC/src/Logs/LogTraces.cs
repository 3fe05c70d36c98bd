/*
 * Provides two shared NLog loggers, named DRIVER and RCNETAPI, created once by static field
 * initializers and handed out through read-only properties.
 */
#region Using Directives

using NLog;

#endregion

namespace Nortadex.Drivers.FusionGC.Logs
{
    internal static class LogTraces
    {
        public static Logger Driver
        {
            get
            {
                return mDriver;
            }
        }

        public static Logger RCnetApi
        {
            get
            {
                return mRCnetAPI;
            }
        }

        private static Logger mDriver = LogManager.GetLogger("DRIVER");
        private static Logger mRCnetAPI = LogManager.GetLogger("RCNETAPI");
    }
}
