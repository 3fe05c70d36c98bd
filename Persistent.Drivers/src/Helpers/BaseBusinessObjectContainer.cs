using Persistent.Drivers.Helpers.Resources;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Exceptions;
using Persistent.Drivers.Reporting;
using Persistent.Drivers.Utilities;
using System.Globalization;
using System.Linq;

namespace Persistent.Drivers.Helpers
{
    /// <summary>
    /// Instantiate all settings for module.
    /// </summary>
    public class BaseBusinessObjectContainer : ContainerParameter
    {
        private string mModuleType;
        private BusinessObjectUpdater mUpdater;

        private bool Deserialize(string xmlSettings, out DeserializationErrorCollection errorCollection, bool truncateOutOfBoundsValues)
        {
            errorCollection = new DeserializationErrorCollection();
            // An empty or null input fails with an empty error collection, so callers cannot tell
            // it apart from other failures by the errors alone.
            if (string.IsNullOrEmpty(xmlSettings))
            {
                return false;
            }

            using (XmlDeserialization deserializer = new XmlDeserialization(xmlSettings, errorCollection))
            {
                if (deserializer.IsXmlValid)
                {
                    string errorString;
                    // Stored settings are brought up to ParametersVersion before any value is
                    // read, so older files load into the current shape.
                    if (!CheckSerializedBusinessObjectVersionAndUpgrade(deserializer, out errorString))
                    {
                        errorCollection.Add(new DeserializationError(this, DeserializationErrorType.UnableToUpgradeParametersToCurrentVersion, errorString));
                        return false;
                    }
                    deserializer.Deserialize(this, truncateOutOfBoundsValues);
                }
                else
                {
                    errorCollection.Add(new DeserializationError(this, DeserializationErrorType.InvalidXml, deserializer.ValidityErrors));
                }
            }

            // Success also requires that deserialization added no errors to the collection.
            return errorCollection.Count == 0;
        }

        private bool CheckSerializedBusinessObjectVersionAndUpgrade(XmlDeserialization deSerializer, out string errorString)
        {
            errorString = string.Empty;
            // Upgrading is skipped when the versions already match; the error string stays empty
            // in that case.
            return deSerializer.DriverParametersVersion == ParametersVersion || UpgradeBusinessObject(deSerializer, out errorString);
        }

        private bool UpgradeBusinessObject(XmlDeserialization deSerializer, out string errorString)
        {
            errorString = null;

            // Only older versions can be upgraded; a newer stored version is always an error.
            if (deSerializer.DriverParametersVersion < ParametersVersion)
            {
                // The updater's return value is ignored; failure is detected only by a non-empty
                // error string.
                mUpdater.Upgrade(deSerializer, (int)deSerializer.DriverParametersVersion, out errorString);
            }
            else
            {
                errorString = string.Format(CultureInfo.CurrentCulture, i18n.InvalidXmlVersion, deSerializer.DriverParametersVersion, ParametersVersion);
            }
            return string.IsNullOrEmpty(errorString);
        }

        /// <summary>
        /// Create a business object.
        /// </summary>
        /// <param name="identifier">The business object identifier.</param>
        /// <param name="name">The business object name.</param>
        /// <param name="parametersVersion">The parameters version.</param>
        /// <param name="deviceName">The device name.</param>
        public BaseBusinessObjectContainer(string identifier, string name, int parametersVersion, string deviceName)
            : this(identifier, name, parametersVersion, deviceName, "LC")
        {
        }

        /// <summary>
        /// Create a business object.
        /// </summary>
        /// <param name="identifier">The business object identifier.</param>
        /// <param name="name">The business object name.</param>
        /// <param name="parametersVersion">The parameters version.</param>
        /// <param name="deviceName">The device name.</param>
        /// <param name="moduleType">The device module type.</param>
        public BaseBusinessObjectContainer(string identifier, string name, int parametersVersion, string deviceName, string moduleType) : base(identifier, name)
        {
            mModuleType = moduleType;
            ParametersVersion = parametersVersion;
            DeviceName = deviceName;
            // Created after ParametersVersion is set because the updater sizes its path from it.
            mUpdater = new BusinessObjectUpdater(this);
        }

        /// <summary>
        /// Serializes this instance of business object.
        /// </summary>
        /// <returns>xml string result.</returns>
        public string Serialize()
        {
            return XmlSerialization.Serialize(this, ParametersVersion);
        }

        /// <summary>
        /// Deserializes the specified XML settings.
        /// </summary>
        /// <param name="xmlSettings">the xml settings.</param>
        /// <param name="errorCollection">A collection of error, length occured during deserialization.</param>
        /// <returns>true if good result of the deserialization, otherwise false.</returns>
        public bool Deserialize(string xmlSettings, out DeserializationErrorCollection errorCollection)
        {
            return Deserialize(xmlSettings, out errorCollection, false);
        }

