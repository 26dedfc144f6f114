/*
 * Declares an asynchronous permission check whose outcome is reported as an OptimaResult.
 */
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.Common
{
    public interface IPermissible
    {
        Task<OptimaResult> OperatorHasPermissions();
    }
}
