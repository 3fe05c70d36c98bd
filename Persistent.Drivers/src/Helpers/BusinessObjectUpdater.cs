using Persistent.Drivers.Parameters;
using Persistent.Drivers.Parameters.Exceptions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Persistent.Drivers.Helpers
{
    /// <summary>
    /// The updater used to update a version X business object to version Y.
    /// </summary>
    public class BusinessObjectUpdater
    {
        private readonly List<UpgradeToVersionX> mUpgradePath;
        private XmlDeserialization mDeserialization;
        private BaseBusinessObjectContainer mBusinessObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObjectUpdater"/> class.
        /// </summary>
        /// <param name="businessObject">The business object to update.</param>
        public BusinessObjectUpdater(BaseBusinessObjectContainer businessObject)
        {
            mBusinessObject = businessObject;
            // The initial capacity is only a sizing hint; the list starts empty until
            // AddUpgradePath fills it.
            mUpgradePath = new List<UpgradeToVersionX>(businessObject.ParametersVersion);
        }

        /// <summary>
        /// Upgrades the XML representing a business object from a inital version to the final version.
        /// </summary>
        /// <param name="deserialization">The deserialization interface from which the upgrade is performed.</param>
        /// <param name="fromVersion">The initial version to upgrade from.</param>
        /// <param name="errorString">string describing the error of upgrade.</param>
        /// <returns>true if upgrade is successful, otherwise false.</returns>
        public bool Upgrade(XmlDeserialization deserialization, int fromVersion, out string errorString)
        {
            // Needs one step per version gap, e.g. version 4 needs at least 3 steps, otherwise
            // nothing is upgraded.
            if (mUpgradePath.Count < mBusinessObject.ParametersVersion - 1)
            {
                errorString = string.Format(CultureInfo.CurrentCulture, Resources.i18n.InvalidXmlVersion, deserialization.DriverParametersVersion, mBusinessObject.ParametersVersion);
                return false;
            }

            mDeserialization = deserialization;

            try
            {
                // Steps run in sequence from the stored version, e.g. from 2 to 4 run steps 2 and
                // 3 (indices 1 and 2). A stored version below 1 would use a negative index.
                for (int version = fromVersion; version < mBusinessObject.ParametersVersion; version++)
                {
                    mUpgradePath[version - 1]((deserialization));
                }
            }
            catch (ElementNotFoundInSerializedXmlException e)
            {
                errorString = e.Message;
                return false;
            }

            errorString = null;
            return true;
        }

        /// <summary>
        /// Add In the business object upgrade path a list of method responding to a version upgrade.
        /// </summary>
        /// <param name="upgradePath">A list of function responding to a version upgrade.</param>
        public void AddUpgradePath(params UpgradeToVersionX[] upgradePath)
        {
            // Appends in the given order, so calling this more than once extends the path rather
            // than replacing it.
            for (int i = 0; i < upgradePath.Length; i++)
            {
                mUpgradePath.Add(upgradePath[i]);
            }
        }
    }
}
