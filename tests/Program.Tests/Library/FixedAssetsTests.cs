using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CDNSrtb;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.FixedAssets;
using Optima.Core.FixedAssets.Config;
using Optima.Core.FixedAssets.Depreciation;
using Optima.Core.FixedAssets.Depreciation.Generators.ValueComputers;
using Xunit;

namespace Program.Tests.Library
{
    /// <summary>The host's databases on the stand-in (stubs/HostDb), a temp file of their own.</summary>
    internal sealed class TempHostDb : IOptimaDbConnectionFactory, IDisposable
    {
        /// <summary>
        /// A new file name on every instance, so tests never share a database. Both connection
        /// kinds open this same file.
        /// </summary>
        public HostDatabase Database { get; } = new HostDatabase(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite"));

        public IDbConnection CreateConfigConnection() => Database.OpenConnection();

        public IDbConnection CreateCompanyConnection() => Database.OpenConnection();

        /// <summary>
        /// Deleting the file assumes every connection opened on it has been closed by then.
        /// </summary>
        public void Dispose() => File.Delete(Database.FilePath);
    }

    /// <summary>
    /// The plan and document generators on the stand-in host database (cdn.TrwaleHist, OkresyObrach),
    /// and the value computers they use on a stand-in asset over calendar-year accounting periods.
    /// </summary>
    public class FixedAssetsTests
    {
        /// <summary>Saves the asset with its documents: taken over for 12000, last year's write-offs, January's and February's.</summary>
        private static int SaveAsset(ServiceProvider provider, TempHostDb db, DepreciationMethod method, decimal factor, decimal lastYear, decimal monthly)
        {
            // The session is saved before the history rows are inserted, because those rows need
            // the ID the save assigns.
            using var session = provider.GetRequiredService<IOptimaApplication>().CreateSession();
            var asset = session.CreateObject<SrodekTrwaly>();
            asset.Typ = 11;
            asset.Grupa = "4";
            asset.FullDisplayIdent = method.ToString();
            asset.Metoda = asset.MetodaBil = (int)method;
            asset.Stawka = asset.StawkaBil = 20m;
            asset.Bilansowa = 1;
            asset.Wspolczynnik = asset.WspolczynnikBil = factor;
            asset.WartoscKoszt = asset.WartoscBilan = 12000m;
            asset.DataPrz = new DateTime(2023, 12, 15);
            asset.DataAmo = asset.DataUmo = new DateTime(2024, 1, 1);
            asset.DataLikw = new DateTime(1899, 12, 30);
            asset.ZapisyHist.AddRange(Asset(20m, factor).ZapisyHist);
            session.Save();
            // Last year's write-off covers all of 2024. January's and February's are inserted with
            // the same monthly amount the plan should compute, so a mismatch shows up in the plan.
            foreach (var (type, date, cost, writeOff) in new[] { (4, new DateTime(2023, 12, 15), 12000m, 0m), (3, new DateTime(2024, 12, 31), 0m, lastYear), (3, new DateTime(2025, 1, 31), 0m, monthly), (3, new DateTime(2025, 2, 28), 0m, monthly) })
            {
                db.Database.Insert("TrwaleHist", new Dictionary<string, object>
                {
                    ["SrH_SrTID"] = asset.ID, ["SrH_TypDokumentu"] = type, ["SrH_DataOpe"] = date,
                    ["SrH_KwotaKoszt"] = cost, ["SrH_KwotaBilan"] = cost, ["SrH_KwotaAm"] = writeOff, ["SrH_KwotaUm"] = writeOff,
                });
            }

            return asset.ID;
        }

        [Fact]
        public void PlanAndDocumentOfTheMonth_FromTheHostDatabase_LinearAndDegressive()
        {
            using var db = new TempHostDb();
            using var provider = LibraryServices.Build("ASSETS_DB", host => host.AddSingleton<IOptimaDbConnectionFactory>(db));
            var configuration = provider.GetRequiredService<IOptimaConfiguration>();
            configuration.SetValue("RodzajKsiegowosci", 3);
            configuration.SetValue("RozliczacInwestycje", 0);
            configuration.SetValue("ZaokraglenieAmortyzacji", "0,01");
            configuration.SetValue("GroszePrzyAmortyzacji", "0");
            foreach (var year in new[] { 2024, 2025 })
            {
                // Periods get IDs 1 and 2 and cover whole calendar years, matching the asset's
                // depreciation start of 2024-01-01.
                db.Database.Insert("OkresyObrach", new Dictionary<string, object>
                {
                    ["OOb_OObID"] = year - 2023, ["OOb_Symbol"] = year.ToString(), ["OOb_DataOtw"] = new DateTime(year, 1, 1), ["OOb_DataKoncowa"] = new DateTime(year, 12, 31), ["OOb_Dlugosc"] = 12,
                });
            }

            // Degressive: (12000 - 4800) * 20% * 2 / 12 = 240, above the linear 200.
            var assets = new[] { (Id: SaveAsset(provider, db, DepreciationMethod.Linear, 1m, 2400m, 200m), Net: 9000m, Monthly: 200m), (Id: SaveAsset(provider, db, DepreciationMethod.Degressive, 2m, 4800m, 240m), Net: 6480m, Monthly: 240m) };
            using var scope = provider.CreateScope();
            var service = scope.ServiceProvider.GetRequiredService<IFixedAssetsService>();
            // With existing document write-offs included, January and February take the saved
            // documents, which equal the computed monthly amount.
            var parameters = new DepreciationAdditionalParameters { StWn = AssetType.NormalAsset, IncludeExistingDocumentsWriteOffs = true };

            foreach (var (id, net, monthly) in assets)
            {
                var plan = service.GenerateDepreciationPlan(id, new YearMonthRange(new YearMonth(2025, 1), new YearMonth(2025, 3)), parameters);
                var document = service.GenerateDepreciationDocument(id, new YearMonth(2025, 3), parameters);

                Assert.True(plan.IsSuccess, plan.Text());
                Assert.Equal(new[] { monthly, monthly, monthly }, plan.Value.Elements.Select(e => e.WriteOffsPlan));
                Assert.Equal(net, plan.Value.Elements[2].NetPlanEndMonth);
                Assert.True(document.IsSuccess, document.Text());
                Assert.Equal((new DateTime(2025, 3, 31), monthly, monthly), (document.Value.DataOpe, document.Value.KwotaAm, document.Value.KwotaUm));
                // A plan from the middle of the accounting period totals only its own months.
                var march = service.GenerateDepreciationPlan(id, new YearMonthRange(new YearMonth(2025, 3), new YearMonth(2025, 3)), new DepreciationAdditionalParameters { StWn = AssetType.NormalAsset });
                Assert.Equal(march.Value.Elements.Sum(e => e.WriteOffsPlan), march.Value.WriteOffsPlanTotal);
            }
        }

