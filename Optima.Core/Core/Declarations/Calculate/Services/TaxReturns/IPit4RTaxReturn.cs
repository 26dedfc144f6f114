using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The company's tax return PIT-4R.
    /// </summary>
    public interface IPit4RTaxReturn : ICalculable, IPermissible
    {
    }
}
