/*
 * Turns a parameter tree into an indented UTF-8 XML string. Its Root element carries
 * parameters_version 1 and the given driver_parameters_version, the two attributes that
 * XmlDeserialization checks when reading the string back. XmlSerializationVisitor writes the
 * parameter elements under Root.
 */
using Persistent.Drivers.Parameters.resources;
using Persistent.Drivers.Utilities;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Persistent.Drivers.Parameters
{
    public static class XmlSerialization
    {
        public static string Serialize(BaseParameter parameter, int version)
        {
            XmlDocument doc = new XmlDocument();
            XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.InsertBefore(declaration, doc.DocumentElement);
            XmlElement root = doc.CreateElement("Root");
            doc.AppendChild(root);

            root.SetAttribute("parameters_version", 1.ToString(CultureInfo.InvariantCulture));
            root.SetAttribute("driver_parameters_version", version.ToString(CultureInfo.InvariantCulture));
            XmlSerializationVisitor visitor = new XmlSerializationVisitor(doc, root);
            parameter.Accept(visitor);

            // The document is written into a memory stream and read back as text. Flush has to
            // come first so that every byte reaches the stream, and rewinding to the start lets
            // StreamReader read those bytes and skip the UTF-8 byte order mark it detects.
            using (Stream streamWriter = new MemoryStream())
            using (XmlTextWriter xmlTextWriter = new XmlTextWriter(streamWriter, System.Text.Encoding.UTF8))
            {
                xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
                doc.WriteTo(xmlTextWriter);
                xmlTextWriter.Flush();
                using (TextReader reader = new StreamReader(streamWriter))
                {
                    streamWriter.Seek(0, SeekOrigin.Begin);
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
