/*
 * Declares filtering lock info records against a DeclarationInfo, returning an int array wrapped
 * in an OptimaResult so a failure can be reported as well.
 */
using Optima.Core.Declarations.Lock;
using Optima.Core.Declarations.Lock.Models;
using Optima.Results;

namespace Optima.Core.Declarations.Lock.Services
{
    public interface IDeclarationLockValidationService
    {
        OptimaResult<int[]> FilterOutUnlockableDeclarations(DeclarationInfo declarationInfo, DeclarationLockInfo[] declarationLockInfos);
    }
}
