/*
 * Turns a DriverRequest into an XML string and back through XmlSerializer, which delegates to the
 * request's own WriteXml and ReadXml.
 */
namespace Persistent.Drivers.Utilities
{
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    public static class DriverRequestSerializationHelper
    {
        public static string Serialize(DriverRequest request)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DriverRequest));
            
            // The invariant culture keeps the writer's culture-dependent output independent of the
            // machine's settings.
            using (StringWriter textWriter = new StringWriter(CultureInfo.InvariantCulture))
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(textWriter))
                {
                    serializer.Serialize(xmlWriter, request);
                    // The text is taken after Serialize returns, while both writers are still
                    // open.
                    return textWriter.ToString();
                }
            }
        }

        public static DriverRequest Deserialize(string xmlRequest)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DriverRequest));

            using (StringReader textReader = new StringReader(xmlRequest))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs in the input are skipped, and with no resolver no external resources are
                // fetched during reading.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
                {
                    return (DriverRequest)serializer.Deserialize(xmlReader);
                }
            }
        }
    }
}
