/*
 * Checks an XmlDocument against a schema given as text and keeps only the first problem found,
 * whether a validation message or an exception. ValidXmlDoc returns true exactly when nothing was
 * recorded, so callers read ValidationError only after a false result.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace JalvaTor.Framework.util.xml
{
    /// <summary>
    /// Checks a document against a schema's text; ValidationError holds the first error.
    /// </summary>
    public class XmlSchemaValidator
    {
        public Exception ValidationError { get; private set; }

        public bool ValidXmlDoc(XmlDocument doc, string targetNamespace, string xsdText)
        {
            // Cleared first so an error from an earlier call on the same validator cannot make
            // this call fail.
            ValidationError = null;
            try
            {
                XmlSchemaSet schemas = new XmlSchemaSet();
                // An empty or null namespace is passed as null, so the schema set uses the
                // targetNamespace written in the schema itself.
                schemas.Add(string.IsNullOrEmpty(targetNamespace) ? null : targetNamespace, XmlReader.Create(new StringReader(xsdText)));
                doc.Schemas = schemas;
                // With a handler given, problems are reported to it instead of thrown, and
                // warnings arrive there as well as errors, so a warning also makes the result
                // false.
                doc.Validate((sender, e) =>
                {
                    if (ValidationError == null)
                    {
                        ValidationError = e.Exception;
                    }
                });
            }
            catch (Exception e)
            {
                // Catches failures outside validation, such as schema text that cannot be read or
                // compiled when it is added to the set.
                ValidationError = e;
            }
            return ValidationError == null;
        }
    }
}
