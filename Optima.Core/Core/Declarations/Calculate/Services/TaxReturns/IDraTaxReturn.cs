using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The company's tax return DRA.
    /// </summary>
    public interface IDraTaxReturn : ICalculable, IPermissible
    {
    }
}
