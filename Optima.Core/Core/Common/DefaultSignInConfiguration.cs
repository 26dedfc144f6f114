/*
 * Fixed sign-in settings: sign in automatically, always with the Free license plan.
 */
using Optima.Base.Abstractions.License;
using Optima.Core.Abstractions;

namespace Optima.Core.Common;

public class DefaultSignInConfiguration : ISignInConfiguration
{
    public bool AutoSignIn => true;
    public LicensePlan LicensePlan => LicensePlan.Free;
}
