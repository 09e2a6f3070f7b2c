using System.Drawing;

namespace JalvaTor.Framework.util.enumeration
{
    /// <summary>
    /// The workflow state of a certificate; the value is the stored STATUS.
    /// </summary>
    public enum CertificateStatus
    {
        NA = 0,
        ISSUED = 7,
        CANCELED = 8,
        CORRUPTED = 9,
        DUPLICATE = 10,
        REPLACED = 11,
        DOCUMENT = 12
    }

    public static class ExtentionCertificateStatus
    {
        public static CertificateStatus GetStatusByValue(int value)
        {
            return System.Enum.IsDefined(typeof(CertificateStatus), value) ? (CertificateStatus)value : CertificateStatus.NA;
        }

        /// <summary>
        /// The colour of a status in the journal.
        /// </summary>
        public static Color GetColor(CertificateStatus status)
        {
            switch (status)
            {
                case CertificateStatus.ISSUED: return Color.Honeydew;
                case CertificateStatus.CANCELED: return Color.MistyRose;
                case CertificateStatus.CORRUPTED: return Color.LightGray;
                case CertificateStatus.DUPLICATE: return Color.LightCyan;
                case CertificateStatus.REPLACED: return Color.LemonChiffon;
                default: return Color.White;
            }
        }
    }
}
