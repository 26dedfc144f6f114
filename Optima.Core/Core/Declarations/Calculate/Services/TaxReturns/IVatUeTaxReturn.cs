using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The company's tax return VAT-UE.
    /// </summary>
    public interface IVatUeTaxReturn : ICalculable, IPermissible
    {
    }
}
