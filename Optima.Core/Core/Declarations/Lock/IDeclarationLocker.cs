/*
 * Declares asynchronous locking of the declarations described by a DeclarationInfo for a year and
 * month.
 */
using Optima.Core.Declarations.Lock.Models;
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Lock
{
    public interface IDeclarationLocker
    {
        Task<OptimaResult> LockDeclarations(DeclarationInfo declarationInfo, int year, int month);
    }
}
