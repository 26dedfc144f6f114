namespace Optima.Core.Declarations.Pit.Dto
{
    /// <summary>
    /// An owner whose PIT-36 is calculated; the present code only passes it between interfaces, so it holds no members yet.
    /// </summary>
    public class OwnerForPit36
    {
    }
}
