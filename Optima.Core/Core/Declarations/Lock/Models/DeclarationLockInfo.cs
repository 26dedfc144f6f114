namespace Optima.Core.Declarations.Lock.Models
{
    /// <summary>
    /// One declaration's lock state; the present code only passes it between interfaces, so it holds no members yet.
    /// </summary>
    public class DeclarationLockInfo
    {
    }
}
