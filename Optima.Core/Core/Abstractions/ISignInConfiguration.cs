using Optima.Base.Abstractions.License;

namespace Optima.Core.Abstractions
{
    /// <summary>
    /// Collects parameters used in the sign-in process.
    /// </summary>
    public interface ISignInConfiguration
    {
        /// <summary>
        /// Determines whether the sin-in during login will be performed automatically.
        /// </summary>
        bool AutoSignIn { get; }

        /// <summary>
        /// The license plan to use during login.
        /// </summary>
        LicensePlan LicensePlan { get; }
    }
}
