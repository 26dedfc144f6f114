namespace Optima.Core.Declarations.Lock.Resources
{
    /// <summary>
    /// Each wrapper is created once per service instance and reused for every message.
    /// </summary>
    public class DeclarationLockResourceService : IDeclarationLockResourceService
    {
        public DeclarationLockInformationResourceWrapper Info { get; } = new();
        public DeclarationLockErrorResourceWrapper Error { get; } = new();
        public DeclarationLockWarningResourceWrapper Warning { get; } = new();
    }
}
