using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.AdvancePayments
{
    /// <summary>
    /// The company's advance payment of PIT-4R.
    /// </summary>
    public interface IPit4RAdvancePayment : ICalculable, IPermissible
    {
    }
}
