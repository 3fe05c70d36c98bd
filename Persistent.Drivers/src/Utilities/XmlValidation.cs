using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Persistent.Drivers.Utilities.resources;

namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// Class used for XSD validations of Xml documents
    /// </summary>
    public class XmlValidation
    {
        /// <summary>
        /// Gets occurred errors 
        /// </summary>
        public string Errors { get { return mErrors; } }

        /// <summary>
        /// member gets occurred errors 
        /// </summary>
        private string mErrors;

        /// <summary>
        /// Proceed the validation
        /// </summary>
        /// <param name="sender">The sender of the message</param>
        /// <param name="e">Occurred message</param>
        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Warnings are appended too, because this handler records every message whatever its
            // severity.
            AppendError(e.Message);
        }

        /// <summary>
        /// Store the occurred error
        /// </summary>
        /// <param name="error">Occurred error</param>
        private void AppendError(string error)
        {
            if (!string.IsNullOrEmpty(mErrors))
            {
                // Messages are separated by newlines, with none added before the first one.
                mErrors += Environment.NewLine;
            }
            mErrors += error;
        }

        /// <summary>
        /// Checks if a XmlDocument is valid, in accordance with specified schema.
        /// </summary>
        /// <param name="xmlDocument">xmlDocument to check</param>
        /// <param name="xsdValue">The schema used for validation</param>
        /// <returns>True if it's valid, false otherwise</returns>
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", MessageId = "System.Xml.XmlNode")]
        public bool IsValid(XmlDocument xmlDocument, string xsdValue)
        {
            // Cleared first so errors from a previous validation on the same instance don't make
            // this one fail.
            mErrors = string.Empty;

            XmlSchemaSet schemaSet = new XmlSchemaSet();
            using(StringReader xsdContent = new StringReader(xsdValue))
            {
                // Passing a null handler to XmlSchema.Read means a malformed schema throws an
                // exception rather than being added to Errors.
                schemaSet.Add(XmlSchema.Read(xsdContent, null));
            }

            // Compiled before it is attached, so errors in the schema surface here, before the
            // document is validated.
            schemaSet.Compile();
            xmlDocument.Schemas = schemaSet;
            // Validation starts at the root element, so the whole document is checked against the
            // set.
            xmlDocument.Validate(ValidationEventHandler, xmlDocument.DocumentElement);

            // Any recorded message, even a warning, makes the result false.
            return string.IsNullOrEmpty(mErrors);
        }

        /// <summary>
        /// Checks if a XmlDocument is valid, in accordance with specified schema.
        /// </summary>
        /// <param name="xmlValue">xmlContent used as XmlDocument to check</param>
        /// <param name="xsdValue">The schema used for validation</param>
        /// <returns>True if it's valid, false otherwise</returns>
        public bool IsValid(string xmlValue, string xsdValue)
        {
            using (StringReader xmlContent = new StringReader(xmlValue))
            {
                XmlDocument xmlDocument = new XmlDocument();
                // A null resolver stops external entities and DTD references from being fetched
                // while the string is loaded.
                xmlDocument.XmlResolver = null;
                // Malformed XML throws here, before validation, instead of returning false.
                xmlDocument.Load(xmlContent);

                mErrors = string.Empty;

                XmlSchemaSet schemaSet = new XmlSchemaSet();
                using (StringReader xsdContent = new StringReader(xsdValue))
                {
                    schemaSet.Add(XmlSchema.Read(xsdContent, null));
                }

                schemaSet.Compile();
                xmlDocument.Schemas = schemaSet;
                xmlDocument.Validate(ValidationEventHandler, xmlDocument.DocumentElement);

                // Same rule as the document overload: any collected message means invalid.
                return string.IsNullOrEmpty(mErrors);
            }
        }
    }
}
