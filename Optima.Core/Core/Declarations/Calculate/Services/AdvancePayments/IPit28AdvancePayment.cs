using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.AdvancePayments
{
    /// <summary>
    /// The owners' advance payments of PIT-28.
    /// </summary>
    public interface IPit28AdvancePayment : ICalculable, IPermissible
    {
    }
}
