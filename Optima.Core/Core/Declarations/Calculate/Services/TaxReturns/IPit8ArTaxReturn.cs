using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The company's tax return PIT-8AR.
    /// </summary>
    public interface IPit8ArTaxReturn : ICalculable, IPermissible
    {
    }
}
