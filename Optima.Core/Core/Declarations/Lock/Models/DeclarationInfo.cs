namespace Optima.Core.Declarations.Lock.Models
{
    /// <summary>
    /// The declarations to lock; the present code only passes it between interfaces, so it holds no members yet.
    /// </summary>
    public class DeclarationInfo
    {
    }
}
