using System;
using System.Linq;
using System.Threading;
using CDNDeklaracje;
using CDNPrac;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Optima.Base.Abstractions.License;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.Declarations.Calculate.Resources;
using Optima.Core.Declarations.Calculate.Services.Common;
using Optima.Core.Declarations.Delete;
using Optima.Core.Declarations.Dra.Subservices;
using Optima.Results.Abstraction;
using Xunit;

namespace Program.Tests.Library
{
    /// <summary>
    /// The service library as AddOptimaCore registers it, on the stand-in host, signed in with the
    /// perpetual licence plan; the host's part adds logging.
    /// </summary>
    internal static class LibraryServices
    {
        private sealed class PerpetualSignIn : ISignInConfiguration
        {
            public bool AutoSignIn => true;
            public LicensePlan LicensePlan => LicensePlan.Perpetual;
        }

        public static ServiceProvider Build(string company, Action<IServiceCollection> host = null, string operatorName = "ADMIN")
        {
            var credentials = new OptimaCredentials("CDN_KNF_Konfiguracja", "localhost", "CDN_" + company, company, operatorName, "", "1,2,5");
            var services = new ServiceCollection();
            services.AddLogging();
            services.AddOptimaCore(credentials, options => options.UseSignInConfiguration(new PerpetualSignIn()));
            host?.Invoke(services);
            return services.BuildServiceProvider();
        }

        public static string Text(this IOptimaResult result) => string.Join(" | ", result.Messages.Select(m => m.Message));
    }

    public class DeclarationsTests
    {
        private static int SaveDra(IOptimaApplication application, int locked = 0)
        {
            using var session = application.CreateSession();
            var employee = session.CreateObject<Pracownik>();
            employee.Historie.Add(new Historia { DataOd = new DateTime(2020, 1, 1), Imie1 = "Anna", Nazwisko = "Nowak" });
            var declaration = session.CreateCollection<IDeklaracja2>().AddNew();
            declaration.TypDeklar = (TypDeklarEnum)120;
            declaration.Rok = 2025;
            declaration.Miesiac = 3;
            declaration.Pracownik = employee;
            declaration.Zablokowana = locked;
            session.Save();
            return declaration.ID;
        }

        [Fact]
        public void Dra_IsCalculatedLockedAndPreparedToSend_Once()
        {
            using var provider = LibraryServices.Build("DRA");
            var application = provider.GetRequiredService<IOptimaApplication>();
            var id = SaveDra(application);
            using var scope = provider.CreateScope();
            var sender = scope.ServiceProvider.GetRequiredService<ISendToZusService>();

            var prepared = sender.PrepareDeclarationToSend(id);
            var again = sender.PrepareDeclarationToSend(id);

            Assert.True(prepared.IsSuccess, prepared.Text());
            Assert.Contains("Anna Nowak", prepared.Text());
            Assert.Contains("032025", prepared.Text());
            using (var session = application.CreateSession())
            {
                var saved = session.CreateObject<IDeklaracja2>(id);
                Assert.Equal(1, saved.Zablokowana);
                Assert.False(string.IsNullOrEmpty(saved.FilledFormJson));
            }

            Assert.True(again.IsFail);
            Assert.Contains("zablokowana", again.Text());
        }

        [Fact]
        public void Dra_ThatDoesNotExist_FailsWithTheDraMessage()
        {
            using var provider = LibraryServices.Build("DRA_MISSING");
            using var scope = provider.CreateScope();

            var result = scope.ServiceProvider.GetRequiredService<ISendToZusService>().PrepareDeclarationToSend(999);

            Assert.True(result.IsFail);
            Assert.Contains("Nie udało się przygotować deklaracji DRA", result.Text());
        }

        [Fact]
        public void CompanyTaxReturn_IsCalculatedAndSavedLocked_AndAFormNotLaidOutFailsUnsaved()
        {
            using var provider = LibraryServices.Build("CIT");
            var application = provider.GetRequiredService<IOptimaApplication>();
            var helper = new DeclarationCalculationHelper(application, NullLogger<DeclarationCalculationHelper>.Instance, new DeclarationCalculationResourceService(), null);

            var calculated = helper.CalculateTaxReturnForCompany(2025, 3, TypDeklarEnum.TypDeklar_CIT8, 1, lockAfterCalculation: true);
            var notLaidOut = helper.CalculateTaxReturnWithCustomPreparationForCompany(d => d.Rok = 2025, "CIT-8", false);

            Assert.True(calculated.IsSuccess, calculated.Text());
            Assert.Equal("Policzono deklarację CIT-8.", calculated.Text());
            Assert.True(notLaidOut.IsFail);
            Assert.StartsWith("Nie udało się policzyć deklaracji CIT-8", notLaidOut.Text());
            using var session = application.CreateSession();
            var saved = Assert.Single(session.CreateCollection<IDeklaracja2>().Cast<IDeklaracja2>());
            Assert.Equal(1, saved.Zablokowana);
            Assert.Equal(TypDeklarEnum.TypDeklar_CIT8, saved.TypDeklar);
        }

        [Fact]
        public async System.Threading.Tasks.Task Delete_WithoutTheHostDatabase_FailsNamingTheDeclarationAndKeepsIt()
        {
            using var provider = LibraryServices.Build("DELETE");
            var id = SaveDra(provider.GetRequiredService<IOptimaApplication>());
            using var scope = provider.CreateScope();

            var result = await scope.ServiceProvider.GetRequiredService<IDeleteDeclarationService>().DeleteDeclaration(id, CancellationToken.None);

            Assert.True(result.IsFail);
            Assert.StartsWith($"Nie udało się usunąć deklaracji \"{id}\". Przyczyna:", result.Text());
            using var session = provider.GetRequiredService<IOptimaApplication>().CreateSession();
            Assert.NotNull(session.CreateObject<IDeklaracja2>(id));
        }
    }
}
