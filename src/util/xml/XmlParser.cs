/*
 * Turns XML text into model objects. ParseFcod, ParseEcod and ParseAcod let the framework parser
 * pre-parse the text against a named schema, then read the attributes of each ROWDATA/ROW element
 * into one object per row. ParseSimProject, ParseCertificatePackage and ParseValidateCertificate
 * load the document themselves, fetch the schema through XsdSchemaManager and validate against it.
 * They then map row or root elements with XmlSerializer and read dates by hand through GetDate. In
 * those three methods, a failed load, schema lookup or validation throws AppParseException.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using JalvaTor.Grain.models;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util.xml;
using JalvaTor.Framework.util;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Grain.manager;

namespace JalvaTor.Grain.util.xml
{
    public class XmlParser : AbstractXmlParser
    {
        #region Initialize

        /// <summary>
        /// Must run before GetInstance is used, since GetInstance only casts the shared Instance to
        /// this class.
        /// </summary>
        public static void Init()
        {
            Instance = new XmlParser();
        }


        protected static XmlParser GetInstance()
        {
            return (XmlParser)Instance;
        }


        #endregion

        #region implement interface IXmlParser

        override public IXmlParser GetXmlParser()
        {
            return XmlParserImpl.GetInstance();
        }

        /// <summary>
        /// Returns null when pre-parsing yields no document or root. Otherwise it returns one Fcod
        /// per row in document order, and an empty list when there are no rows.
        /// </summary>
        public static IList<Fcod> ParseFcod(string content, string schema)
        {
            XmlDocument doc = JalvaTor.Framework.util.xml.XmlParser.Instance.PreParse(content, schema);
            return GetFcod(doc);
        }

        private static IList<Fcod> GetFcod(XmlDocument doc)
        {
            if (doc == null)
            {
                return null;
            }

            XmlElement root = doc.DocumentElement;

            if (root == null)
            {
                return null;
            }

            // Rows are found at any depth, so a ROWDATA element nested anywhere under the root
            // counts, and each ROW must be its direct child.
            XmlNodeList rows = root.SelectNodes("descendant::ROWDATA/ROW");

            if (rows == null)
            {
                return null;
            }

            IList<Fcod> list = new List<Fcod>();
            Fcod fcod;

            foreach (XmlElement element in rows)
            {
                fcod = new Fcod();

                try
                {
                    // A missing or non-numeric part attribute makes GetNamedItem or uint.Parse
                    // throw, and the row then gets Type 2 instead of being dropped.
                    fcod.Type = uint.Parse(element.Attributes.GetNamedItem("part").InnerText);
                }
                catch (Exception)
                {
                    fcod.Type = 2;
                }

                // Unlike part, a missing code or en attribute is not caught: GetNamedItem returns
                // null and reading InnerText throws, which ends the whole parse.
                fcod.Code = element.Attributes.GetNamedItem("code").InnerText;
                fcod.Description = element.Attributes.GetNamedItem("en").InnerText;

                list.Add(fcod);
            }

            return list;
        }


        /// <summary>
        /// Same flow as ParseFcod, reading code and en into Ecod.
        /// </summary>
        public static IList<Ecod> ParseEcod(string content, string schema)
        {
            XmlDocument doc = JalvaTor.Framework.util.xml.XmlParser.Instance.PreParse(content, schema);
            return GetEcod(doc);
        }

        private static IList<Ecod> GetEcod(XmlDocument doc)
        {
            if (doc == null)
            {
                return null;
            }

            XmlElement root = doc.DocumentElement;

            if (root == null)
            {
                return null;
            }


            XmlNodeList rows = root.SelectNodes("descendant::ROWDATA/ROW");

            if (rows == null)
            {
                return null;
            }

            IList<Ecod> list = new List<Ecod>();
            Ecod ecod;

            foreach (XmlElement element in rows)
            {
                ecod = new Ecod();

                try
                {
                    // Code falls back to 0 when the attribute is missing or not an integer, so
                    // "abc" and "0" give the same Ecod code.
                    ecod.Code = int.Parse(element.Attributes.GetNamedItem("code").InnerText);
                }
                catch (Exception)
                {
                    ecod.Code = 0;
                }


                ecod.Title = element.Attributes.GetNamedItem("en").InnerText;

                list.Add(ecod);
            }

            return list;
        }


        /// <summary>
        /// Same flow as ParseFcod; here the alpha attribute is kept as a string, with no fallback
        /// when it is missing.
        /// </summary>
        public static IList<Acod> ParseAcod(string content, string schema)
        {
            XmlDocument doc = JalvaTor.Framework.util.xml.XmlParser.Instance.PreParse(content, schema);
            return GetAcod(doc);
        }

        private static IList<Acod> GetAcod(XmlDocument doc)
        {
            if (doc == null)
            {
                return null;
            }

            XmlElement root = doc.DocumentElement;

            if (root == null)
            {
                return null;
            }


            XmlNodeList rows = root.SelectNodes("descendant::ROWDATA/ROW");

            if (rows == null)
            {
                return null;
            }

            IList<Acod> list = new List<Acod>();
            Acod acod;

            foreach (XmlElement element in rows)
            {
                acod = new Acod();

                acod.Code = element.Attributes.GetNamedItem("alpha").InnerText;
                acod.Title = element.Attributes.GetNamedItem("en").InnerText;

                list.Add(acod);
            }

            return list;
        }

        /// <summary>
        /// Validates the text and returns a Certificate built from the first row element found at
        /// any depth. A document without a row returns null, and any later row is ignored.
        /// </summary>
        public static Certificate ParseSimProject(string content, string schema)
        {
            XmlDocument doc = Framework.util.xml.XmlParser.Instance.LoadXml(content);

            if (doc == null)
            {
                throw new AppParseException("error_readingXml_" + schema);
            }

            IXsdSchemaManager manager = new XsdSchemaManager();
            Framework.model.XsdSchema xsd = manager.GetXsdSchemaByFileName(schema);
            if (xsd == null)
            {
                throw new AppParseException("error_loading_xsd_" + schema);
            }

            string xsdDoc = xsd.DecryptedContent;

            // The schema is loaded here only to confirm it is well-formed XML; the validator
            // receives the schema text itself.
            XmlDocument xsdDocument = JalvaTor.Framework.util.xml.XmlParser.Instance.LoadXml(xsdDoc);
            if (xsdDocument == null)
            {
                throw new AppParseException("error_readingXml_" + schema);
            }

            XmlSchemaValidator validator = new XmlSchemaValidator();
            bool valid = validator.ValidXmlDoc(doc, "", xsdDoc);
            if (!valid)
            {
                throw new AppParseException("error_schema_validate_" + schema);
            }

            XmlElement root = doc.DocumentElement;

            if (root == null)
            {
                throw new AppParseException("error_parsing_simproject_cantfindroot");
            }

            XmlNode rowNode = root.SelectSingleNode("descendant::row");
            if (rowNode == null)
            {
                return null;
            }

            Certificate cert;

            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(Certificate));
                // The row is re-read through its own reader so the serializer sees the row element
                // as the document root.
                XmlElement rowElement = (XmlElement)rowNode;
                XmlReader reader = XmlReader.Create(new StringReader(rowElement.OuterXml));
                cert = (Certificate)ser.Deserialize(reader);

                // Dates are not mapped by the serializer and are read from the attributes. A
                // missing created or modified date becomes DateTime.MinValue; a missing issued
                // date becomes the current time.
                cert.Created = GetDate(rowElement, "created") ?? DateTime.MinValue;
                cert.Modified = GetDate(rowElement, "modified") ?? DateTime.MinValue;
                cert.Issued = GetDate(rowElement, "issued") ?? DateTime.Now;
            }
            catch (Exception ex)
            {
                throw new AppParseException("error_parsing_simproject", ex);
            }

            return cert;
        }


        /// <summary>
        /// Reads the zip file with the Arm's key, validates it, and collects every row as a
        /// Certificate linked to that Arm. The lastKnownChange value of the first arm element is
        /// stored when present, and rows that fail to map stop the whole package with
        /// error_parsing_certificatePackage.
        /// </summary>
        public static PojoClasses.CertificatePackage ParseCertificatePackage(string filePath, Arm arm, string schema)
        {
            PojoClasses.CertificatePackage certPackage = new PojoClasses.CertificatePackage();

            XmlDocument doc = Framework.util.xml.XmlParser.Instance.LoadXmlFromDecrypteZipFile(filePath, arm.ArmIcod.IcodInfo.armKey);
            if (doc == null)
            {
                throw new AppParseException("error_readingXml_" + schema);
            }

            IXsdSchemaManager manager = new XsdSchemaManager();
            Framework.model.XsdSchema xsd = manager.GetXsdSchemaByFileName(schema);
            if (xsd == null)
            {
                throw new AppParseException("error_loading_xsd_" + schema);
            }

            string xsdDoc = xsd.DecryptedContent;

            XmlDocument xsdDocument = Framework.util.xml.XmlParser.Instance.LoadXml(xsdDoc);
            if (xsdDocument == null)
            {
                throw new AppParseException("error_readingXml_" + schema);
            }
            XmlSchemaValidator validator = new XmlSchemaValidator();
            bool valid = validator.ValidXmlDoc(doc, "", xsdDoc);
            if (!valid)
            {
                throw new AppParseException("error_schema_validate_" + schema, validator.ValidationError);
            }


            XmlElement root = doc.DocumentElement;

            if (root == null)
            {
                throw new AppParseException("error_parsing_certificatePackage_cantfindroot");
            }

            XmlNode armNode = root.SelectSingleNode("descendant::arm");
            if (armNode != null)
            {
                try
                {
                    // A missing attribute makes GetNamedItem return null, so InnerText throws
                    // NullReferenceException and the value becomes 0. An empty value leaves the
                    // default, and a non-numeric value raises the cantfindattribute error.
                    string lastKnownChange = armNode.Attributes.GetNamedItem("lastKnownChange").InnerText;
                    if (!string.IsNullOrEmpty(lastKnownChange))
                    {
                        certPackage.lastKnownChange = int.Parse(lastKnownChange);
                    }

                }
                catch (NullReferenceException)
                {
                    certPackage.lastKnownChange = 0;
                }
                catch (Exception ex)
                {
                    throw new AppParseException("error_parsing_certificatePackage_cantfindattribute_lastknownchange", ex);
                }

            }

            // When nothing matches, the package is returned with only lastKnownChange set.
            XmlNodeList nodeList = root.SelectNodes("descendant::row");

            if (nodeList == null)
            {
                return certPackage;
            }

            // One serializer is built and reused for every row.
            XmlSerializer ser = new XmlSerializer(typeof(Certificate));



            foreach (XmlElement row in nodeList)
            {
                try
                {
                    XmlReader reader = XmlReader.Create(new StringReader(row.OuterXml));
                    Certificate certificate = (Certificate)ser.Deserialize(reader);

                    certificate.Created = GetDate(row, "created") ?? DateTime.MinValue;
                    // Unlike ParseSimProject, an empty modified or actDate stays null, while an
                    // empty issued date becomes DateTime.MinValue rather than the current time.
                    certificate.Modified = GetDate(row, "modified");
                    certificate.Issued = GetDate(row, "issued") ?? DateTime.MinValue;
                    certificate.ActDate = GetDate(row, "actDate");
                    certificate.Arm = arm;

                    certPackage.certificates.Add(certificate);
                }
                catch (Exception ex)
                {
                    throw new AppParseException("error_parsing_certificatePackage", ex);
                }
            }

            return certPackage;
        }

        /// <summary>
        /// A date attribute as the certificate writes it (dd.MM.yyyy); null when it is missing or
        /// empty (an unset date is written empty).
        /// </summary>
        private static DateTime? GetDate(XmlElement element, string name)
        {
            // GetAttribute returns an empty string for a missing attribute, so missing and blank
            // values, such as "  ", both give null instead of a parse attempt.
            string text = element.GetAttribute(name);
            return text.Trim().Length == 0 ? (DateTime?)null : DateUtil.GetDateFromString(text);
        }

        /// <summary>
        /// Validates a response and deserializes the root's content into a ValidateCertificate,
        /// then appends one ErrorMap for each error element under the first certificate element.
        /// Serializer failures here are not wrapped in AppParseException.
        /// </summary>
        public static PojoClasses.ValidateCertificate ParseValidateCertificate(string content, string schema)
        {
            XmlDocument doc = Framework.util.xml.XmlParser.Instance.LoadXml(content);

            if (doc == null)
            {
                throw new AppParseException("error_readingXml_" + schema);
            }

            IXsdSchemaManager manager = new XsdSchemaManager();
            Framework.model.XsdSchema xsd = manager.GetXsdSchemaByFileName(schema);
            if (xsd == null)
            {
                throw new AppParseException("error_loading_xsd_" + schema);
            }

            string xsdDoc = xsd.DecryptedContent;

            XmlDocument xsdDocument = Framework.util.xml.XmlParser.Instance.LoadXml(xsdDoc);
            if (xsdDocument == null)
            {
                throw new AppParseException("error_readingXml_" + schema);
            }
            XmlSchemaValidator validator = new XmlSchemaValidator();
            bool valid = validator.ValidXmlDoc(doc, "", xsdDoc);
            if (!valid)
            {
                throw new AppParseException("error_schema_validate_" + schema);
            }

            XmlElement root = doc.DocumentElement;

            if (root == null)
            {
                throw new AppParseException("error_parsing_validate_cantfindroot");
            }

            XmlSerializer ser = new XmlSerializer(typeof(PojoClasses.ValidateCertificate));
            // InnerXml drops the root element, so the serializer's root is the first element
            // inside it.
            XmlReader reader = XmlReader.Create(new StringReader(root.InnerXml));
            PojoClasses.ValidateCertificate validateResult = (PojoClasses.ValidateCertificate)ser.Deserialize(reader);

            XmlNode certNode = root.SelectSingleNode("descendant::certificate");
            if (certNode != null)
            {
                XmlNodeList errors = certNode.SelectNodes("descendant::error");
                if (errors != null && errors.Count > 0)
                {
                    foreach (XmlElement error in errors)
                    {
                        if (error != null)
                        {
                            // Each error is deserialized on its own, and its text becomes
                            // errorMsg, giving one ErrorMap per error element in document order.
                            XmlSerializer errorSer = new XmlSerializer(typeof(ErrorMap));
                            XmlReader errorReader = XmlReader.Create(new StringReader(error.OuterXml));
                            ErrorMap errorMap = (ErrorMap)errorSer.Deserialize(errorReader);
                            if (errorMap != null)
                            {
                                errorMap.errorMsg = error.InnerText;
                                validateResult.errorMaps.Add(errorMap);
                            }
                        }
                    }
                }
            }


            return validateResult;
        }

        #endregion

    }
}
