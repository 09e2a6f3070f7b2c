using System;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.Forms.events
{
    /// <summary>
    /// The SIM project downloaded from the central database, as a certificate.
    /// </summary>
    public class SimDownloadDocumentEventArgs : EventArgs
    {
        public SimDownloadDocumentEventArgs(Certificate document)
        {
            Document = document;
        }

        public Certificate Document { get; private set; }
    }
}
