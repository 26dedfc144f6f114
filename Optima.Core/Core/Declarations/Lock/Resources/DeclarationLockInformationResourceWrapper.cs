using Optima.Results.Messages;

namespace Optima.Core.Declarations.Lock.Resources
{
    /// <summary>
    /// Formats the DRA success messages from localized templates; arguments fill placeholders by
    /// position.
    /// </summary>
    public class DeclarationLockInformationResourceWrapper
    {
        public InformationDto DraPrepareSuccess(string period) => new(string.Format(DeclarationLockInformationResources.DraPrepareSuccess, period));

        /// <summary>
        /// Owner name first, then the period.
        /// </summary>
        public InformationDto DraPrepareForOwnerSuccess(string ownerName, string period) => new(string.Format(DeclarationLockInformationResources.DraPrepareForOwnerSuccess, ownerName, period));
    }
}
