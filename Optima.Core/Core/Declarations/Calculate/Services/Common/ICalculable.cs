using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.Common
{
    /// <summary>
    /// A declaration kind that IDeclarationCalculator can calculate.
    /// </summary>
    public interface ICalculable
    {
        /// <summary>
        /// Calculates the declaration of this kind for the period that holds the given month.
        /// </summary>
        Task<OptimaResult> Calculate(int year, int month, bool lockAfterCalculation);
    }
}
