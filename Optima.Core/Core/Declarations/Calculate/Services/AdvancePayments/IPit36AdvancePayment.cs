using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.AdvancePayments
{
    /// <summary>
    /// The owners' advance payments of PIT-36 and PIT-36L.
    /// </summary>
    public interface IPit36AdvancePayment : ICalculable, IPermissible
    {
    }
}
