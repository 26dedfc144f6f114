using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The company's tax return VAT-27.
    /// </summary>
    public interface IVat27TaxReturn : ICalculable, IPermissible
    {
    }
}
