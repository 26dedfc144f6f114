using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.AdvancePayments
{
    /// <summary>
    /// The company's advance payment of PIT-8AR.
    /// </summary>
    public interface IPit8ArAdvancePayment : ICalculable, IPermissible
    {
    }
}
