/*
 * Declares the data side of locking: reading lock info records for the declarations that match a
 * DeclarationInfo in a year and month, and updating a declaration's process state.
 */
using CDNDeklaracje;
using Optima.Core.Declarations.Lock.Models;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Lock.Services
{
    public interface IDeclarationLockDatabaseService
    {
        Task<DeclarationLockInfo[]> GetDeclarationLockInfo(DeclarationInfo declarationInfo, int year, int month);

        Task UpdateProcessState(IDeklaracja2 declaration);
    }
}
