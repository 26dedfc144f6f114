using CDNDeklaracje;
using Optima.Results.Messages;

namespace Optima.Core.Declarations.Lock.Resources
{
    /// <summary>
    /// Both messages fill the resource format with the declaration group name first, then the
    /// period.
    /// </summary>
    public class DeclarationLockWarningResourceWrapper
    {
        public WarningDto DraAlreadyLocked(TypDeklarEnum type, string period) => new(string.Format(DeclarationLockWarningResources.DraAlreadyLocked, type.GetDeclarationGroupName(), period));

        public WarningDto DraAlreadyPreparedToSend(TypDeklarEnum type, string period) => new(string.Format(DeclarationLockWarningResources.DraAlreadyPreparedToSend, type.GetDeclarationGroupName(), period));
    }
}
