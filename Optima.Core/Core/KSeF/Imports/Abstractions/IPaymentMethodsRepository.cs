/*
 * Resolves a nullable payment form id either from a nullable KSeF id or from a name.
 */
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Imports.Abstractions
{
    public interface IPaymentMethodsRepository
    {
        Task<int?> GetPaymentFormIdByKsefIdAsync(int? ksefId);
        Task<int?> GetPaymentFormIdByNameAsync(string name);
    }
}
