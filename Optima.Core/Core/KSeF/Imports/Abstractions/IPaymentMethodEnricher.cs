/*
 * Asynchronously enriches an invoice DTO and returns a DTO of the same type.
 */
using System.Threading.Tasks;
using Optima.Core.KSeF.Imports.Dto;

namespace Optima.Core.KSeF.Imports.Abstractions;

public interface IPaymentMethodEnricher
{
    Task<KSeFInvoiceDto> EnrichAsync(KSeFInvoiceDto invoice);
}
