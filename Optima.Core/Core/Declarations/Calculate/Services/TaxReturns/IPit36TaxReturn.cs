using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The owners' tax returns PIT-36 and PIT-36L.
    /// </summary>
    public interface IPit36TaxReturn : ICalculable, IPermissible
    {
    }
}
