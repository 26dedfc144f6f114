/*
 * Computes one month's depreciation write-off for a fixed asset, with subclasses supplying the
 * base and the value formula for each method. The constructor chooses either the balance-sheet or
 * the tax-side fields of the asset and builds a rate table from its history entries. When the
 * asset uses seasonality or suspensions, it also loads the affected months of the plan range from
 * the database into per-month dictionaries. Compute sets BaseValueCurrMonth, asks the subclass for
 * the base and then for the value, and marks the result computed. ComputeValueProportionally,
 * shared by subclasses, spreads the annual rate over the months of the accounting period that
 * survive the seasonality and suspension checks.
 */
using CDNSrtb;
using Dapper;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.FixedAssets.Config;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Optima.Core.FixedAssets.Depreciation.Generators.ValueComputers
{
    public abstract class DepreciationValueComputerBase : IDepreciationValueComputer
    {
        /// <summary>
        /// True selects the balance-sheet factor, dates, values and rates; false the tax-side ones.
        /// It also decides which database row types count as seasonality and suspension months.
        /// </summary>
        protected readonly bool BalanceSheetMode;

        protected readonly DepreciationAdditionalExtendedParameters DepreciationAdditionalExtendedParameters;
        /// <summary>
        /// Maps each history entry's month range to its rate; an entry without a usable end date
        /// runs to DateTime.MaxValue.
        /// </summary>
        private readonly Dictionary<YearMonthRange, decimal> depreciationRatesForMonthsDict;
        protected readonly decimal DeprFactor;
        /// <summary>
        /// Taken from DataPrz in both modes and compared with startDate in
        /// ComputingForAssetAdmissionAndDepreciationStartMonth.
        /// </summary>
        private readonly DateTime liquidationDate;
        /// <summary>
        /// Months before this date get an empty write-off in Compute.
        /// </summary>
        private readonly DateTime startDate;
        protected readonly decimal StartValue;

        /// <summary>
        /// From the asset's Bilansowa flag; together with tax mode it switches seasonality rows
        /// from type 2 to type 1.
        /// </summary>
        private readonly bool taxBalanceEvidenceMode;
        private readonly ILogger<DepreciationValueComputerBase> logger;

        private readonly IOptimaDbConnectionFactory optimaDbConnectionFactory;
        private readonly bool seasonalityFactor;
        // klucz - rokmies NrBieżącegoMiesiąca, wartość - czy takiego wyłączenia nie ma w db (czy rok-miesiac nie istnieje w db jako miesiąc wyłączenia dla srodka trwalego)
        private readonly Dictionary<int, bool> seasonalityMonthsDictionary;

        private readonly bool suspensionsCalcFactor;

        // klucz - rokmies NrBieżącegoMiesiąca, wartość - czy takie zawieszenie istnieje w db (czy rok-miesiac istnieje w db jako #miesiąc zawieszenia dla srodka trwalego)
        private readonly Dictionary<int, bool> suspensionsPerMonthDictionary;

        // dla metody pomniejszonych o amorty (degresywna), plan amor. (udział w wydatkach z roku podatkowego)
        protected decimal BaseValueCurrMonth;

        protected DepreciationValueComputerBase(IOptimaDbConnectionFactory optimaDbConnectionFactory, bool balanceShhetMode,
            ISrodekTrwaly fixedAsset, YearMonthRange planYearMonthRange, DepreciationAdditionalExtendedParameters depreciationAdditionalExtendedParameters,
            ILoggerFactory loggerFactory)
        {
            // Both dictionaries stay empty when their flag is off, so lookups miss and every month
            // is counted normally.
            suspensionsPerMonthDictionary = [];
            seasonalityMonthsDictionary = [];

            this.optimaDbConnectionFactory = optimaDbConnectionFactory;
            BalanceSheetMode = balanceShhetMode;

            if (BalanceSheetMode)
            {
                DeprFactor = Convert.ToDecimal(fixedAsset.WspolczynnikBil);
                startDate = fixedAsset.DataUmo;
                StartValue = fixedAsset.WartoscBilan;
                seasonalityFactor = fixedAsset.SezonowyBil != 0;
                suspensionsCalcFactor = fixedAsset.ZawieszenieAmoBil != 0;
            }
            else
            {
                DeprFactor = Convert.ToDecimal(fixedAsset.Wspolczynnik);
                startDate = fixedAsset.DataAmo;
                StartValue = fixedAsset.WartoscKoszt;
                seasonalityFactor = fixedAsset.Sezonowy != 0;
                suspensionsCalcFactor = fixedAsset.ZawieszenieAmoKst != 0;
            }
            logger = loggerFactory.CreateLogger<DepreciationValueComputerBase>();

            taxBalanceEvidenceMode = fixedAsset.Bilansowa != 0;

            depreciationRatesForMonthsDict = FillDepreciationRatesForMonthsDict(fixedAsset, balanceShhetMode);

            DepreciationAdditionalExtendedParameters = depreciationAdditionalExtendedParameters;

            liquidationDate = fixedAsset.DataPrz;

            if (seasonalityFactor)
            {
                FillSeasonalityDict(fixedAsset.ID, planYearMonthRange); // odczyt z DB do Dict
            }

            if (suspensionsCalcFactor)
            {
                FillSuspensionsDict(fixedAsset.ID, planYearMonthRange); // odczyt z DB do Dict
            }
        }

        private Dictionary<YearMonthRange, decimal> FillDepreciationRatesForMonthsDict(ISrodekTrwaly fixedAsset, bool balanceShhetMode)
        {
            var ret = new Dictionary<YearMonthRange, decimal>();
            foreach (ISrodekTrwalyZapisHist x in fixedAsset.ZapisyHist)
            {
                // A DataDo with year 1900 or earlier is treated as no end date; entries with an
                // identical range overwrite earlier ones through the indexer.
                var toYearMonth = AmoZapisHistHasCorrectDateTo(x) ? new YearMonth(x.DataDo) : new YearMonth(DateTime.MaxValue);
                ret[new YearMonthRange(new YearMonth(x.DataOd), toYearMonth)] = balanceShhetMode ? Convert.ToDecimal(x.StawkaBil) : Convert.ToDecimal(x.Stawka);
            }

            return ret;
        }

        private static bool AmoZapisHistHasCorrectDateTo(ISrodekTrwalyZapisHist amoZapisHist) => amoZapisHist.DataDo.Year > 1900;

        private void FillSeasonalityDict(int fixedAssetId, YearMonthRange planYearMonthRange)
        {
            logger.LogDebug("FillSeasonalityDict for {FixedAssetId}, {FromYearMonthRange}, {ToYearMonthRange}", fixedAssetId,
                planYearMonthRange.From.Month + "." + planYearMonthRange.From.Year,
                planYearMonthRange.To.Month + "." + planYearMonthRange.To.Year);

            var monthsDbExisting = ReadSeasonalitiesForFromToRange(fixedAssetId, planYearMonthRange);

            var yyyymmRange = planYearMonthRange.GetMonthsIncludingEndOfRange();
            // Every month of the plan range gets an entry, true when no masking row was read for
            // it; months outside the range have no entry and are counted as ordinary months.
            foreach (var ym in yyyymmRange.Select(ym => ym.AsInt()))
            {
                var pr = monthsDbExisting.Contains(ym);

                seasonalityMonthsDictionary[ym] = !pr;

                logger.LogDebug("adding month {Y100m} of value NOT {MonthExistsInDBDict}", ym, pr);
            }
        }

        private List<int> ReadSeasonalitiesForFromToRange(int srtId, YearMonthRange planYearMonthRange)
        {
            var rY = new List<int>();

            var prm = new
            {
                SrtID = srtId,
                RokMiesOd = planYearMonthRange.From.AsInt(),
                RokMiesDo = planYearMonthRange.To.AsInt()
            };

            var sql = "select SrM_Typ, SrM_RokMies from cdn.TrwaleMaska where srM_srTID = @SrtID and SrM_RokMies between @RokMiesOd AND @RokMiesDo";

            using (IDbConnection conn = optimaDbConnectionFactory.CreateCompanyConnection())
            {
                var sr = conn.Query<SeasonalitySqlQueryResult>(sql, prm).ToList();
                // Type 2 rows are used in balance-sheet mode or when the asset lacks Bilansowa
                // evidence; type 1 rows only in tax mode with it; other types are ignored.
                var balanceSheetCondition = BalanceSheetMode || !taxBalanceEvidenceMode;

                foreach (var x in sr)
                {
                    if (!balanceSheetCondition && x.SrM_Typ == 1)
                    {
                        rY.Add(x.SrM_RokMies);
                    }
                    else if (balanceSheetCondition && (x.SrM_Typ == 2))
                    {
                        rY.Add(x.SrM_RokMies);
                    }
                }

                return rY;
            }
        }

        private void FillSuspensionsDict(int fixedAssetId, YearMonthRange planYearMonthRange)
        {
            var monthsDbExisting = ReadSuspensions(fixedAssetId, planYearMonthRange);

            var yyyymmRange = planYearMonthRange.GetMonthsIncludingEndOfRange();
            foreach (var ym in yyyymmRange.Select(ym => ym.AsInt()))
            {
                var pr = monthsDbExisting.Contains(ym);

                // True marks a suspended month; unlike the seasonality dictionary the value is not
                // inverted.
                suspensionsPerMonthDictionary[ym] = pr;
            }
        }

        private IList<int> ReadSuspensions(int srtId, YearMonthRange planYearMonthRange)
        {
            IList<int> rY = new List<int>();

            var prm = new
            {
                SrtID = srtId,
                RokMiesOd = planYearMonthRange.From.AsInt(),
                RokMiesDo = planYearMonthRange.To.AsInt()
            };

            var sql =
                "select SrZA_Typ, SrZA_RokMies from cdn.TrwaleZawieszeniaAmo where SrZA_SrTID = @SrtID and SrZA_RokMies between @RokMiesOd AND @RokMiesDo";

            using (IDbConnection conn = optimaDbConnectionFactory.CreateCompanyConnection())
            {
                var sr = conn.Query<SuspensionsSqlQueryResult>(sql, prm).ToList();

                foreach (var x in sr)
                {
                    // Tax mode keeps only type 1 rows, while balance-sheet mode keeps rows of
                    // every type.
                    if (x.SrZA_Typ == 1 && !BalanceSheetMode)
                    {
                        rY.Add(x.SrZA_RokMies);
                    }
                    else if (BalanceSheetMode)
                    {
                        rY.Add(x.SrZA_RokMies);
                    }
                }
                return rY;
            }
        }

        public WriteOffData Compute(YearMonth yearAndMonth, DepreciationPlanElemData elemData)
        {
            // Set before the subclass calls so ComputeValue overrides can read the current month's
            // base through the field.
            BaseValueCurrMonth = elemData.BaseValueCurrMonth;

            if (yearAndMonth < new YearMonth(startDate))
            {
                // miesiąc tego planu jest wcześniejszy niż plan amortyzacji sydzr (data zaczęcia naliczania amo z sydzr)
                return ComputeEmptyWriteOfData();
            }

            var positiveComputedValueBase = ComputeValueBase(yearAndMonth, elemData);

            // The subclass value is computed from the base just returned, so ComputeValueBase must
            // run first.
            var rY = new WriteOffData(positiveComputedValueBase, ComputeValue(positiveComputedValueBase, yearAndMonth));
            rY.ForceComputed();
            return rY;
        }

        /// <summary>
        /// True only when the month equals both the DataPrz month and the start-date month; the
        /// subclasses then use StartValue as the base.
        /// </summary>
        protected bool ComputingForAssetAdmissionAndDepreciationStartMonth(YearMonth yearAndMonth) =>
            yearAndMonth == new YearMonth(liquidationDate) && yearAndMonth == new YearMonth(startDate);

        /// <summary>
        /// The defaults give a zero base and zero value; each subclass overrides both.
        /// </summary>
        protected virtual decimal ComputeValueBase(YearMonth yearAndMonth, DepreciationPlanElemData elemData)
        {
            BaseValueCurrMonth = elemData.BaseValueCurrMonth;
            return 0;
        }

        protected virtual decimal ComputeValue(decimal valueBase, YearMonth yearAndMonth) => 0;

        private WriteOffData ComputeEmptyWriteOfData() => new WriteOffData().ForceComputed();

        protected decimal ComputeValueProportionally(decimal basis, YearMonth yearAndMonth, decimal deprFactor)
        {
            logger.LogDebug("ComputeValueProportionally for {BalanceSheetMode}, {YearMonth}, {Basis}, {DeprFactor}", BalanceSheetMode, yearAndMonth.Month + "." + yearAndMonth.Year, basis, deprFactor);

            var accountingPeriod = GetAccountingPeriodByMonth(yearAndMonth);

            var accountingPeriodLength = accountingPeriod?.Length ?? 0;
            logger.LogDebug("{AccountingPeriodLength}", accountingPeriodLength);

            // No accounting period containing the month yields 0, before any month counting.
            if (accountingPeriod == null)
            {
                return 0;
            }

            var localBasis = basis;

            var computeInThisMonth = true;
            var depreciationMonthsCount = 0;
            CountMonthsForDepreciation(yearAndMonth, accountingPeriod, ref computeInThisMonth, ref depreciationMonthsCount);

            logger.LogDebug("{ComputeInThisMonth}, {DepreciationMonthsCount}", computeInThisMonth, depreciationMonthsCount);

            if (!BalanceSheetMode)
            {
                if (DepreciationAdditionalExtendedParameters.InvestmentReliefWhenReducingWriteOffs != 0)
                {
                    logger.LogDebug("(!) Decreasing localBasis {InvestmentReliefWhenReducingWriteOffs}", DepreciationAdditionalExtendedParameters.InvestmentReliefWhenReducingWriteOffs);
                }
                // The relief is subtracted in tax mode whether or not it is zero; the log line
                // above only notes a nonzero one.
                localBasis -= DepreciationAdditionalExtendedParameters.InvestmentReliefWhenReducingWriteOffs;
            }

            // Period length over counted months, times basis, factor and rate, over 12: length 12,
            // 12 counted, basis 12000, factor 1, rate 10 gives 100; with 10 counted it gives 120.
            // The division runs only when computeInThisMonth holds, and then the current month was
            // counted, so the divisor is at least 1.
            var rY = computeInThisMonth
               ? Convert.ToDecimal(accountingPeriodLength) / Convert.ToDecimal(depreciationMonthsCount) * localBasis * (deprFactor * GetDepreciationRate(yearAndMonth) / Convert.ToDecimal(100.0)) /
                 Convert.ToDecimal(12.0)
               : 0;

            logger.LogDebug("RETURNING {RetVal}", rY.ToString("0.00"));

            return rY;
        }

        /// <summary>
        /// The first range containing the month wins; with none, FirstOrDefault yields a default
        /// pair whose rate is 0, making the result 0.
        /// </summary>
        private decimal GetDepreciationRate(YearMonth key) => depreciationRatesForMonthsDict.FirstOrDefault(elem => elem.Key.From <= key && key <= elem.Key.To).Value;

        /// <summary>
        /// Walks every month of the period: counts those that take a share of the annual amount,
        /// and clears computeInThisMonth when the target month itself is excluded.
        /// </summary>
        private void CountMonthsForDepreciation(YearMonth yearAndMonth, AccountingPeriodYmData accountingPeriod, ref bool computeInThisMonth, ref int depreciationMonthsCount)
        {
            var yearMonthsInAccountingPeriod = new YearMonthRange(accountingPeriod.Start, accountingPeriod.End).GetMonthsIncludingEndOfRange();
            foreach (var currMonth in yearMonthsInAccountingPeriod)
            {
                var inDb = seasonalityMonthsDictionary.TryGetValue(currMonth.AsInt(), out bool monthEntryExistsInDB);
                var suspHappens = suspensionsPerMonthDictionary.TryGetValue(currMonth.AsInt(), out bool suspEntryExistsInDB);

                var monthToSkipDepreciation = false;
                var monthToCalcValueInCurrMonth = false;

                SkipMonthCheck(currMonth == yearAndMonth, inDb, monthEntryExistsInDB, ref monthToCalcValueInCurrMonth, ref monthToSkipDepreciation);
                // Runs after SkipMonthCheck so a suspension of the target month overrides a month
                // that seasonality had counted.
                SuspensionsCheck(currMonth == yearAndMonth, suspHappens, suspEntryExistsInDB, ref monthToCalcValueInCurrMonth, ref monthToSkipDepreciation);

                if (monthToSkipDepreciation)
                {
                    computeInThisMonth = false;
                }

                if (monthToCalcValueInCurrMonth)
                {
                    depreciationMonthsCount++;
                }
            }
        }

        /// <summary>
        /// With seasonality off or the month outside the plan range, the month is counted. An
        /// unmasked month is counted. A masked month is never counted, and if it is the target
        /// month, depreciation for it is skipped.
        /// </summary>
        private void SkipMonthCheck(bool checkedMonthEqualsCurrMonth, bool zawieszeniaHasMonth, bool zawieszeniaMonthNotOutsideOfRange, ref bool monthToCalcValueInCurrMonth, ref bool monthToSkipDepreciation)
        {
            if (seasonalityFactor && zawieszeniaHasMonth)
            {
                if (zawieszeniaMonthNotOutsideOfRange)
                {
                    monthToCalcValueInCurrMonth = true;
                }
                else if (checkedMonthEqualsCurrMonth)
                {
                    monthToSkipDepreciation = true;
                }
            }
            else
            {
                monthToCalcValueInCurrMonth = true;
            }
        }

        /// <summary>
        /// Only the target month is affected: it is skipped and uncounted. A suspended other month
        /// keeps whatever SkipMonthCheck decided, so it still enters the divisor.
        /// </summary>
        private void SuspensionsCheck(bool checkedMonthEqualsCurrMonth, bool suspHappens, bool suspEntryExistsInDB, ref bool monthToCalcValueInCurrMonth, ref bool monthToSkipDepreciation)
        {
            if (suspensionsCalcFactor && suspHappens && suspEntryExistsInDB)
            {
                if (checkedMonthEqualsCurrMonth)
                {
                    monthToSkipDepreciation = true;
                    monthToCalcValueInCurrMonth = false;
                }
            }
        }

        /// <summary>
        /// Returns the first dictionary value whose Start..End contains the month, or null when
        /// none does, which ComputeValueProportionally turns into 0.
        /// </summary>
        private AccountingPeriodYmData GetAccountingPeriodByMonth(YearMonth key)
        {
            AccountingPeriodYmData result = null;
            foreach (var val in DepreciationAdditionalExtendedParameters.AccountingPeriodYmDataDict.Select(kvp => kvp.Value))
            {
                if (key >= val.Start && key <= val.End)
                {
                    result = val;
                    break;
                }
            }

            return result;
        }

        #region SqlDto
        /// <summary>
        /// Dapper fills these fields by column name from the TrwaleMaska query;
        /// SuspensionsSqlQueryResult serves the TrwaleZawieszeniaAmo query the same way.
        /// </summary>
        private sealed class SeasonalitySqlQueryResult
        {
            public byte SrM_Typ;
            public int SrM_RokMies;
        }

        private sealed class SuspensionsSqlQueryResult
        {
            public byte SrZA_Typ;
            public int SrZA_RokMies;
        }
        #endregion
    }
}
