/*
 * Subscription counterpart of the perpetual login service. The same four entry points call the
 * Application's subscription login methods instead. Each passes fourteen bytes from modules:
 * indices 20 through 29, then 31, 32, 30 and 33, in that order. Indices 0 through 19 are never
 * read, so modules needs at least 34 bytes.
 */
using System.Linq;

using CDNBase;

using Optima.Core.Abstractions.Login;

namespace Optima.Core.Common.Login
{
    public class SubscriptionLicenseLoginService : ILoginService
    {
        public ILogin SignIn(Application application, string companyDatabaseName, string operatorName, string password, byte[] modules)
        {
            // Past index 29 the order is 31, 32, 30, 33 rather than ascending; each byte lands on
            // a fixed positional parameter, so reordering changes which argument gets which value.
            return application.LoginSubscription
                (operatorName, password, companyDatabaseName,

                modules[20], modules[21], modules[22], modules[23],

                modules[24], modules[25], modules[26], modules[27],

                modules[28], modules[29], modules[31], modules[32],

                modules[30], modules[33]);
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
            // As in the perpetual service, noFirmLogin true is sent as 0 and false as 1.
            return application.LoginDomainSubscription
                (companyDatabaseName, noFirmLogin ? 0 : 1,

                   modules[20], modules[21], modules[22], modules[23],

                   modules[24], modules[25], modules[26], modules[27],

                   modules[28], modules[29], modules[31], modules[32],

                   modules[30], modules[33]);
        }

        public ILogin AuthorizeOperator(Application application, string operatorName, string password, byte[] modules)
        {
            // Same fourteen-byte sequence as SignIn, without a company database name.
            return application.LoginOpeSubscription(operatorName, password,

                modules[20], modules[21], modules[22], modules[23],

                modules[24], modules[25], modules[26], modules[27],

                modules[28], modules[29], modules[31], modules[32],

                modules[30], modules[33]);
        }

        public ILogin ChangeCompany(Application application, string companyDatabaseName, byte[] modules)
        {
            // Same fourteen-byte sequence, with only the company database name in front.
            return application.Login2FirmSubscription
                (companyDatabaseName, modules[20], modules[21], modules[22], modules[23],

                modules[24], modules[25], modules[26], modules[27],

                modules[28], modules[29], modules[31], modules[32],

                modules[30], modules[33]);
        }
    }
}
