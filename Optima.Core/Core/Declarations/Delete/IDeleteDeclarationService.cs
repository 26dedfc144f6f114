/*
 * Declares asynchronous deletion of one declaration by id, taking a cancellation token and
 * returning an OptimaResult.
 */
using Optima.Results;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Delete
{
    public interface IDeleteDeclarationService
    {
        Task<OptimaResult> DeleteDeclaration(int declarationId, CancellationToken cancellationToken);
    }
}
