/*
 * Declares preparation of declarations for sending: all declarations of a given year and month
 * asynchronously, or one declaration by id synchronously.
 */
using Optima.Core.Common;
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Dra.Subservices
{
    public interface ISendToZusService
    {
        Task<OptimaResult> PrepareDeclarationsToSend(YearMonth yearMonth);

        OptimaResult PrepareDeclarationToSend(int declarationId);
    }
}
