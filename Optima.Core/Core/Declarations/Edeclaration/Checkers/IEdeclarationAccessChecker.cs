/*
 * Declares a synchronous access check for e-declaration features, reported as an OptimaResult.
 */
using Optima.Results;

namespace Optima.Core.Declarations.Edeclaration.Checkers
{
    public interface IEdeclarationAccessChecker
    {
        OptimaResult CheckAccess();
    };
};
