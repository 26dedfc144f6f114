using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The company's tax return VAT-8.
    /// </summary>
    public interface IVat8TaxReturn : ICalculable, IPermissible
    {
    }
}