        /// <summary>
        /// The rate history starts in December 2023, before depreciation begins, so it already
        /// applies to the first month.
        /// </summary>
        private static SrodekTrwaly Asset(decimal rate, decimal factor) => new SrodekTrwaly
        {
            WartoscKoszt = 12000m,
            WartoscBilan = 12000m,
            Wspolczynnik = factor,
            WspolczynnikBil = factor,
            DataAmo = new DateTime(2024, 1, 1),
            DataUmo = new DateTime(2024, 1, 1),
            DataPrz = new DateTime(2023, 12, 15),
            ZapisyHist = { new SrodekTrwalyZapisHist { DataOd = new DateTime(2023, 12, 1), Stawka = rate, StawkaBil = rate } }
        };

        [Theory]
        [InlineData(DepreciationMethod.Linear, 1, 0, 200)]
        [InlineData(DepreciationMethod.Degressive, 2, 0, 400)]
        [InlineData(DepreciationMethod.Degressive, 2, 8000, 200)]
        public void WriteOff_OfTheMonth_LinearAndDegressiveWithItsLinearFloor(DepreciationMethod method, decimal factor, decimal writtenOffInPreviousYears, decimal expected)
        {
            using var provider = LibraryServices.Build("ASSETS");
            var configuration = provider.GetRequiredService<IOptimaConfiguration>();
            var connections = provider.GetRequiredService<IOptimaDbConnectionFactory>();
            var periods = new AccountingPeriodDataService(configuration, connections).GetAccountingPeriodsDictionary(2024, 2025);
            var parameters = new DepreciationAdditionalExtendedParameters(new DepreciationAdditionalParameters(), periods, 0m);
            var asset = Asset(20m, factor);
            var range = new YearMonthRange(new YearMonth(2024, 1), new YearMonth(2025, 12));
            IDepreciationValueComputer computer = method == DepreciationMethod.Linear
                ? new DepreciationValueComputerLinearMethod(connections, false, asset, range, parameters, NullLoggerFactory.Instance)
                : new DepreciationValueComputerDegressiveMethod(connections, false, asset, range, parameters, NullLoggerFactory.Instance);

            var writeOff = computer.Compute(new YearMonth(2025, 2), new DepreciationPlanElemData(12000m, 12000m - writtenOffInPreviousYears, 0m, writtenOffInPreviousYears, 0m));
            // December 2023 comes before DataAmo, so the write-off is still computed but is 0.
            var beforeStart = computer.Compute(new YearMonth(2023, 12), new DepreciationPlanElemData(12000m, 12000m, 0m, 0m, 0m));

            Assert.True(writeOff.Computed);
            Assert.Equal(expected, Math.Round(writeOff.Value, 2));
            Assert.True(beforeStart.Computed);
            Assert.Equal(0m, beforeStart.Value);
            Assert.NotNull(provider.CreateScope().ServiceProvider.GetRequiredService<IFixedAssetsService>());
        }

        [Fact]
        public void AccountingPeriods_WithoutPeriodsOfTheirOwn_AreCalendarYearsOneYearEitherSide()
        {
            using var provider = LibraryServices.Build("ASSETS_PERIODS");
            var service = new AccountingPeriodDataService(provider.GetRequiredService<IOptimaConfiguration>(), provider.GetRequiredService<IOptimaDbConnectionFactory>());

            var periods = service.GetAccountingPeriodsDictionary(2024, 2025);

            // Asking for 2024 to 2025 also yields one calendar year on each side, 2023 and 2026.
            Assert.Equal(new[] { 2023, 2024, 2025, 2026 }, periods.Keys);
            Assert.Equal(new YearMonth(2024, 12), periods[2024].End);
            Assert.True(service.IsMonthInCurrentAccountingPeriod(new YearMonth(2030, 7)));
        }
    }
}
