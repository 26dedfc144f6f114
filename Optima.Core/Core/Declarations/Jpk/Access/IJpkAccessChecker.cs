/*
 * Declares an asynchronous JPK access check reported as an OptimaResult.
 */
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Jpk.Access
{
    public interface IJpkAccessChecker
    {
        Task<OptimaResult> CheckAccess();
    }
}
