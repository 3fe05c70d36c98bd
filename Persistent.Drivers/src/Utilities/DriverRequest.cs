/*
 * Carries a request identifier and a string-to-string argument map, and implements
 * IXmlSerializable. XmlSerializer therefore stores it as an identifier element followed by an
 * arguments element of item children, each with a key attribute and the value as text.
 */
namespace Persistent.Drivers.Utilities
{
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class DriverRequest : IXmlSerializable
    {
        public DriverRequest(string identifier)
        {
            Identifier = identifier;
            Arguments = new Dictionary<string, string>();
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. The identifier stays empty until
        /// ReadXml finds one.
        /// </summary>
        public DriverRequest()
            : this(string.Empty)
        {}

        public string Identifier { get; private set; }

        public Dictionary<string, string> Arguments { get; private set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlDocument document = new XmlDocument();
            // Loads the serializer's current element into a DOM so that children are found by name
            // in any order. A missing identifier element keeps the current value.
            document.Load(reader);

            XmlNode identifierNode = document.DocumentElement.SelectSingleNode("identifier");

            if (identifierNode != null)
            {
                Identifier = identifierNode.InnerText;
            }

            XmlNode argumentNode = document.DocumentElement.SelectSingleNode("arguments");

            if (argumentNode != null)
            {
                XmlNodeList listArguments = argumentNode.SelectNodes("item");

                foreach (XmlNode node in listArguments)
                {
                    string key = node.Attributes.GetNamedItem("key").Value;
                    // Entries are added to any already present, and a repeated key throws
                    // ArgumentException from Dictionary.Add.
                    Arguments.Add(key, node.InnerText);
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("identifier", Identifier);
            writer.WriteStartElement("arguments");
            foreach (KeyValuePair<string, string> keyValuePair in Arguments)
            {
                writer.WriteStartElement("item");
                writer.WriteAttributeString("key", keyValuePair.Key);
                writer.WriteString(keyValuePair.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
