using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The company's tax return PIT-11.
    /// </summary>
    public interface IPit11TaxReturn : ICalculable, IPermissible
    {
    }
}
