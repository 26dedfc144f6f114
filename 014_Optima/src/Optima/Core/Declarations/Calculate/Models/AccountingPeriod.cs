namespace Optima.Core.Declarations.Calculate.Models
{
    /// <summary>
    /// An accounting period of the company; the present code only passes it between interfaces, so it holds no members yet.
    /// </summary>
    public class AccountingPeriod
    {
    }
}
