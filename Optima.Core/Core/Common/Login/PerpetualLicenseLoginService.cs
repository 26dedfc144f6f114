/*
 * Logs in under the perpetual plan by forwarding to the Application login methods. Each call
 * passes the bytes at modules indices 0 through 17 as eighteen separate positional arguments, in
 * ascending order. The four methods differ only in the identifying values they add: operator name
 * and password, company database name, or both. Bytes after index 17 are not read here.
 */
using System.Linq;

using CDNBase;

using Optima.Core.Abstractions.Login;

namespace Optima.Core.Common.Login
{
    public class PerpetualLicenseLoginService : ILoginService
    {
        public ILogin SignIn(Application application, string companyDatabaseName, string operatorName, string password, byte[] modules)
        {
            // modules must hold at least 18 bytes; a shorter array makes the indexing throw
            // IndexOutOfRangeException before Login is called.
            return application.Login
                (operatorName, password, companyDatabaseName,

                modules[0], modules[1], modules[2], modules[3],

                modules[4], modules[5], modules[6], modules[7],

                modules[8], modules[9], modules[10], modules[11],

                modules[12], modules[13], modules[14], modules[15],

                modules[16], modules[17]);
        }

        /// <summary>
        /// The method supplies logging session in an old way from the level of Data.
        /// If all modules are on a current plan, application receives an instance of the Developer.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="modules"></param>
        /// <param name="noFirmLogin"></param>
        /// <returns></returns>
        public ILogin DomainSignIn(Application application, string companyDatabaseName, byte[] modules, bool noFirmLogin = false)
        {
            // noFirmLogin is sent as an int flag: true becomes 0 and false, the default, becomes
            // 1. For example, DomainSignIn(app, db, modules) passes 1.
            return application.LoginDomain
                (companyDatabaseName, noFirmLogin ? 0 : 1,
                   
                   modules[0], modules[1], modules[2], modules[3],

                   modules[4], modules[5], modules[6], modules[7],

                   modules[8], modules[9], modules[10], modules[11],

                   modules[12], modules[13], modules[14], modules[15],

                   modules[16], modules[17]);
        }

        public ILogin AuthorizeOperator(Application application, string operatorName, string password, byte[] modules)
        {
            // Only operator credentials go with the module bytes; no company database name is
            // passed.
            return application.LoginOpe(operatorName, password, 
                
                modules[0], modules[1], modules[2], modules[3], 
                
                modules[4], modules[5], modules[6], modules[7], 
                
                modules[8], modules[9], modules[10], modules[11],
                
                modules[12], modules[13], modules[14], modules[15],
                
                modules[16], modules[17]);
        }

        public ILogin ChangeCompany(Application application, string companyDatabaseName, byte[] modules)
        {
            // Only the company database name goes with the module bytes; no operator credentials
            // are passed.
            return application.Login2Firm
                (companyDatabaseName, modules[0], modules[1], modules[2], modules[3],

                modules[4], modules[5], modules[6], modules[7],

                modules[8], modules[9], modules[10], modules[11],

                modules[12], modules[13], modules[14], modules[15],

                modules[16], modules[17]);
        }
    }
}
