/*
 * Updates an invoice's verification URL by its integer id and returns a Result.
 */
using System.Threading.Tasks;
using Optima.Results;

namespace Optima.Core.KSeF.Offline
{
    public interface IKSeFOfflineService
    {
        Task<Result> UpdateInvoiceVerificationUrl(int invoiceId);
    }
}
