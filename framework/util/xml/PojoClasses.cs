using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTor.Framework.util.xml.PojoClasses
{
    /// <summary>
    /// What a workstation's identity file (i.cod) holds.
    /// </summary>
    public class IcodInfo
    {
        public string serverAddr;
        public int serverPort;
        public string armKey;
        public int armNr;
        public DateTime keyExpiration;
        public string belmevelName;
        public int belmevelNr;
        public string sertType;
        public string belmevelCity;
    }

    /// <summary>
    /// A reference file's name and version, as the central database lists it.
    /// </summary>
    [XmlRoot("file")]
    public class FileVersion
    {
        [XmlAttribute]
        public string name;
        [XmlAttribute]
        public string version;
    }

    /// <summary>
    /// One error the central database found in a certificate.
    /// </summary>
    [XmlRoot("error")]
    public class ErrorMap
    {
        [XmlAttribute]
        public string field;
        [XmlAttribute]
        public string errorMsg;
    }

    /// <summary>
    /// The central database's answer on one certificate: its status and errors.
    /// </summary>
    public class CertificateError
    {
        [XmlAttribute]
        public int status;
        [XmlAttribute]
        public string blankNr;
        [XmlIgnore]
        public List<ErrorMap> errorMaps = new List<ErrorMap>();
    }
}
