using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// The owners' tax returns PIT-28.
    /// </summary>
    public interface IPit28TaxReturn : ICalculable, IPermissible
    {
    }
}
