using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The company's tax return CIT-8, for its tax year.
    /// </summary>
    public interface ICit8TaxReturn : ICalculable, IPermissible
    {
    }
}
