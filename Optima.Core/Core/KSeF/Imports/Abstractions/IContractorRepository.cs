/*
 * Asynchronously looks up a contractor DTO by a tax identity string.
 */
using System.Threading.Tasks;
using Optima.Core.KSeF.Imports.Dto;

namespace Optima.Core.KSeF.Imports.Abstractions
{
    public interface IContractorRepository
    {
        Task<ContractorDto> GetByContractorTaxIdentity(string taxIdentity);
    }
}
