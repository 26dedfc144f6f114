/*
 * Extends the KSeF invoice mapper for DbInvoiceDto inputs with access to invoice records by id. It
 * can update KSeF status after sending, after a UPO is received, or after UPO retrieval fails. It
 * also reads stored KSeF metadata, saves verification URLs together with the invoice XML bytes,
 * reads the URLs back, and reads the stored invoice XML.
 */
using KSeFConnector.Entity.Enums;
using Optima.Core.KSeF.Exports.Dto;
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Exports.Mappers
{
    public interface IKSeFDbInvoiceHandler : Abstractions.IKSeFInvoiceMapper<DbInvoiceDto>
    {
        Task UpdateInvoiceStatus(
            KSeFInvoiceMetadata ksefInvoiceMetadata,
            ConnectionMode connectionMode,
            string ksefNumber,
            string ksefStatus);

        Task UpdateInvoiceStatusAfterUpo(InvoiceUpoStatusUpdateDto dto);

        Task UpdateInvoiceStatusAfterFailedUpo(int invoiceId, string ksefStatus);

        Task<KSeFInvoiceMetadata> GetInvoiceKsefData(int invoiceId);

        Task SaveVerificationUrls(int invoiceId, string certificateUrl, string invoiceUrl, byte[] invoiceXmlBytes);

        Task<Offline.Dto.VerificationUrlsDto> GetVerificationUrls(int invoiceId);

        Task<byte[]> GetInvoiceXml(int invoiceId);
    }
}
