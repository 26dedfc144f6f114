/*
 * Declares a single generic calculation entry point, constrained to ICalculable types, for a year
 * and month.
 */
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.Common
{
    public interface IDeclarationCalculator
    {
        Task<OptimaResult> Calculate<T>(int year, int month, bool lockAfterCalculation) where T : ICalculable;
    }
}
