using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace JalvaTor.Framework.util.xml.PojoClasses
{
    /// <summary>
    /// An address of the central database: &lt;cdb proto="http" host="…" port="…" path="…"/&gt;.
    /// </summary>
    [XmlRoot("cdb")]
    public class ProtoCfgInfo
    {
        [XmlAttribute]
        public string proto;
        [XmlAttribute]
        public string host;
        [XmlAttribute]
        public int port;
        /// <summary>Optional folder the steps lie under.</summary>
        [XmlAttribute]
        public string path;
    }

    /// <summary>
    /// The answer to hello: messages for the log and the addresses of the next steps.
    /// </summary>
    [XmlRoot("hello")]
    public class HelloResponseInfo
    {
        [XmlElement("msg")]
        public List<string> msgList = new List<string>();
        [XmlElement("cdb")]
        public List<ProtoCfgInfo> cdbCfg = new List<ProtoCfgInfo>();
    }

    /// <summary>
    /// The answer to version: the program's installer and the reference files, each with its version.
    /// </summary>
    [XmlRoot("versions")]
    public class VersionResponse
    {
        [XmlElement("program")]
        public FileVersion program;
        [XmlElement("file")]
        public List<FileVersion> fileList = new List<FileVersion>();

        /// <summary>
        /// The program's installer; an empty FileVersion when the answer names none.
        /// </summary>
        public FileVersion GetArmFileVersion()
        {
            return program ?? new FileVersion();
        }
    }

    /// <summary>
    /// One change of a certificate made in the central database.
    /// </summary>
    public class CertificateChange
    {
        [XmlAttribute]
        public int id;
        [XmlAttribute]
        public int oldBlankNo;
        [XmlAttribute]
        public string oldReferenceNo;
        [XmlAttribute]
        public int oldStatus;
        [XmlAttribute]
        public int newBlankNo;
        [XmlAttribute]
        public string newReferenceNo;
        [XmlAttribute]
        public int newStatus;
    }

    /// <summary>
    /// The answer to changes: the certificate changes since the last known one, the id of the
    /// newest, and the day before which the workstation deletes its certificates.
    /// </summary>
    [XmlRoot("changes")]
    public class CertificateChanges
    {
        /// <summary>dd.MM.yyyy or yyyy-MM-dd; none means nothing is deleted.</summary>
        [XmlAttribute("date")]
        public string dateText;
        [XmlAttribute]
        public int lastChangeId;
        [XmlElement("change")]
        public List<CertificateChange> certificateList = new List<CertificateChange>();

        [XmlIgnore]
        public DateTime date
        {
            get { return string.IsNullOrEmpty(dateText) ? DateTime.MinValue : DateUtil.GetDateFromString(dateText); }
        }
    }

    /// <summary>
    /// The answer to save: the package's status, its own errors, and an entry per certificate.
    /// </summary>
    [XmlRoot("saveResponse")]
    public class SaveCertificate
    {
        [XmlAttribute]
        public int status;
        [XmlElement("error")]
        public List<string> errors = new List<string>();
        [XmlElement("certificate")]
        public List<CertificateError> errorList = new List<CertificateError>();

        /// <summary>
        /// Every error text, one a line.
        /// </summary>
        [XmlIgnore]
        public string GetErrorString
        {
            get { return ErrorText(null); }
        }

        /// <summary>
        /// The package's errors and those of that blank number (compared as a number).
        /// </summary>
        public string GetErrorStringByBlankNo(string blankNo)
        {
            return ErrorText(blankNo);
        }

        private string ErrorText(string blankNo)
        {
            StringBuilder text = new StringBuilder();
            foreach (string error in errors)
            {
                text.AppendLine(error);
            }
            foreach (CertificateError certificate in errorList)
            {
                if (blankNo != null && !SameBlankNo(blankNo, certificate.blankNr))
                {
                    continue;
                }
                foreach (ErrorMap error in certificate.errorMaps)
                {
                    text.AppendLine("№ " + certificate.blankNr + ": " + error.errorMsg);
                }
            }
            return text.Length == 0 ? "error_sync_##_postcertbadresponse" : text.ToString().TrimEnd();
        }

        private static bool SameBlankNo(string a, string b)
        {
            int x, y;
            return int.TryParse(a, out x) && int.TryParse(b, out y) ? x == y : a == b;
        }
    }

    /// <summary>
    /// An error document of the central database: &lt;error code="…"&gt;text&lt;/error&gt;.
    /// </summary>
    [XmlRoot("error")]
    public class ErrorMsgSim
    {
        [XmlAttribute]
        public string code;
        [XmlText]
        public string message;

        public override string ToString()
        {
            return string.IsNullOrEmpty(code) ? message : code + ": " + message;
        }
    }
}
