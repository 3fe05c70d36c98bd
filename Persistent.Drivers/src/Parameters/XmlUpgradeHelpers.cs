using System.Globalization;
using System.Xml;
using Persistent.Drivers.Parameters.Exceptions;

namespace Persistent.Drivers.Parameters
{
    /// <summary>
    /// Defines a set of helper functions that can be use by a custom parameter upgrader class
    /// </summary>
    public static class XmlUpgradeHelpers
    {
        /// <summary>
        /// Build an xpath request to find the path of a container in a deserialized xml file.
        /// </summary>
        /// <param name="container">The container being searched</param>
        /// <returns>A xpath request</returns>
        static string BuildXPathRequestToFindContainer(ContainerParameter container)
        {
            // The path is built from the innermost container out, each step put in front, then the
            // Root step is added at the front.
            ContainerParameter currentParent = container;
            string path = string.Empty;

            while (currentParent != null)
            {
                // For container "B" whose parent is "A":
                // "/Root/Container[@identifier='A']/Container[@identifier='B']".
                path = path.Insert(0, string.Format(CultureInfo.InvariantCulture, "/{0}[@{1}='{2}']", "Container", "identifier", currentParent.Identifier));
                currentParent = currentParent.Parent;
            }

            // The path starts with "/", so XPath resolves it from the document root even though it
            // is run from DocumentElement.
            path = path.Insert(0, string.Format(CultureInfo.InvariantCulture, "/{0}", "Root"));
            return path;
        }

        /// <summary>
        /// Gets a XmlElement corresponding to the container in the serialized data
        /// </summary>
        /// <param name="deserializationObject">The value returned by XmlDeserialization.DeserializeFile() for XmlOldVersionFailedException.VersionException.XmlDeserialization </param>
        /// <param name="parameter">The container</param>
        /// <returns>A XmlElement if the element was found, null if the element was not found</returns>
        static XmlElement GetElementInSerializedXml(XmlDeserialization deserializationObject, ContainerParameter parameter)
        {
            string path = BuildXPathRequestToFindContainer(parameter);
            // SelectSingleNode returns the first match only, so a duplicated identifier resolves
            // to the first one in document order.
            XmlNode xmlElement = deserializationObject.Document.DocumentElement.SelectSingleNode(path);

            return xmlElement as XmlElement;

        }

        /// <summary>
        /// Inserts a parameter along with it's value into a deserialized xml document
        /// </summary>
        /// <param name="deserializationObject">The value returned by XmlDeserialization.DeserializeFile() for XmlOldVersionFailedException.VersionException.XmlDeserialization </param>
        /// <param name="parameter">The parameter that needs to be inserted</param>
        public static void InsertParameter(XmlDeserialization deserializationObject, BaseParameter parameter)
        {
            // The parameter's Parent container is looked up, so the parameter is written as a
            // child of that container's element.
            var xmlElementOfContainer = GetElementInSerializedXml(deserializationObject, parameter.Parent);

            if (xmlElementOfContainer == null)
                throw new ElementNotFoundInSerializedXmlException(parameter.BuildPathOfIdentifiers('/'));
            // The new element is appended as the container's last child, after any nodes already
            // there.
            var visitor = new XmlSerializationVisitor(deserializationObject.Document, xmlElementOfContainer);

            parameter.Accept(visitor);
        }

        /// <summary>
        /// Gets wether a container exists or not in a deserialized document
        /// </summary>
        /// <param name="deserializationObject">The value returned by XmlDeserialization.DeserializeFile() for XmlOldVersionFailedException.VersionException.XmlDeserialization </param>
        /// <param name="containerParameter">The name of the container</param>
        /// <returns>True if the container exists, False if it doesn't</returns>
        public static bool ContainerParameterExists(XmlDeserialization deserializationObject, ContainerParameter containerParameter)
        {
            // A lookup that finds no match, or finds a node that is not an element, counts as not
            // existing.
            return (GetElementInSerializedXml(deserializationObject, containerParameter) != null);
        }

        /// <summary>
        /// Insert an Identifier in an existing list of containers
        /// </summary>
        /// <param name="deserializationObject">The value returned by XmlDeserialization.DeserializeFile() for XmlOldVersionFailedException.VersionException.XmlDeserialization </param>
        /// <param name="xPathToListContainers">Xpath to go to the containers to fill</param>
        /// <param name="parameter">The parameter you want to insert in all the containers that are xpathed by xPathToListContainers</param>
        /// <exception cref="ElementNotFoundInSerializedXmlException"></exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        public static void InsertParameterIntoContainerList(XmlDeserialization deserializationObject, string xPathToListContainers, BaseParameter parameter)
        {
            var xmlListOfContainers = deserializationObject.Document.DocumentElement.SelectNodes(xPathToListContainers);
            // When the XPath matches nothing, the loop below runs zero times and nothing is
            // inserted.
            if (xmlListOfContainers == null)
                throw new ElementNotFoundInSerializedXmlException(parameter.BuildPathOfIdentifiers('/'));

            foreach(XmlNode xmlNode in xmlListOfContainers)
            {
                var item = xmlNode as XmlElement;
                // A match that is not an element, such as an attribute or text node, stops the
                // insert part way: containers handled before it keep the parameter.
                if (item == null)
                     throw new ElementNotFoundInSerializedXmlException(parameter.BuildPathOfIdentifiers('/'));
                var visitor = new XmlSerializationVisitor(deserializationObject.Document, item);
                // The same parameter is written once per matched container, so each gets its own
                // copy of its current value.
                parameter.Accept(visitor);
            }
        }

