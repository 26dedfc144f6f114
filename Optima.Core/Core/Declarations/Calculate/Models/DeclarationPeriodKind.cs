namespace Optima.Core.Declarations.Calculate.Models
{
    /// <summary>
    /// The period a declaration is made for: a month, or a year (made under its December).
    /// </summary>
    public enum DeclarationPeriodKind
    {
        Month,
        Year
    }
}
