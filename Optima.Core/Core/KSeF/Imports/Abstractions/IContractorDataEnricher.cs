/*
 * Asynchronously enriches a full invoice DTO or a metadata DTO, returning a DTO of the same type.
 */
using System.Threading.Tasks;
using Optima.Core.KSeF.Imports.Dto;

namespace Optima.Core.KSeF.Imports.Abstractions;

public interface IContractorDataEnricher
{
    Task<KSeFInvoiceDto> EnrichAsync(KSeFInvoiceDto invoice);
    Task<KSeFInvoiceMetadataDto> EnrichAsync(KSeFInvoiceMetadataDto invoice);
}
