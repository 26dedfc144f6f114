using CDNHlmn;
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Exports
{
    public interface IHaMagExportService
    {
        /// <summary>
        /// Сheck that the document can be sent via KSeF
        /// </summary>
        Task<OptimaResult> CanSendDocument(DokumentHaMag invoice, KsefCheckDocumentOptions options = KsefCheckDocumentOptions.Default);

        /// <summary>
        /// Сheck that the document can be sent via KSeF
        /// </summary>
        Task<OptimaResult> CanSendDocument(int invoiceId, KsefCheckDocumentOptions options = KsefCheckDocumentOptions.Default);

        /// <summary>
        /// Checks if the document is eligible for KSeF based solely on its attributes.
        /// </summary>
        OptimaResult IsDocumentEligibleForKsef(DokumentHaMag invoice, KsefCheckDocumentOptions options = KsefCheckDocumentOptions.Default);
    }
}
