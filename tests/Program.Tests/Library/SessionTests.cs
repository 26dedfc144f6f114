using System;
using System.Linq;
using CDNHeal;
using Microsoft.Extensions.Logging.Abstractions;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.Common.Login;
using Xunit;

namespace Program.Tests.Library
{
    public class SessionTests
    {
        private static OptimaApplication SignIn(ISignInConfiguration signIn, string company = "DEMO")
        {
            // The last argument lists module numbers; module N is stored at index N-1 (see
            // Credentials_PutModuleNAtIndexNMinusOne).
            var credentials = new OptimaCredentials("CDN_KNF_Konfiguracja", "localhost", "CDN_" + company, company, "ADMIN", "", "1,2,5");
            return new OptimaApplication(NullLogger<OptimaApplication>.Instance, credentials, new DefaultOptimaDbConnectionFactory(credentials),
                new DefaultApplicationObjectInitializer(credentials), signIn, new LoginServiceFactory());
        }

        [Fact]
        public void SignIn_ThenASessionSavesAnObjectThatALaterSessionReadsById()
        {
            using var application = SignIn(new LibraryServices.PerpetualSignIn());

            Assert.True(application.IsLoggedIn);
            // Signing in also leaves the application locked.
            Assert.True(application.IsApplicationLocked);
            Assert.Equal("DEMO", application.GetCompanyDatabaseName());
            Assert.NotEqual(Guid.Empty, application.GetCompanyDatabaseGuid());

            int id;
            using (var session = application.CreateSession())
            {
                var contractor = session.CreateObject<IKontrahent>();
                session.Save();
                // The ID is read after Save, and the object is read back in a later session.
                id = ((HostObject)contractor).ID;
            }

            using (var session = application.CreateSession())
            {
                // Within one session the int and int? overloads return the very same instance for
                // one ID.
                Assert.Same(session.CreateObject<IKontrahent>(id), session.CreateObject<IKontrahent>((int?)id));
                // An ID of 0 through the nullable overload yields null rather than an object.
                Assert.Null(session.CreateObject<IKontrahent>((int?)0));
            }
        }

        [Fact]
        public void TheFreePlanOfTheDefaultSignIn_IsRefused()
        {
            Assert.Throws<NotSupportedException>(() => SignIn(new DefaultSignInConfiguration()));
        }

        [Fact]
        public void Credentials_PutModuleNAtIndexNMinusOne()
        {
            var modules = new OptimaCredentials("c", "s", "d", "f", "o", "p", "1,3").Modules;

            // "1,3" gives 1 at index 0 and index 2, and 0 for the unlisted modules 2 and 4.
            Assert.Equal(new byte[] { 1, 0, 1, 0 }, modules.Take(4));
        }

        private enum Kind { First, Second }

        [Fact]
        public void Configuration_ReadsTheTypesItsCallersAskFor()
        {
            using var application = SignIn(new LibraryServices.PerpetualSignIn(), "CONFIG");
            var configuration = new OptimaConfiguration(application);

            configuration.SetValue("Flag", true);
            configuration.SetValue("Count", 7);
            // The value exceeds long.MaxValue, so it has to be read back as ulong.
            configuration.SetValue("Big", "18446744073709551615");
            configuration.SetValue("Kind", "Second");

            Assert.True(configuration.GetValue<bool>("Flag"));
            Assert.Equal(7, configuration.GetValueOrDefault<int>("Count"));
            Assert.Equal(ulong.MaxValue, configuration.GetValueOrDefault<ulong>("Big"));
            Assert.Equal(Kind.Second, configuration.GetValueOrDefault<Kind>("Kind"));
            Assert.Equal(0, configuration.GetValueOrDefault<int>("Missing"));
            // A stored value that does not parse as the requested type gives the default, 0,
            // instead of throwing.
            Assert.Equal(0, configuration.GetValueOrDefault<int>("Kind"));
            // Unlike a failed parse, an unsupported target type throws.
            Assert.Throws<NotSupportedException>(() => configuration.GetValueOrDefault<decimal>("Count"));
        }
    }
}
