/*
 * Builds locking result messages: an information message from both the declaration and its
 * DeclarationInfo, and an error message from the DeclarationInfo alone.
 */
using CDNDeklaracje;
using Optima.Core.Declarations.Lock.Models;
using Optima.Results.Messages;

namespace Optima.Core.Declarations.Lock.Services
{
    public interface IDeclarationLockMessageService
    {
        InformationDto GetSuccessLockingMessage(IDeklaracja2 declaration, DeclarationInfo declarationInfo);
        ErrorDto GetErrorLockingMessage(DeclarationInfo declarationInfo);
    }
}
