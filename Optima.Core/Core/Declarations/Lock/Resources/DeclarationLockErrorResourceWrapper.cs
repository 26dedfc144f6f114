namespace Optima.Core.Declarations.Lock.Resources
{
    /// <summary>
    /// The lock errors; the present code reads their texts from DeclarationLockErrorResources.
    /// </summary>
    public class DeclarationLockErrorResourceWrapper
    {
    }
}
