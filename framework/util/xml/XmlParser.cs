using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.util.xml
{
    /// <summary>
    /// Reads the identity file's XML into IcodInfo.
    /// </summary>
    public interface IXmlParser
    {
        IcodInfo GetIcodInfo(XmlDocument doc);
    }

    /// <summary>
    /// Loads XML and checks it against the stored schemas. The program sets Instance to its own
    /// parser, which gives the IXmlParser of its files.
    /// </summary>
    public abstract class AbstractXmlParser
    {
        public static AbstractXmlParser Instance { get; protected set; }

        public abstract IXmlParser GetXmlParser();

        /// <summary>
        /// The document, or null when the text is not XML.
        /// </summary>
        public XmlDocument LoadXml(string text)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(text);
                return doc;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads the text and checks it against the stored schema of that file name.
        /// </summary>
        public XmlDocument PreParse(string content, string schemaFileName)
        {
            XmlDocument doc = LoadXml(content);
            if (doc == null)
            {
                throw new AppParseException("error_readingXml_" + schemaFileName);
            }
            XsdSchema xsd = new XsdSchemaManager().GetXsdSchemaByFileName(schemaFileName);
            if (xsd == null)
            {
                throw new AppParseException("error_loading_xsd_" + schemaFileName);
            }
            XmlSchemaValidator validator = new XmlSchemaValidator();
            if (!validator.ValidXmlDoc(doc, "", xsd.DecryptedContent))
            {
                throw new AppParseException("error_schema_validate_" + schemaFileName, validator.ValidationError);
            }
            return doc;
        }

        /// <summary>
        /// Decrypts the file with the key, and loads the XML of the first file of the zip inside;
        /// null when that fails.
        /// </summary>
        public XmlDocument LoadXmlFromDecrypteZipFile(string filePath, string key)
        {
            try
            {
                byte[] data = AESDecryptor.Decrypt(File.ReadAllBytes(filePath), key);
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                using (StreamReader reader = new StreamReader(zip.Entries[0].Open()))
                {
                    return LoadXml(reader.ReadToEnd());
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Access to the parser the program has set.
    /// </summary>
    public static class XmlParser
    {
        public static AbstractXmlParser Instance
        {
            get { return AbstractXmlParser.Instance; }
        }
    }
}
