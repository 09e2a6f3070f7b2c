namespace JalvaTor.Framework.util.enumeration
{
    /// <summary>
    /// The kind of certificate a workstation program issues.
    /// </summary>
    public enum CertificateType
    {
        NA,
        GRAIN
    }

    public static class ExtentionCertificateType
    {
        /// <summary>
        /// The type's name as the i.cod file and the central database write it.
        /// </summary>
        public static string GetType4Sync(CertificateType type)
        {
            return type.ToString();
        }
    }
}
