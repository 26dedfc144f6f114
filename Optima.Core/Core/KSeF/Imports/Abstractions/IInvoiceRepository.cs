/*
 * Asynchronously adds or updates an invoice DTO, returning a nullable integer.
 */
using System.Threading.Tasks;
using Optima.Core.KSeF.Imports.Dto;

namespace Optima.Core.KSeF.Imports.Abstractions
{
    public interface IInvoiceRepository
    {
        Task<int?> AddOrUpdateAsync(KSeFInvoiceDto invoice);
    }
}