        /// <summary>
        /// Deserializes the specified XML settings.
        /// </summary>
        /// <param name="xmlSettings">The XML settings.</param>
        /// <param name="errorCollection">A collection of error, length occured during deserialization.</param>
        /// <returns>true if good result of the deserialization, otherwise false.</returns>
        public bool DeserializeAndTruncateOutOfBoundsValues(string xmlSettings, out DeserializationErrorCollection errorCollection)
        {
            return Deserialize(xmlSettings, out errorCollection, true);
        }

        /// <summary>
        /// Deserializes the specified xml config without version check.
        /// </summary>
        /// <param name="xmlConfig">The XML config.</param>
        /// <param name="errorCollection">The error collection.</param>
        /// <returns>good result if true, otherwise false.</returns>
        public bool DeserializeWithoutVersionCheck(string xmlConfig, out DeserializationErrorCollection errorCollection)
        {
            // Skips both the version check and the upgrade, so a file of another version is read
            // as it stands.
            var result = XmlDeserialization.Deserialize(xmlConfig, this, out errorCollection);
            return result;
        }

        /// <summary>
        /// Get the parameters version.
        /// </summary>
        /// <value>The parameters version.</value>
        public int ParametersVersion
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        public string DeviceName
        {
            get;
            private set;
        }

        /// <summary>
        /// Prints as TXT.
        /// </summary>
        /// <returns>string containing all parameters</returns>
        public string PrintAsTxt()
        {
            return PrintAsTxt(TablePrintTxtMode.TextTable);
        }

        /// <summary>
        /// Prints as TXT.
        /// </summary>
        /// <param name="tableMode">The display mode of tables.</param>
        /// <returns>string containing all parameters</returns>
        public string PrintAsTxt(TablePrintTxtMode tableMode)
        {
            // All three naming arguments passed to the printer are the device name.
            using (Printer printer = new Printer(new TextPrinterBuilder(tableMode), DeviceName, DeviceName, DeviceName, mModuleType))
            {
                return Print(printer);
            }
        }

        /// <summary>
        /// Prints as XML.
        /// </summary>
        /// <returns>string containing all parameters</returns>
        public string PrintAsXml()
        {
            using (Printer printer = new Printer(new XmlPrinterBuilder(), DeviceName, DeviceName, DeviceName, mModuleType))
            {
                return Print(printer);
            }
        }

        /// <summary>
        /// Prints the audit trail between the specified old parameters.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="oldParameters">The old parameters.</param>
        /// <param name="newParameters">The new parameters.</param>
        /// <returns></returns>
        public string PrintAuditTrailAsTxt<T>(T oldParameters, T newParameters) where T : BaseBusinessObjectContainer
        {
            using (AuditTrailPrinter atPrinter = new AuditTrailPrinter(new TextAuditTrailPrinterBuilder()))
            {
                return PrintAuditTrail<T>(atPrinter, oldParameters, newParameters);
            }
        }

        /// <summary>
        /// Prints the audit trail between the specified old parameters.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="oldParameters">The old parameters.</param>
        /// <param name="newParameters">The new parameters.</param>
        /// <returns></returns>
        public string PrintAuditTrailAsXml<T>(T oldParameters, T newParameters) where T : BaseBusinessObjectContainer
        {
            using (AuditTrailPrinter atPrinter = new AuditTrailPrinter(new XmlAuditTrailPrinterBuilder()))
            {
                return PrintAuditTrail<T>(atPrinter, oldParameters, newParameters);
            }
        }

        /// <summary>
        /// Prints the internal.
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <returns></returns>
        protected virtual string Print(IPrinter printer)
        {
            // Subclasses override this to walk their parameters; the base returns an empty report.
            return "";
        }

        /// <summary>
        /// Prints the audit trail internal.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="printer">The printer.</param>
        /// <param name="oldParameters">The old parameters.</param>
        /// <param name="newParameters">The new parameters.</param>
        /// <returns></returns>
        protected virtual string PrintAuditTrail<T>(IAuditTrailPrinter printer, T oldParameters, T newParameters) where T : BaseBusinessObjectContainer
        {
            return "";
        }

        /// <summary>
        /// Copies the values from.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="from">The retriction his values are copied from.</param>
        /// <returns></returns>
        /// <exception cref="Persistent.Drivers.Utilities.DriversException"></exception>
        public T CopyValuesFrom<T>(T from) where T : BaseBusinessObjectContainer
        {
            DeserializationErrorCollection list;

            // The copy goes through serialization, so it passes the same version and validity
            // checks as loading a file; any failure throws with the collected errors.
            if (!Deserialize(from.Serialize(), out list))
            {
                throw new DriversException(list.BuildRawErrorReport());
            }

            return (T)this;
        }

        /// <summary>
        /// Sets the upgrade path.
        /// </summary>
        /// <param name="upgradePath">The version X class containing the upgrade function.</param>
        protected void SetUpgradePath(params UpgradeToVersionX[] upgradePath)
        {
            mUpdater.AddUpgradePath(upgradePath);
        }
    }
}
