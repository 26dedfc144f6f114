using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The company's tax return JPK_V7.
    /// </summary>
    public interface IJpkV7TaxReturn : ICalculable, IPermissible
    {
    }
}
