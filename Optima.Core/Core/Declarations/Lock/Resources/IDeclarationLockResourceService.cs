/*
 * Exposes three resource wrappers for declaration locking, split into information, error and
 * warning groups.
 */
namespace Optima.Core.Declarations.Lock.Resources
{
    public interface IDeclarationLockResourceService
    {
        DeclarationLockInformationResourceWrapper Info { get; }
        DeclarationLockErrorResourceWrapper Error { get; }
        DeclarationLockWarningResourceWrapper Warning { get; }
    }
}
