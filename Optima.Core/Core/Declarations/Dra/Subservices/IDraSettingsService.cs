/*
 * Declares an asynchronous step run on a declaration before calculation, with an optional employee
 * id.
 */
using CDNDeklaracje;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Dra.Subservices
{
    public interface IDraSettingsService
    {
        Task SetSettingsBeforeCalculation(IDeklaracja2 declaration, int? employeeId);
    }
}
