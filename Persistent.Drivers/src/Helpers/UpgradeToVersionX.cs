using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Helpers
{
    /// <summary>
    /// One step of a business object's upgrade path: brings the serialized XML up by one version.
    /// </summary>
    /// <param name="deserialization">The deserialized document to upgrade.</param>
    public delegate void UpgradeToVersionX(XmlDeserialization deserialization);
}
