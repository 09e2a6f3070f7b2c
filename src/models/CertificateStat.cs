namespace JalvaTor.Grain.models
{
    /// <summary>
    /// Statistics of issued certificates over a period: how many, and how many goods rows.
    /// </summary>
    public class CertificateStat
    {
        public int CertificateCount { get; set; }
        public int ItemCount { get; set; }
    }
}
