namespace Optima.Core.Declarations.Pit.Dto
{
    /// <summary>
    /// The operator's PIT permissions; the present code only passes it between interfaces, so it holds no members yet.
    /// </summary>
    public class PitPermissionsDto
    {
    }
}
