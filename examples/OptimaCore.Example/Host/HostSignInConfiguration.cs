// The host's stand-in: its sign-in choice. The host signs in with the Perpetual licence plan; the
// library's default (the Free plan) is refused by its login factory, and that check stays in force.
using Optima.Base.Abstractions.License;
using Optima.Core.Abstractions;

namespace OptimaCore.Example.Host
{
    public class HostSignInConfiguration : ISignInConfiguration
    {
        public bool AutoSignIn => true;

        public LicensePlan LicensePlan => LicensePlan.Perpetual;
    }
}
