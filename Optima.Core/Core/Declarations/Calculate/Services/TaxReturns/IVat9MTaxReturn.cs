using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The company's tax return VAT-9M.
    /// </summary>
    public interface IVat9MTaxReturn : ICalculable, IPermissible
    {
    }
}
