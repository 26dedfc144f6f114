/*
 * Creates an ILoginService for a given LicensePlan through a single method.
 */
using Optima.Base.Abstractions.License;

namespace Optima.Core.Abstractions.Login
{
    public interface ILoginServiceFactory
    {
        ILoginService CreateLoginService(LicensePlan licensePlan);
    }
}
