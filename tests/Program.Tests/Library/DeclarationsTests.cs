using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using CDNDeklaracje;
using CDNPrac;
using Dapper;
using EdeclarationCommands;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Mono.Data.Sqlite;
using Optima.Base.Abstractions.License;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.Declarations.Calculate.Resources;
using Optima.Core.Declarations.Calculate.Services.AdvancePayments;
using Optima.Core.Declarations.Calculate.Services.Common;
using Optima.Core.Declarations.Calculate.Services.TaxReturns;
using Optima.Core.Declarations.Delete;
using Optima.Core.Declarations.Dra.Subservices;
using Optima.Results;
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
        /// <summary>
        /// Signs in automatically on the perpetual licence plan.
        /// </summary>
        internal sealed class PerpetualSignIn : ISignInConfiguration
        {
            public bool AutoSignIn => true;
            public LicensePlan LicensePlan => LicensePlan.Perpetual;
        }

        /// <summary>
        /// Builds a new provider on every call for the company database "CDN_" + company. The host
        /// callback runs after AddOptimaCore, so a service it registers again is the one
        /// GetRequiredService returns.
        /// </summary>
        public static ServiceProvider Build(string company, Action<IServiceCollection> host = null, string operatorName = "ADMIN")
        {
            var credentials = new OptimaCredentials("CDN_KNF_Konfiguracja", "localhost", "CDN_" + company, company, operatorName, "", "1,2,5");
            var services = new ServiceCollection();
            services.AddLogging();
            services.AddOptimaCore(credentials, options => options.UseSignInConfiguration(new PerpetualSignIn()));
            host?.Invoke(services);
            return services.BuildServiceProvider();
        }

        /// <summary>
        /// Joins all of a result's messages with " | ", the form the assertions compare.
        /// </summary>
        public static string Text(this IOptimaResult result) => string.Join(" | ", result.Messages.Select(m => m.Message));
    }

    public class DeclarationsTests
    {
        /// <summary>
        /// Saves a declaration for March 2025 for a new employee, locked or not as asked, and
        /// returns its ID.
        /// </summary>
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
            // Each test uses its own company name, so declarations saved by one test are not seen
            // by another.
            using var provider = LibraryServices.Build("DRA");
            var application = provider.GetRequiredService<IOptimaApplication>();
            var id = SaveDra(application);
            using var scope = provider.CreateScope();
            var sender = scope.ServiceProvider.GetRequiredService<ISendToZusService>();

            var prepared = sender.PrepareDeclarationToSend(id);
            // Preparing a second time must fail, because the first call locked the declaration.
            var again = sender.PrepareDeclarationToSend(id);

            Assert.True(prepared.IsSuccess, prepared.Text());
            Assert.Contains("Anna Nowak", prepared.Text());
            // "032025" is the declaration's month and year as the message writes them.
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

            // A calculation with lockAfterCalculation is saved locked.
            var calculated = helper.CalculateTaxReturnForCompany(2025, 3, TypDeklarEnum.TypDeklar_CIT8, 1, lockAfterCalculation: true);
            // A form with no layout fails and saves nothing, so only the CIT-8 from the first call
            // stays.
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

        /// <summary>
        /// The host's databases on SQLite, schema CDN attached: the tables the calculation checks.
        /// </summary>
        private sealed class CalculationDb : IOptimaDbConnectionFactory, IDisposable
        {
            /// <summary>
            /// The temp file holds the attached database and is deleted on Dispose.
            /// </summary>
            private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

            /// <summary>
            /// Each connection is a new in-memory database with the file attached as schema CDN.
            /// The tables therefore live in the file, and every connection sees what another one
            /// wrote.
            /// </summary>
            public CalculationDb() => CreateCompanyConnection().Execute(
                "CREATE TABLE CDN.DeklNag (DkN_PraID INT, DkN_TypDeklar INT, DkN_RokMiesiac INT, DkN_Zablokowana INT);" +
                "CREATE TABLE CDN.OpeZakazy (OpZ_OpeID INT, OpZ_Uprawnienie INT);" +
                "CREATE TABLE CDN.PracIdx (PRI_PraId INT, PRI_Kod TEXT, PRI_Typ INT, PRI_Archiwalny INT);" +
                "CREATE TABLE CDN.PracEtaty (PRE_PraId INT, PRE_FormaOpodatkowania INT, PRE_DataOd TEXT, PRE_DataDo TEXT);" +
                "CREATE TABLE CDN.BnkRachunki (BRa_PraID INT, BRa_Typ INT, BRa_Nieaktywny INT)");

            /// <summary>
            /// The configuration and company connections both reach the same file.
            /// </summary>
            public IDbConnection CreateConfigConnection() => CreateCompanyConnection();

            public void Dispose() => File.Delete(path);

            public IDbConnection CreateCompanyConnection()
            {
                var connection = new SqliteConnection("Data Source=:memory:");
                connection.Open();
                connection.Execute("ATTACH DATABASE @path AS CDN", new { path });
                return connection;
            }
        }

        /// <summary>
        /// Each key switches on the company's submission of one declaration. The host callback puts
        /// db in place of the library's connection factory.
        /// </summary>
        private static ServiceProvider Calculation(string company, CalculationDb db, params string[] submitted)
        {
            var provider = LibraryServices.Build(company, services => services.AddSingleton<IOptimaDbConnectionFactory>(db));
            foreach (var key in submitted)
            {
                provider.GetRequiredService<IOptimaConfiguration>().SetValue(key, true);
            }

            return provider;
        }

        private static IDeklaracja2[] Saved(ServiceProvider provider)
        {
            using var session = provider.GetRequiredService<IOptimaApplication>().CreateSession();
            return session.CreateCollection<IDeklaracja2>().Cast<IDeklaracja2>().ToArray();
        }

        [Fact]
        public async System.Threading.Tasks.Task Calculate_MonthlyVatUeLocked_AndAYearlyPit4RUnderDecember()
        {
            using var db = new CalculationDb();
            using var provider = Calculation("CALC", db, "DeklaracjaVATUE", "DeklaracjaPIT4R");
            using var scope = provider.CreateScope();
            var calculator = scope.ServiceProvider.GetRequiredService<IDeclarationCalculator>();

            var vatUe = await calculator.Calculate<IVatUeTaxReturn>(2025, 3, lockAfterCalculation: true);
            var pit4R = await calculator.Calculate<IPit4RTaxReturn>(2025, 3, lockAfterCalculation: false);

            Assert.Equal("Policzono deklarację VAT-UE.", vatUe.Text());
            Assert.Equal("Policzono deklarację PIT-4R.", pit4R.Text());
            var saved = Saved(provider).Select(d => (d.TypDeklar, d.Rok, d.Miesiac, d.Zablokowana)).OrderBy(d => d.TypDeklar);
            // PIT-4R is yearly and is saved under month 12 even though March was asked for. VAT-UE
            // stays in March, locked.
            Assert.Equal(new[] { (TypDeklarEnum.TypDeklar_PIT4R, 2025, 12, 0), (TypDeklarEnum.TypDeklar_VATUE, 2025, 3, 1) }, saved);
        }

        [Theory]
        [InlineData("not submitted", "Firma nie składa deklaracji PIT-4R: nie policzono jej.")]
        [InlineData("locked", "Deklaracja PIT-4R za 2025.12 jest zablokowana: nie przeliczono jej.")]
        [InlineData("refused", "Operator nie ma uprawnienia do liczenia tej deklaracji (uprawnienie 3).")]
        public async System.Threading.Tasks.Task Calculate_Refused_SavesNothing(string refusal, string message)
        {
            using var db = new CalculationDb();
            // For "not submitted" no key is set, so the company does not submit PIT-4R.
            using var provider = Calculation("CALC_" + refusal, db, refusal == "not submitted" ? new string[0] : new[] { "DeklaracjaPIT4R" });
            using var connection = db.CreateCompanyConnection();
            if (refusal == "locked")
            {
                // A locked row for 2025.12, the month the yearly PIT-4R is kept under.
                connection.Execute("INSERT INTO CDN.DeklNag VALUES (0, 3, 202512, 1)");
            }
            else if (refusal == "refused")
            {
                // Bars the signed-in operator from the permission the message names.
                connection.Execute("INSERT INTO CDN.OpeZakazy VALUES (@id, 3)", new { id = provider.GetRequiredService<IOptimaApplication>().GetOperatorId() });
            }

            using var scope = provider.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<IDeclarationCalculator>().Calculate<IPit4RTaxReturn>(2025, 3, false);

            Assert.True(result.IsFail);
            Assert.Equal(message, result.Text());
            Assert.Empty(Saved(provider));
        }

        [Fact]
        public async System.Threading.Tasks.Task Calculate_Pit36AdvancePayments_OfEachOwnerNotCalculatedYet_LinearOnPit36L()
        {
            using var db = new CalculationDb();
            using var provider = Calculation("CALC_OWNERS", db, "ZaliczkaPIT36");
            using var connection = db.CreateCompanyConnection();
            // Three owners on forms 1, 2 and 1. Each is saved as an employee with an index row and
            // an employment row valid from 2020 to 2099 on that form.
            var owners = new[] { ("Nowak", 1), ("Lis", 2), ("Kos", 1) }.Select(owner =>
            {
                using var session = provider.GetRequiredService<IOptimaApplication>().CreateSession();
                var employee = session.CreateObject<Pracownik>();
                session.Save();
                connection.Execute("INSERT INTO CDN.PracIdx VALUES (@ID, @name, 2, 0); INSERT INTO CDN.PracEtaty VALUES (@ID, @form, '2020-01-01', '2099-12-31')",
                    new { employee.ID, name = owner.Item1, form = owner.Item2 });
                return employee.ID;
            }).ToArray();
            // The third owner already has a PIT-36 advance for 2025.03, and only the second owner
            // has a tax account.
            connection.Execute("INSERT INTO CDN.DeklNag VALUES (@id, @type, 202503, 0); INSERT INTO CDN.BnkRachunki VALUES (@lis, 3, 0)",
                new { id = owners[2], type = (int)TypDeklarEnum.TypDeklar_ZaliczkaPIT36, lis = owners[1] });

            using var scope = provider.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<IDeclarationCalculator>().Calculate<IPit36AdvancePayment>(2025, 3, false);

            Assert.True(result.IsSuccess, result.Text());
            // The first owner is still calculated but warned about the missing account. The third
            // is skipped. The second, on form 2, gets PIT-36L.
            Assert.Equal("Właściciel Nowak nie ma indywidualnego rachunku podatkowego wymaganego dla zaliczki. | Deklaracja PIT-36 właściciela Kos za 2025.03 jest już policzona.", result.Text());
            var saved = Saved(provider).Select(d => (d.TypDeklar, d.Pracownik.ID, d.Miesiac));
            Assert.Equal(new[] { (TypDeklarEnum.TypDeklar_ZaliczkaPIT36, owners[0], 3), (TypDeklarEnum.TypDeklar_ZaliczkaPIT36L, owners[1], 3) }, saved);
        }

        [Fact]
        public async System.Threading.Tasks.Task Delete_WithoutTheHostDatabase_FailsNamingTheDeclarationAndKeepsIt()
        {
            using var provider = LibraryServices.Build("DELETE");
            var id = SaveDra(provider.GetRequiredService<IOptimaApplication>());
            using var scope = provider.CreateScope();

            // No CalculationDb is registered here, so the delete fails and the declaration stays.
            var result = await scope.ServiceProvider.GetRequiredService<IDeleteDeclarationService>().DeleteDeclaration(id, CancellationToken.None);

            Assert.True(result.IsFail);
            Assert.StartsWith($"Nie udało się usunąć deklaracji \"{id}\". Przyczyna:", result.Text());
            using var session = provider.GetRequiredService<IOptimaApplication>().CreateSession();
            Assert.NotNull(session.CreateObject<IDeklaracja2>(id));
        }

        /// <summary>
        /// Finishes after an await, so the login must be kept until the returned task completes and
        /// not only until Execute returns.
        /// </summary>
        private sealed class GenerateLaterCommand : DeclarationDocument
        {
            public string Xml { get; private set; }

            public override async System.Threading.Tasks.Task<OptimaResult> Execute(EDeklaracjaClass eDeclaration, IDeklaracja2 declaration)
            {
                await System.Threading.Tasks.Task.Delay(10);
                Xml = eDeclaration.GenerujXML(declaration);
                return OptimaResult.Ok();
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task Edeclaration_ACommandThatFinishesLater_KeepsTheLoginToTheEnd()
        {
            using var db = new CalculationDb();
            using var provider = Calculation("EDEKL", db);
            var id = SaveDra(provider.GetRequiredService<IOptimaApplication>());
            using var scope = provider.CreateScope();
            // Prepared first, so the declaration is calculated and locked before the command runs.
            scope.ServiceProvider.GetRequiredService<ISendToZusService>().PrepareDeclarationToSend(id);
            var command = new GenerateLaterCommand();

            var result = await scope.ServiceProvider.GetRequiredService<DeclarationOperations.IDeclarationOperation>().Execute(command, id);

            Assert.True(result.IsSuccess, result.Text());
            Assert.NotNull(command.Xml);
        }

        [Fact]
        public async System.Threading.Tasks.Task Edeclaration_OfTheOwnersDra_IsGeneratedSentAndItsUpoReceived()
        {
            using var db = new CalculationDb();
            using var provider = Calculation("EDEKL", db);
            var application = provider.GetRequiredService<IOptimaApplication>();
            var id = SaveDra(application);
            using var scope = provider.CreateScope();
            scope.ServiceProvider.GetRequiredService<ISendToZusService>().PrepareDeclarationToSend(id);
            var operation = scope.ServiceProvider.GetRequiredService<DeclarationOperations.IDeclarationOperation>();
            var generate = ActivatorUtilities.CreateInstance<GenerateXmlCommand>(scope.ServiceProvider);

            var generated = await operation.Execute(generate, id);
            // The send command takes the XML produced by the generate step.
            var sent = await operation.Execute(ActivatorUtilities.CreateInstance<SendDeclarationCommand>(scope.ServiceProvider, generate.Xml), id);
            var received = await operation.Execute(ActivatorUtilities.CreateInstance<ReceiveUpoCommand>(scope.ServiceProvider), id);

            Assert.Equal("Wygenerowano plik XML deklaracji DRA 2025.03 właściciela Anna Nowak.", generated.Text());
            Assert.Equal("Wysłano deklarację DRA 2025.03 właściciela Anna Nowak.", sent.Text());
            Assert.Equal("Odebrano UPO deklaracji DRA 2025.03 właściciela Anna Nowak.", received.Text());
            using var session = application.CreateSession();
            var declaration = (Deklaracja2)session.CreateObject<IDeklaracja2>(id);
            // The UPO contains the reference number the send returned.
            Assert.Contains(declaration.NumerReferencyjny, declaration.UPO);
        }

        [Theory]
        [InlineData("refused", "Operator nie ma uprawnienia do e-Deklaracji (uprawnienie 100).")]
        [InlineData("invalid", "Nieprawidłowa wartość \"13\" w polu Miesiac. (Miesiąc: wartość musi być większa lub równa 1, wartość musi być mniejsza lub równa 12)")]
        [InlineData("not calculated", "Nie udało się wygenerować pliku XML deklaracji DRA: Deklaracja nie jest policzona.")]
        [InlineData("not sent", "Nie odebrano UPO deklaracji DRA 2025.03 właściciela Anna Nowak.")]
        public async System.Threading.Tasks.Task Edeclaration_Refused_SendsNothing(string refusal, string message)
        {
            using var db = new CalculationDb();
            using var provider = Calculation("EDEKL_" + refusal, db);
            var application = provider.GetRequiredService<IOptimaApplication>();
            var id = SaveDra(application);
            using var scope = provider.CreateScope();
            var operation = scope.ServiceProvider.GetRequiredService<DeclarationOperations.IDeclarationOperation>();
            string xml = null;
            // Every refusal except "not calculated" starts from a prepared declaration with its
            // XML generated.
            if (refusal != "not calculated")
            {
                scope.ServiceProvider.GetRequiredService<ISendToZusService>().PrepareDeclarationToSend(id);
                var generate = ActivatorUtilities.CreateInstance<GenerateXmlCommand>(scope.ServiceProvider);
                await operation.Execute(generate, id);
                xml = generate.Xml;
            }

            if (refusal == "refused")
            {
                // The permission is barred only after generation, so only the send meets it.
                db.CreateConfigConnection().Execute("INSERT INTO CDN.OpeZakazy VALUES (@id, 100)", new { id = application.GetOperatorId() });
            }

            DeclarationDocument command = refusal switch
            {
                "not calculated" => ActivatorUtilities.CreateInstance<GenerateXmlCommand>(scope.ServiceProvider),
                "not sent" => ActivatorUtilities.CreateInstance<ReceiveUpoCommand>(scope.ServiceProvider),
                _ => ActivatorUtilities.CreateInstance<SendDeclarationCommand>(scope.ServiceProvider, refusal == "invalid" ? xml.Replace("<Miesiac>3<", "<Miesiac>13<") : xml),
            };
            var result = await operation.Execute(command, id);

            Assert.True(result.IsFail);
            Assert.Equal(message, result.Text());
            using var session = application.CreateSession();
            // No reference number means nothing was sent.
            Assert.Null(((Deklaracja2)session.CreateObject<IDeklaracja2>(id)).NumerReferencyjny);
        }
    }
}
