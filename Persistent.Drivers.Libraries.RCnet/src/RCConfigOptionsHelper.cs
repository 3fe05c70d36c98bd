/*
 * Holds driver configuration options as plain settable properties behind IRCConfigOptions, so a
 * driver can fill one instance and hand it over as the interface. Nothing is validated or
 * defaulted beyond the language: strings start null and booleans false until set.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
    /// <summary>
    /// Driver config options creation helper. 
    /// </summary>
    public class RCConfigOptionsHelper : IRCConfigOptions
    {
        #region IRCConfigOptions Members

        public string ASTrayLabel
        {
            get;
            set;
        }

        public bool EnableBaselineCheck
        {
            get;
            set;
        }

        public bool EnablePDA
        {
            get;
            set;
        }

        public bool EnableSEC
        {
            get;
            set;
        }

        public bool EnableSystemCheck
        {
            get;
            set;
        }

        public bool EnableSystemSuitability
        {
            get;
            set;
        }

        public string FirmwareRevision
        {
            get;
            set;
        }

        public bool HideExpectedTraceGraph
        {
            get;
            set;
        }

        /// <summary>
        /// ModuleID, SerialNumber and FirmwareRevision are independent strings; nothing here checks
        /// their format or ties them together.
        /// </summary>
        public string ModuleID
        {
            get;
            set;
        }

        public bool SampleIdentification
        {
            get;
            set;
        }

        public string SerialNumber
        {
            get;
            set;
        }

        public string TabLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Uniqueness of this name is not enforced here; whoever sets it must ensure it.
        /// </summary>
        public string UniqueStorageName
        {
            get;
            set;
        }

        /// <summary>
        /// Each Want flag starts false, so its feature stays off unless the driver sets it.
        /// </summary>
        public bool WantDownloadTabSupport
        {
            get;
            set;
        }

        public bool WantFractionCollection
        {
            get;
            set;
        }

        public bool WantPrePostSequencePhases
        {
            get;
            set;
        }

        public bool WantUploadMethodSupport
        {
            get;
            set;
        }

        #endregion
    }
}
