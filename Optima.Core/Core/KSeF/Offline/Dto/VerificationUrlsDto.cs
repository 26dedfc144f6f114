namespace Optima.Core.KSeF.Offline.Dto
{
    /// <summary>
    /// The two links printed on an invoice issued offline: the certificate link (QR code II) and
    /// the invoice link (QR code I). Either may be null when it was never generated.
    /// </summary>
    public class VerificationUrlsDto
    {
        public VerificationUrlsDto(string certificateUrl, string invoiceUrl)
        {
            CertificateUrl = certificateUrl;
            InvoiceUrl = invoiceUrl;
        }

        public string CertificateUrl { get; }

        public string InvoiceUrl { get; }
    }
}
