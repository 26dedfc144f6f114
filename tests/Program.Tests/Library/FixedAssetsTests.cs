using System;
using System.Collections.Generic;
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
    /// <summary>
    /// The plan and document generators read the host database (cdn.TrwaleHist, TrwaleMaska,
    /// TrwaleZawieszeniaAmo, OkresyObrach); here the value computers they use run on a stand-in asset
    /// over calendar-year accounting periods.
    /// </summary>
    public class FixedAssetsTests
    {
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

            Assert.Equal(new[] { 2023, 2024, 2025, 2026 }, periods.Keys);
            Assert.Equal(new YearMonth(2024, 12), periods[2024].End);
            Assert.True(service.IsMonthInCurrentAccountingPeriod(new YearMonth(2030, 7)));
        }
    }
}
