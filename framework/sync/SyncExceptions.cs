using System;
using System.Collections.Generic;
using System.Text;
using JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.exception
{
    /// <summary>
    /// A failed synchronisation step; Message is a resource key or the server's text.
    /// </summary>
    public class AppSyncException : AppException
    {
        public AppSyncException(string message) : base(message) { }

        public AppSyncException(string message, Exception inner) : base(message, inner) { }

        public AppSyncException(string message, ErrorMsgSim errorMsg) : base(message)
        {
            ErrorMsg = errorMsg;
        }

        /// <summary>The server's error document, when it sent one.</summary>
        public ErrorMsgSim ErrorMsg { get; private set; }
    }

    /// <summary>
    /// The central database could not be reached at any of its addresses.
    /// </summary>
    public class AppSyncConnectionException : AppSyncException
    {
        public AppSyncConnectionException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// Changes of the central database name certificates the workstation does not have.
    /// </summary>
    public class AppSyncCertificateChangeException : AppSyncException
    {
        public AppSyncCertificateChangeException(string message, IList<CertificateChange> changes) : base(message)
        {
            Changes = changes;
        }

        public IList<CertificateChange> Changes { get; private set; }

        /// <summary>
        /// One line per change not found: blank number, reference number and status.
        /// </summary>
        public StringBuilder GetErrorString()
        {
            StringBuilder text = new StringBuilder();
            foreach (CertificateChange change in Changes)
            {
                text.AppendLine("№ бланка " + change.oldBlankNo + ", рег. № " + change.oldReferenceNo + ", статус " + change.oldStatus);
            }
            return text;
        }
    }

    /// <summary>
    /// The central database refused a certificate; CertificateError holds its errors.
    /// </summary>
    public class AppSyncValidateException : AppSyncException
    {
        public AppSyncValidateException(string message, CertificateError certificateError) : base(message)
        {
            CertificateError = certificateError;
        }

        public CertificateError CertificateError { get; private set; }

        /// <summary>
        /// The message with the server's error texts under it.
        /// </summary>
        public override string Message
        {
            get { string errors = GetErrorString(); return errors.Length == 0 ? base.Message : base.Message + Environment.NewLine + errors; }
        }

        /// <summary>
        /// The server's error texts, one a line.
        /// </summary>
        public string GetErrorString()
        {
            StringBuilder text = new StringBuilder();
            if (CertificateError != null)
            {
                foreach (ErrorMap error in CertificateError.errorMaps)
                {
                    text.AppendLine(error.errorMsg);
                }
            }
            return text.ToString().TrimEnd();
        }
    }
}
