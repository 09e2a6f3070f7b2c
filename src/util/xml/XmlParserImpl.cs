/*
 * Turns an XML document into an IcodInfo by reading the first element with each expected tag name
 * anywhere under the root. GetInstance creates one instance on first use and returns that same
 * instance afterwards. A null document or null root returns null. A required element that is
 * missing or empty, a url without exactly one colon, or a number that does not parse throws
 * AppParseException with a message key naming that field.
 */
using System;
using System.Xml;
using JalvaTor.Framework.util.xml;
using JalvaTor.Framework.exception;
using System.Xml.Serialization;
using JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;

namespace JalvaTor.Grain.util.xml {
    class XmlParserImpl:IXmlParser {
        private static XmlParserImpl _instance = null;

        public static IXmlParser GetInstance() {
            if (_instance == null) {
                _instance = new XmlParserImpl();
            }
            return _instance;
        }
        
        public IcodInfo GetIcodInfo(XmlDocument doc) {
            if (doc == null) {
                return null;
            }
            XmlElement root = doc.DocumentElement;
            if (root == null) {
                return null;
            }
            IcodInfo info = new IcodInfo();
            // GetElementsByTagName searches all descendants, not only direct children. Indexing an
            // empty result gives null, which the check below handles.
            XmlElement element = (XmlElement)root.GetElementsByTagName("url")[0];
            if (element == null || string.IsNullOrEmpty(element.InnerText)) {
                throw new AppParseException("error_parse_icod_url");
            }
            string url = element.InnerText;
            string[] hostAndPort = url.Split(':');
            if (hostAndPort.Length == 2) {
                hostAndPort[1] = (hostAndPort[1].EndsWith("/") ? hostAndPort[1].Substring(0, hostAndPort[1].Length - 1) : hostAndPort[1]);
                int port;
                if (!int.TryParse(hostAndPort[1], out port)) {
                    throw new AppParseException("error_parse_icod_url");
                }
                info.serverAddr = hostAndPort[0];
                info.serverPort = port;
            } else {
                throw new AppParseException("error_parse_icod_url");
            }
            element = (XmlElement)root.GetElementsByTagName("belmevelKey")[0];
            if (element == null || string.IsNullOrEmpty(element.InnerText)) {
                throw new AppParseException("error_parse_icod_armkey");
            }
            info.armKey = element.InnerText;
            element = (XmlElement)root.GetElementsByTagName("NumLocale")[0];
            if (element == null || string.IsNullOrEmpty(element.InnerText)) {
                throw new AppParseException("error_parse_icod_numlocale");
            }
            int armNr;
            // int.TryParse with default styles allows surrounding whitespace and a leading sign,
            // so " 12 " gives 12 and "-3" gives -3.
            if (!int.TryParse(element.InnerText, out armNr)) {
                throw new AppParseException("error_parse_icod_numlocale");
            }
            info.armNr = armNr;
            element = (XmlElement)root.GetElementsByTagName("dateEnd")[0];
            if (element == null || string.IsNullOrEmpty(element.InnerText)) {
                throw new AppParseException("error_parse_icod_kend");
            }
            info.keyExpiration = DateUtil.GetDateFromString(element.InnerText);
            element = (XmlElement)root.GetElementsByTagName("belmevelName")[0];
            if (element == null || string.IsNullOrEmpty(element.InnerText)) {
                throw new AppParseException("error_parse_icod_tppname");
            }
            info.belmevelName = element.InnerText;
            element = (XmlElement)root.GetElementsByTagName("belmevelNumber")[0];
            if (element == null || string.IsNullOrEmpty(element.InnerText)) {
                throw new AppParseException("error_parse_icod_tppn");
            }
            int belmevelNr;
            if (!int.TryParse(element.InnerText, out belmevelNr)) {
                throw new AppParseException("error_parse_icod_tppn");
            }
            info.belmevelNr = belmevelNr;
            // sertType comes from the root's ARM attribute rather than from a child element.
            info.sertType = root.Attributes.GetNamedItem("ARM").InnerText;
            // belmevelCity is optional. When it is missing or empty, the field keeps the value
            // IcodInfo gave it, and no exception is thrown.
            element = (XmlElement)root.GetElementsByTagName("belmevelCity")[0];
            if (element != null && !string.IsNullOrEmpty(element.InnerText)) {
                info.belmevelCity = element.InnerText;
            }
            return info;
        }
    }
}