        /// <summary>
        ///  Reads an old parameter
        /// </summary>
        /// <param name="deserializationObject">The value returned by XmlDeserialization.DeserializeFile() for XmlOldVersionFailedException.VersionException.XmlDeserialization </param>
        /// <param name="xPath">The xpath of the old parameter</param>
        /// <returns>The value of the old parameter</returns>
        /// <exception cref="ElementNotFoundInSerializedXmlException"></exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        public static string ReadOldParameter(XmlDeserialization deserializationObject, string xPath)
        {
            var node = deserializationObject.Document.DocumentElement.SelectSingleNode(xPath);
            if (node == null)
                throw new ElementNotFoundInSerializedXmlException(xPath);
            // InnerText joins all descendant text, so for a container it is the values of its
            // children run together.
            return node.InnerText;
        }

        /// <summary>
        /// Modifies an old parameter
        /// </summary>
        /// <param name="deserializationObject">The value returned by XmlDeserialization.DeserializeFile() for XmlOldVersionFailedException.VersionException.XmlDeserialization </param>
        /// <param name="xPath">The xpath of the old parameter</param>
        /// <param name="value">The value to replace the old parameter</param>
        /// <exception cref="ElementNotFoundInSerializedXmlException"></exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        public static void ModifyOldParameter(XmlDeserialization deserializationObject, string xPath, string value)
        {
            var node = deserializationObject.Document.DocumentElement.SelectSingleNode(xPath);
            if (node == null)
                throw new ElementNotFoundInSerializedXmlException(xPath);
            // Setting InnerText replaces every child node with one text node, so using it on a
            // container removes the nested elements.
            node.InnerText = value;
        }

        /// <summary>
        /// Reads an old parameter and gets the full xml string
        /// </summary>
        /// <param name="deserializationObject">The value returned by XmlDeserialization.DeserializeFile() for XmlOldVersionFailedException.VersionException.XmlDeserialization </param>
        /// <param name="xPath">The xpath of the old parameter</param>
        /// <returns>The value of the old parameter as a string</returns>
        /// <exception cref="ElementNotFoundInSerializedXmlException"></exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        public static string ReadOldParameterFullXml(XmlDeserialization deserializationObject, string xPath)
        {
            var node = deserializationObject.Document.DocumentElement.SelectSingleNode(xPath);
            if (node == null)
                throw new ElementNotFoundInSerializedXmlException(xPath);
            // OuterXml includes the element's own tag and attributes, not only its content.
            return node.OuterXml;
        }

        /// <summary>
        /// Reads an old parameter and gets the xml node
        /// </summary>
        /// <param name="deserializationObject">The value returned by XmlDeserialization.DeserializeFile() for XmlOldVersionFailedException.VersionException.XmlDeserialization </param>
        /// <param name="xPath">The xpath of the old parameter</param>
        /// <returns>The value of the old parameter as an xml node</returns>
        /// <exception cref="ElementNotFoundInSerializedXmlException"></exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", MessageId = "System.Xml.XmlNode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        public static XmlNode ReadOldParameterNode(XmlDeserialization deserializationObject, string xPath)
        {
            var node = deserializationObject.Document.DocumentElement.SelectSingleNode(xPath);
            if (node == null)
                throw new ElementNotFoundInSerializedXmlException(xPath);
            // The returned node is live; editing it changes the deserialized document.
            return node;
        }

        /// <summary>
        /// Replaces an old parameter node by a new parameter node
        /// </summary>
        /// <param name="deserializationObject">The value returned by XmlDeserialization.DeserializeFile() for XmlOldVersionFailedException.VersionException.XmlDeserialization </param>
        /// <param name="newNode">The new node</param>
        /// <param name="oldNode">The old parameterR node to replace</param>
        /// <exception cref="ElementNotFoundInSerializedXmlException"></exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", MessageId = "System.Xml.XmlNode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        public static void ReplaceChild(XmlDeserialization deserializationObject, XmlNode newNode, XmlNode oldNode)
        {
            // If either node is null, nothing happens and nothing is thrown.
            if (newNode != null && oldNode != null)
            {
                // ImportNode makes a deep copy owned by this document, so a node from another
                // document can be inserted; the node passed in is left unchanged.
                var node = deserializationObject.Document.ImportNode(newNode, true);
                // oldNode must have a parent; a detached node makes ParentNode null here.
                oldNode.ParentNode.ReplaceChild(node, oldNode);
            }
        }
    }
}
