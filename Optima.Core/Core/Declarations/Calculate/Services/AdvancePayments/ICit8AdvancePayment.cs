using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.AdvancePayments
{
    /// <summary>
    /// The company's advance payment of CIT-8.
    /// </summary>
    public interface ICit8AdvancePayment : ICalculable, IPermissible
    {
    }
}
