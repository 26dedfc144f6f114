using System.Threading.Tasks;
using CDNHlmn;
using KSeFConnector.ApiKsef.Models.Sessions;
using KSeFConnector.Entity;
using Optima.Core.KSeF.Exports.Dto;

namespace Optima.Core.KSeF.Exports
{
    public interface IKSeFExportService
    {
        /// <summary>
        /// Checks the invoice against the KSeF schema before it is sent.
        /// </summary>
        Task<KSeFInvoiceValidationDto> ValidateInvoiceWithKsefSchema(DokumentHaMag invoice);

        /// <summary>
        /// Merges the UPO files from the global (session-level) UPO and invoice-level UPOs into a single XML document.
        /// </summary>
        /// <param name="invoiceId">The ID of the invoice for which to generate the merged UPO.</param>
        /// <returns>A <see cref="KSeFUpoDto"/> containing the raw XML bytes of the merged UPO.</returns>
        Task<KSeFUpoDto> GetUpo(int invoiceId);

        /// <summary>
        /// Looks up the status using metadata saved when the invoice was sent.
        /// </summary>
        Task<SessionInvoice> GetInvoiceStatus(KSeFInvoiceMetadata ksefInvoiceMetadata);

        Task<SendingEnvelope> SendInvoice(DokumentHaMag invoice);

        /// <summary>
        /// Takes an invoice id in place of a loaded document.
        /// </summary>
        Task<SendingEnvelope> SendInvoice(int invoiceId);
    }
}
