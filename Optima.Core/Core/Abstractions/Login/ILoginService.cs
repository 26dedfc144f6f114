using CDNBase;
using Optima.Base.Abstractions.License;

namespace Optima.Core.Abstractions.Login
{
    /// <summary>
    /// Every method takes the COM Application explicitly and returns the resulting ILogin.
    /// </summary>
    public interface ILoginService
    {
        /// <summary>
        /// Performs a sing in with the provided username and password.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="companyDatabaseName">The company database name.</param>
        /// <param name="operatorName">The operator username.</param>
        /// <param name="password">The operator password.</param>
        /// <param name="modules">The modules to access.</param>
        ILogin SignIn(Application application, string? companyDatabaseName, string operatorName, string password, byte[] modules);
        
        /// <summary>
        /// Performs a domain based sing in. The currently signed in operator is used to perform the admin login process.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="companyDatabaseName">The company database name.</param>
        /// <param name="modules">The modules to access.</param>
        /// <param name="noFirmLogin">Skips checking the firm settings in the currently logged in operator.</param>
        ILogin DomainSignIn(Application application, string? companyDatabaseName, byte[] modules, bool noFirmLogin = false);

        /// <summary>
        /// Verifies the provided server credentials. Does not create an erp session.
        /// </summary>
        ILogin AuthorizeOperator(Application application, string operatorName, string password, byte[] modules);

        /// <summary>
        /// Performs a company change for the currently logged in operator and company.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="companyDatabaseName">The company database name.</param>
        /// <param name="modules">The modules to access.</param>
        ILogin ChangeCompany(Application application, string? companyDatabaseName, byte[] modules);
    }
}
