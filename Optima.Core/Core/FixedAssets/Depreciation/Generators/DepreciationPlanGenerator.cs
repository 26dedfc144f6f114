/*
 * Builds month-by-month depreciation plans for one or more assets, with parallel figures for the
 * tax (cost) book and the balance-sheet book. Each public entry point loads the asset, stores the
 * call's parameters in instance fields, reads rounding settings and accounting periods, and then
 * calls PreparePlan. PreparePlan validates the asset, builds the seasonality and suspension
 * lookups, and walks every month of the range. For each month, history sums come from the database
 * and the planned write-off comes from a method-specific value computer. Earlier elements of the
 * same accounting period drive a cumulative rounding correction and the net values. All of this
 * state lives in fields, so config and periods must be loaded before PreparePlan, and one instance
 * serves one asset at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Optima.Core.Abstractions;
using Optima.Core.AssemblyHandlers;
using Optima.Results;
using Optima.Results.Abstraction;
using Optima.Core.Common;
using System.Data;
using Microsoft.Extensions.Logging;
using Optima.Core.FixedAssets.Config;
using Dapper;
using CDNSrtb;
using Optima.Core.FixedAssets.Depreciation.Generators.ValueComputers;
using System.Linq;
using Optima.Core.FixedAssets.Database.DataAccess;
using Optima.Core.FixedAssets.Resources;
using Optima.Results.Messages.Abstraction;
using Optima.Results.Messages;

namespace Optima.Core.FixedAssets.Depreciation.Generators
{
    /// <summary>
    /// Klasa służy do generowania planu amortyzacji
    /// </summary>
    public class DepreciationPlanGenerator : IDepreciationPlanGenerator
    {
        /// <summary>
        /// Opens company-database connections for the mask, suspension and history queries. It is
        /// also handed to every value computer and to the accounting-period service.
        /// </summary>
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
        /// <summary>
        /// Creates the sessions through which the asset object is loaded by its ID.
        /// </summary>
        private readonly IOptimaApplication _optimaApplication;
        /// <summary>
        /// Read in SetConfigValues for the investment-settling switch, the rounding unit and the
        /// ignore-decimals flag. It is also passed to the accounting-period service.
        /// </summary>
        private readonly IOptimaConfiguration _optimaConfiguration;
        /// <summary>
        /// Kept so that each value computer created per plan can receive it along with the other
        /// dependencies.
        /// </summary>
        private readonly ILoggerFactory _loggerFactory;
        private readonly ILogger<DepreciationPlanGenerator> _logger;
        /// <summary>
        /// Receives warnings and errors meant for the user-facing log, separately from the
        /// diagnostic messages written through _logger.
        /// </summary>
        private readonly IOptimaLogsService _optimaLogsService;
        /// <summary>
        /// Produces the localized error texts that name the asset and, for some messages, say
        /// whether a plan or a document was being generated.
        /// </summary>
        private readonly FixedAssetsResourceWrapper _fixedAssetsResourceWrapper;

        /// <summary>
        /// Per-call state. An instance handles one asset at a time and is not reentrant: concurrent
        /// calls would overwrite these fields.
        /// </summary>
        private ISrodekTrwaly _assetObj;
        /// <summary>
        /// True only for GenerateForDocument. It selects document-month rules in period selection,
        /// in range resolution and in the fully-depreciated check.
        /// </summary>
        private bool _isDocumentGeneration;
        /// <summary>
        /// The working range. TrySetYearMonthRangeFromAssetStart,
        /// IsYearBelongingToAccountingPeriodChanged,
        /// AdjustYearMonthRangeFromThroughAccountingPeriod and SetYearsForGeneratedPlan all rewrite
        /// it. The value computers receive whatever it holds when they are built, so the order of
        /// these calls matters.
        /// </summary>
        private YearMonthRange _yearMonthRange;
        /// <summary>
        /// Null in plan mode. Its Value is read only on branches guarded by _isDocumentGeneration
        /// or HasValue.
        /// </summary>
        private YearMonth? _documentYearMonth;
        private DepreciationAdditionalParameters _depreciationAdditionalParameters;

        /// <summary>
        /// Rebuilt for each plan by prepareTaxDepreciationMethod. It is left null when the method
        /// is DoNotDepreciate or unrecognized, and ComputeDepreciationValues then yields a zero
        /// write-off.
        /// </summary>
        private IDepreciationValueComputer _depreciationTaxValueComputer;
        /// <summary>
        /// The computer used by ComputeDepreciationValuesByNaturalMethod. It is the main tax
        /// computer for the natural method and a separate linear computer otherwise.
        /// </summary>
        private IDepreciationValueComputer _depreciationTaxValueComputerAnotherAssetObjMethod;
        /// <summary>
        /// Balance-sheet counterpart of the tax computer. It is built with the balance-sheet flag
        /// set to true and is left null under the same conditions.
        /// </summary>
        private IDepreciationValueComputer _depreciationAccountingValueComputer;
        /// <summary>
        /// Balance-sheet computer used by ComputeDepreciationValuesByNaturalMethod, chosen the same
        /// way as its tax counterpart.
        /// </summary>
        private IDepreciationValueComputer _depreciationAccountingValueComputerAnotherAssetObjMethod;

        /// <summary>
        /// Read from the "RozliczacInwestycje" setting. Its only use here is deciding whether
        /// _investmentReliefOpt2 is refreshed from the asset.
        /// </summary>
        private int _settlingInvestments; // 0 - nie; 1 - tak
        /// <summary>
        /// The rounding unit read from "ZaokraglenieAmortyzacji". It drives RoundDepreciationValue
        /// and scales both the fully-depreciated tolerance and the small-remainder limit.
        /// SetConfigValues replaces zero with 0.01.
        /// </summary>
        private decimal _doNotConsiderDecimalPlacesIn;
        /// <summary>
        /// True when the "GroszePrzyAmortyzacji" setting equals "1". It routes
        /// CheckAssetValueAndSetWriteOffsPlan to the raw correction path, which recomputes only at
        /// the ends of stretches.
        /// </summary>
        private bool _doesNotConsiderDecimalPlaces;
        /// <summary>
        /// Only the values are ever iterated, in the dictionary's enumeration order. The loops
        /// where the last matching period wins therefore depend on that order.
        /// </summary>
        private IDictionary<int, AccountingPeriodYmData> _accountingPeriodYmDataDict;
        /// <summary>
        /// Taken from the asset for every plan. It is subtracted in the tax caps and in the tax
        /// fully-depreciated tolerance check, but never on the balance-sheet side.
        /// </summary>
        private decimal _investmentRelief;
        /// <summary>
        /// Passed to every value computer inside DepreciationAdditionalExtendedParameters.
        /// </summary>
        private decimal _investmentReliefOpt2;

        /// <summary>
        /// The seasonality flag is true when the month is not excluded by season. The suspension
        /// flag below it is true when the month is suspended. The two have opposite meanings.
        /// </summary>
        private readonly Dictionary<int, bool> _costSeasonalityDictionary = new Dictionary<int, bool>();           // true - miesiąc nie jest wyłączony sezonowo
        private readonly Dictionary<int, bool> _balanceSheetSeasonalityDictionary = new Dictionary<int, bool>();   // true - miesiąc nie jest wyłączony sezonowo
        /// <summary>
        /// Keys in all four dictionaries are YearMonth.AsInt values for the months of the plan
        /// range. A month outside the range has no key.
        /// </summary>
        private readonly Dictionary<int, bool> _costSuspensionsDictionary = new Dictionary<int, bool>();           // true - miesiąc zawieszony
        private readonly Dictionary<int, bool> _balanceSheetSuspensionsDictionary = new Dictionary<int, bool>();   // true - miesiąc zawieszony

        /// <summary>
        /// Plan mode is simply not document mode. It enables the range realignment and the zeroing
        /// after disposal in PreparePlan.
        /// </summary>
        private bool IsPlanGeneration => !_isDocumentGeneration;

        /// <summary>
        /// These properties expose the live fields, so after a call they reflect the asset most
        /// recently generated.
        /// </summary>
        public IDictionary<int, AccountingPeriodYmData> AccountingPeriodYmDataDict => _accountingPeriodYmDataDict;
        public decimal InvestmentRelief => _investmentRelief;
        public Dictionary<int, bool> CostSuspensionsDictionary => _costSuspensionsDictionary;
        public Dictionary<int, bool> BalanceSheetSuspensionsDictionary => _balanceSheetSuspensionsDictionary;


        /// <summary>
        /// Only stores dependencies and creates the logger. No per-asset state exists until one of
        /// the Generate methods runs.
        /// </summary>
        public DepreciationPlanGenerator(
            IOptimaDbConnectionFactory optimaDbConnectionFactory
            , IOptimaApplication optimaApplication
            , IOptimaConfiguration optimaConfiguration
            , ILoggerFactory loggerFactory
            , IOptimaLogsService optimaLogsService
            , FixedAssetsResourceWrapper fixedAssetsResourceWrapper)
        {
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
            _optimaApplication = optimaApplication;
            _optimaConfiguration = optimaConfiguration;
            _loggerFactory = loggerFactory;
            _logger = _loggerFactory.CreateLogger<DepreciationPlanGenerator>();
            _optimaLogsService = optimaLogsService;
            _fixedAssetsResourceWrapper = fixedAssetsResourceWrapper;
        }



        /// <summary>
        /// Metoda tworz plan amortyzacji dla wskazanych identyfikatorów środków trwałych oraz wartości niematerialnych i prawnych
        /// </summary>
        public List<OptimaResult<DepreciationPlan>> Generate(ICollection<int> fixedAssetsIDs, YearMonthRange yearMonthRange, DepreciationAdditionalParameters depreciationAdditionalParameters)
        {
            _logger.LogInformation("Generacja planów amortyzacji dla zadanych dla zadanych {ObjType} za okres od {YearMonthFrom} do {YearMonthTo}",
                depreciationAdditionalParameters.StWn == AssetType.NormalAsset ? "środków trwałych" : "wartosci niematerialnych i prawnych",
                yearMonthRange.From.ToString(), yearMonthRange.To.ToString());

            var plans = new List<OptimaResult<DepreciationPlan>>();
            // Assets are processed one after another on the same instance. Each call overwrites
            // the per-call fields, and results keep the order of the IDs. A failure caught inside
            // PreparePlan comes back as a failed result and does not stop the loop. A duplicate ID
            // produces a second, independently generated plan.
            foreach (int fixedAssetId in fixedAssetsIDs)
            {
                var result = Generate(fixedAssetId, yearMonthRange, depreciationAdditionalParameters);
                plans.Add(result);
            }

            return plans;
        }

        /// <summary>
        /// Metoda tworzy plan amortyzacji
        /// Może zmieniać zakres miesięcy wynikowego planu (zawęzenie lub wydłużenie) w porównaniu do przekazanego parametru
        /// </summary>    
        public OptimaResult<DepreciationPlan> Generate(int fixedAssetId, YearMonthRange yearMonthRange, DepreciationAdditionalParameters depreciationAdditionalParameters)
        {
            // Clears document-mode state left by an earlier GenerateForDocument call on this
            // reused instance.
            _isDocumentGeneration = false;
            _documentYearMonth = null;
            _yearMonthRange = yearMonthRange;
            _depreciationAdditionalParameters = depreciationAdditionalParameters;
            // The session is disposed when this block ends, so everything that reads the asset
            // must finish inside it.
            using (IOptimaSession session = _optimaApplication.CreateSession())
            {
                // The asset is loaded through the session and kept in _assetObj, which every later
                // step reads.
                _assetObj = session.CreateObject<SrodekTrwaly>(fixedAssetId);

                _logger.LogInformation("Generacja planu amortyzacji dla {ObjName} za okres od {YearMonthFrom} do {YearMonthTo}",
                    _assetObj.FullDisplayIdent, yearMonthRange.From.ToString(), yearMonthRange.To.ToString());

                // Must run before PreparePlan. It sets the rounding unit and flags and loads the
                // accounting periods for the years of the requested range.
                FetchConfigValuesFromDatabase();

                if (_depreciationAdditionalParameters.IncludeExistingDocumentsWriteOffs)
                {
                    // Replaces the periods just loaded with periods reaching back to the take-over
                    // year. For example, an asset taken over in 2018 with a range ending in 2023
                    // loads the periods for 2018 through 2023, so document history before the
                    // range can be placed in a period.
                    GetAccountingPeriodsInformation(_assetObj.DataPrz.Year, _yearMonthRange.To.Year);
                }

                // Needs both the loaded asset and _settlingInvestments from the config step, so it
                // comes after both.
                AssetFixAssetSpecificConfigValues();

                // The plan is built and returned inside the using block, so the session is
                // disposed only after every read of the asset is done.
                return PreparePlan();
            }
        }

        /// <summary>
        /// Zwraca plan amortyzacji dla przekazanego środka trwałego w oparciu o zakres z dokumentem
        /// </summary>
        public OptimaResult<DepreciationPlan> GenerateForDocument(int fixedAssetId, YearMonth documentYearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters)
        {
            // Convenience overload that loads the asset by ID in its own session before taking the
            // shared document path.
            return PrepareForDocumentGeneration(fixedAssetId, documentYearAndMonth, depreciationAdditionalParameters);
        }
        public OptimaResult<DepreciationPlan> GenerateForDocument(ISrodekTrwaly fixedAsset, YearMonth documentYearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters)
        {
            // Overload for callers that already hold a loaded asset object, so no new session is
            // opened here.
            return PrepareForDocumentGeneration(fixedAsset, documentYearAndMonth, depreciationAdditionalParameters);
        }
        /// <summary>
        /// The using declaration keeps the session alive until the inner call below has returned.
        /// </summary>
        private OptimaResult<DepreciationPlan> PrepareForDocumentGeneration(int fixedAssetId, YearMonth documentYearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters)
        {
            using IOptimaSession session = _optimaApplication.CreateSession();
            _assetObj = session.CreateObject<SrodekTrwaly>(fixedAssetId);
            return PrepareForDocumentGeneration(_assetObj, documentYearAndMonth, depreciationAdditionalParameters);
        }
        private OptimaResult<DepreciationPlan> PrepareForDocumentGeneration(ISrodekTrwaly fixedAsset, YearMonth documentYearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters)
        {
            // Set before YearMonthRangeForDocumentIncluded, because the range and period helpers
            // branch on document mode.
            _isDocumentGeneration = true;
            _documentYearMonth = documentYearAndMonth;
            _depreciationAdditionalParameters = depreciationAdditionalParameters;
            _assetObj = fixedAsset;

            _logger.LogInformation(
                "Generacja planu amortyzacji dla {ObjName} na potrzeby generacji dokumnentu za miesiąc {YearMonth}",
                _assetObj.FullDisplayIdent, documentYearAndMonth.ToString());

            // Document mode loads periods from the take-over year to the document year, then
            // widens the range to whole accounting periods.
            YearMonthRangeForDocumentIncluded();

            if (depreciationAdditionalParameters.IncludeExistingDocumentsWriteOffs)
            {
                // _yearMonthRange now holds the widened document range. The periods are reloaded
                // from the take-over year to that range's end year.
                GetAccountingPeriodsInformation(_assetObj.DataPrz.Year, _yearMonthRange.To.Year);
            }

            // Loads the investment relief values from the asset before the plan is computed.
            AssetFixAssetSpecificConfigValues();

            return PreparePlan();
        }

        /// <summary>
        /// Pobiera wartości konfiguracji
        /// </summary>
        private void FetchConfigValuesFromDatabase()
        {
            // Only the years are used, so whole accounting periods spanning those years are
            // loaded.
            int yearFrom = _yearMonthRange.From.Year;
            int yearTo = _yearMonthRange.To.Year;
            SetConfigValues(yearFrom, yearTo);
        }

        /// <summary>
        /// Uzupełnienie takich wartości jak _investmentRelief, _investmentReliefOpt2 wymaga załadowania obiektu _assetObj
        /// </summary>
        private void AssetFixAssetSpecificConfigValues()
        {
            // The option-2 relief is set only when investment settling is on. Otherwise it keeps
            // its previous value, since the instance is reused.
            if (_settlingInvestments == 1)
            {
                _investmentReliefOpt2 = _assetObj.UlgaInwestyc;
            }
            // The relief is refreshed from the asset for every plan and feeds the tax caps and the
            // tax tolerance check.
            _investmentRelief = _assetObj.UlgaInwestyc;
        }

        private void YearMonthRangeForDocumentIncluded()
        {
            // Loads config and periods from the take-over year to the document year, so the period
            // dictionary exists before the range is widened below.
            SetConfigValues(_assetObj.DataPrz.Year, _documentYearMonth.Value.Year);

            // Both ends are the document month, so the result covers the accounting period that
            // contains it. The out argument writes straight into _yearMonthRange.
            GetPeriodIfAssetIsBuiltForDocumentGeneration(_documentYearMonth.Value, _documentYearMonth.Value, out _yearMonthRange);
        }

        private void GetPeriodIfAssetIsBuiltForDocumentGeneration(YearMonth rangeStartMonth, YearMonth rangeEndMonth, out YearMonthRange yearMonthRange)
        {
            // Defaults to the whole calendar years when no accounting period contains the document
            // month. For example, a document in 2023-05 gives 2023-01..2023-12.
            YearMonth firstMonth = new YearMonth(rangeStartMonth.Year, 1);
            YearMonth endMonth = new YearMonth(rangeEndMonth.Year, 12);

            // Widens the range to the accounting periods that contain both ends. For example, a
            // period running 2023-07..2024-06 turns a 2024-03 document into 2023-07..2024-06.
            foreach (AccountingPeriodYmData period in _accountingPeriodYmDataDict.Select(kvp => kvp.Value))
            {
                //jeśli początek zakresu zawiera sie w danym roku obrachunkowym
                if (rangeStartMonth >= period.Start && rangeStartMonth <= period.End)
                {
                    //ustawiamy datę początku na datę rozpoczęcia tego roku obrachunkowego
                    firstMonth = period.Start;
                }
                //jeśli koniec zakresu zawiera sie w danym roku obrachunkowym
                if (rangeEndMonth >= period.Start && rangeEndMonth <= period.End)
                {
                    //ustawiamy datę końca na datę końca tego roku obrachunkowego
                    endMonth = period.End;
                }
            }

            // Built from the defaults, or from whichever periods matched during the loop.
            yearMonthRange = new YearMonthRange(firstMonth, endMonth);
        }

        private OptimaResult<DepreciationPlan> PreparePlan()
        {
            try
            {
                // Fails the whole plan when no accounting period covers the range start.
                if (TryGetYearMonthRangeFromAssetStartDate(out var yearMonthRange) is false || yearMonthRange is null)
                {
                    // The message comes from the resource wrapper and names the asset. The same
                    // text is logged and returned.
                    var error = _fixedAssetsResourceWrapper.DepreciationPlanNoPeriod(_assetObj);
                    _logger.LogError(error);
                    return OptimaResult<DepreciationPlan>.Fail(new ErrorDto(error));
                }

                // Stays false in document mode and when existing documents are included, so in
                // those cases no months are trimmed later.
                bool isYearBelongingToAccountingPeriodChanged = false;
                // Keeps the caller's original start month. The range may be widened back to the
                // start of an accounting period, and the extra months are trimmed later.
                YearMonth tmpYearMonthRangeFrom = _yearMonthRange.From;
                // tmpYearMonthFrom holds the year and tmpYearMonthTo holds the month of the
                // caller's start. They are always passed on as a pair.
                int tmpYearMonthFrom = tmpYearMonthRangeFrom.Year;
                int tmpYearMonthTo = tmpYearMonthRangeFrom.Month;

                // Only for plan generation without existing documents: the range start is moved to
                // the accounting period containing the take-over date.
                if (IsPlanGeneration && _depreciationAdditionalParameters.IncludeExistingDocumentsWriteOffs is false)
                {
                    // Replaces the range from TryGetYearMonthRangeFromAssetStartDate with one
                    // whose start is aligned to the accounting periods. The out flag records
                    // whether the start moved away from the caller's month.
                    yearMonthRange = GetYearMonthRangeBasedOnAccountingPeriodForMonth(tmpYearMonthFrom, tmpYearMonthTo,
                        out isYearBelongingToAccountingPeriodChanged);
                }

                // The header is copied from the asset. The method codes are cast to
                // DepreciationMethod and the rates and coefficients are converted to decimal.
                // IsAccounting is true for any nonzero Bilansowa.
                var depreciationPlan = new DepreciationPlan
                {
                    SrTId = _assetObj.ID,
                    FullDisplayIdent = _assetObj.FullDisplayIdent,
                    Name = _assetObj.Nazwa1,
                    OrderNumber = _assetObj.Lp,
                    InventoryNumber = _assetObj.NrInwent,
                    KRST = _assetObj.KRST,
                    DepreciationMethod = (DepreciationMethod)_assetObj.Metoda,
                    DepreciationRate = Convert.ToDecimal(_assetObj.Stawka),
                    DepreciationCoefficient = Convert.ToDecimal(_assetObj.Wspolczynnik),
                    DepreciationMethodAccounting = (DepreciationMethod)_assetObj.MetodaBil,
                    DepreciationRateAccounting = Convert.ToDecimal(_assetObj.StawkaBil),
                    DepreciationCoefficientAccounting = Convert.ToDecimal(_assetObj.WspolczynnikBil),
                    IsAccounting = _assetObj.Bilansowa != 0,
                    InvestmentRelief = _assetObj.UlgaInwestyc
                };

                // Receives the text of whichever validation step fails first, for logging and for
                // the failed result.
                string message;
                // The state check must run before the seasonality dictionaries are built and
                // before any per-month query.
                if(CheckAssetState(new YearMonth(_yearMonthRange.From.Year, _yearMonthRange.From.Month), out message) == false)
                {
                    _logger.LogError(message);
                    return OptimaResult<DepreciationPlan>.Fail(new ErrorDto(message));
                }

                // Rebuilds all four dictionaries for this asset. The generator instance is reused
                // across assets, so values left from a previous asset must not leak.
                EnableAssetSeasonalityAndSuspension(yearMonthRange);

                // Always passes in plan mode. In document mode it needs the dictionaries built
                // just above.
                if (IsDocumentMonthSubjectToDepreciation(out message) == false)
                {
                    _logger.LogError(message);
                    return OptimaResult<DepreciationPlan>.Fail(new ErrorDto(message));
                }

                // tmpYearMonthRangeFrom serves as the issuing month. Only months from that month
                // onwards add to the plan totals.
                var resultDepreciationPlanElement = FillDepreciationPlanElements(yearMonthRange, tmpYearMonthRangeFrom,
                    depreciationPlan);
                // The first failing month aborts the plan, and its messages are passed back
                // unchanged.
                if (resultDepreciationPlanElement.IsFail)
                {
                    return OptimaResult<DepreciationPlan>.Fail(resultDepreciationPlanElement.Messages.ToArray());
                }

                // Removes the months before the caller's start that were added only to compute
                // period-based values.
                if (isYearBelongingToAccountingPeriodChanged)
                {
                    // Also resets _yearMonthRange.From to the caller's start, so the success
                    // message reports the range the caller asked for.
                    SetYearsForGeneratedPlan(tmpYearMonthFrom, tmpYearMonthTo, depreciationPlan);
                }

                if (IsPlanGeneration)
                {
                    // Disposed or sold assets get their values zeroed after the disposal month.
                    if (_assetObj.Stan == 1 || _assetObj.Stan == 2)
                    {
                        // Runs only after trimming, so it zeroes only the elements actually
                        // returned.
                        ResetGrossAndNetValuesForDisposedOrSold(depreciationPlan);
                    }
                }

                // Works on the final element list, after trimming and after zeroing for disposal.
                RoundRemainingAmountForSuperAmortizedDisposedAssets(depreciationPlan);

                // Logs and wraps the plan with an informational message that states the final
                // range.
                return GetPlanResult(depreciationPlan);
            }
            catch (Exception e)
            {
                // Any exception raised while preparing the plan becomes a failed result instead of
                // propagating to the caller.
                return LogAndReturnErrorResultPlan(e);
            }
        }

        /// <summary>
        /// Prepares the four month lookups used by the look-ahead logic and by the document-month
        /// check. A book whose flag is off keeps empty dictionaries.
        /// </summary>
        private void EnableAssetSeasonalityAndSuspension(YearMonthRange yearMonthRange)
        {
            // Clearing here matters because later lookups treat a missing key as no restriction.
            _costSeasonalityDictionary.Clear();
            _balanceSheetSeasonalityDictionary.Clear();
            _costSuspensionsDictionary.Clear();
            _balanceSheetSuspensionsDictionary.Clear();

            // Any nonzero Sezonowy or SezonowyBil value turns seasonality on for that book.
            bool isSeasonalityForCost = _assetObj.Sezonowy != 0;
            bool isSeasonalityForAccounting = _assetObj.SezonowyBil != 0;

            if (isSeasonalityForCost || isSeasonalityForAccounting)
            {
                // Skipped when neither book is seasonal. The dictionaries then stay empty, and
                // every month reads as active.
                PrepareMonthSeasonDictionary(yearMonthRange, isSeasonalityForCost, isSeasonalityForAccounting);
            }

            bool isSuspensionForCost = _assetObj.ZawieszenieAmoKst != 0;
            bool isSuspensionForAccounting = _assetObj.ZawieszenieAmoBil != 0;

            if (isSuspensionForCost || isSuspensionForAccounting)
            {
                // Skipped when neither book has suspensions, so every month then reads as not
                // suspended.
                PrepareMonthSuspensionDictionary(yearMonthRange, isSuspensionForCost, isSuspensionForAccounting);
            }
        }

        /// <summary>
        /// Both the log entry and the returned message report _yearMonthRange as it stands after
        /// any trimming.
        /// </summary>
        private OptimaResult<DepreciationPlan> GetPlanResult(DepreciationPlan depreciationPlan)
        {
            _logger.LogInformation("Wygenerowano plan dla {ObjName} za okres od {YearMonthFrom} do {YearMonthTo}",
                _assetObj.FullDisplayIdent, _yearMonthRange.From.ToString(), _yearMonthRange.To.ToString());


            // The message is interpolated directly and is not taken from the resource wrapper.
            var message = new InformationDto($"Wygenerowano plan dla {_assetObj.FullDisplayIdent} za okres od {_yearMonthRange.From} do {_yearMonthRange.To}");

            return OptimaResult<DepreciationPlan>.Ok(depreciationPlan, message);
        }

        private OptimaResult<DepreciationPlan> LogAndReturnErrorResultPlan(Exception e)
        {
            // Relies on _assetObj, which is always assigned before PreparePlan runs.
            _logger.LogError(e,
                "Nie wygenerowano planu dla {ObjName} za okres od {YearMonthFrom} do {YearMonthTo}",
                _assetObj.FullDisplayIdent, _yearMonthRange.From.ToString(), _yearMonthRange.To.ToString());

            // The wrapper builds the error from the asset, the generation mode and the exception.
            ErrorDto error = _fixedAssetsResourceWrapper.DepreciationPlanGenerationError(_assetObj, _isDocumentGeneration, e);

            return OptimaResult<DepreciationPlan>.Fail(error);
        }

        /// <summary>
        /// Two steps. The first may move the start to the period containing the take-over date. The
        /// second aligns the start month to a period spanning the start year and may also raise the
        /// flag.
        /// </summary>
        private YearMonthRange GetYearMonthRangeBasedOnAccountingPeriodForMonth(int yearMonthRangeFromYear, int yearMonthRangeFromMonth, out bool isYearBelongingToAccountingPeriodChanged)
        {
            // This call also rewrites _yearMonthRange.From when a period contains the take-over
            // month.
            isYearBelongingToAccountingPeriodChanged =
                IsYearBelongingToAccountingPeriodChanged(yearMonthRangeFromYear, yearMonthRangeFromMonth);
            return AdjustYearMonthRangeFromThroughAccountingPeriod(yearMonthRangeFromYear, yearMonthRangeFromMonth, ref isYearBelongingToAccountingPeriodChanged);
        }

        /// <summary>
        /// Searches for the accounting period containing the take-over month and moves the range
        /// start to that period's first month.
        /// </summary>
        private bool IsYearBelongingToAccountingPeriodChanged(int yearMonthRangeFromYear, int yearMonthRangeFromMonth)
        {
            bool isYearBelongingToAccountingPeriodChanged = false;
            int year = 0;
            int month = 0;

            // The take-over date, reduced to year and month, decides which period the plan is
            // anchored to.
            YearMonth assetDate = new YearMonth(_assetObj.DataPrz);
            foreach (AccountingPeriodYmData period in _accountingPeriodYmDataDict.Select(kvp => kvp.Value))
            {
                // The first period in enumeration order that contains the take-over month is used.
                if (assetDate >= period.Start && assetDate <= period.End)
                {
                    year = period.Start.Year;
                    month = period.Start.Month;

                    // The range start moves to the period containing the take-over date. The flag
                    // stays false only when the caller's start was already that month.
                    if ((_yearMonthRange.From.Year == yearMonthRangeFromYear)
                        && (_yearMonthRange.From.Month == yearMonthRangeFromMonth))
                    {
                        // When _yearMonthRange.From still equals the values PreparePlan saved, the
                        // loop stops with the flag false. The start is still moved below.
                        break;
                    }

                    isYearBelongingToAccountingPeriodChanged = true;
                    break;
                }
            }

            // Both stay zero when no period contains the take-over month. The range is then left
            // unchanged.
            if (year != 0 && month != 0)
            {
                // Example: with a take-over in 2022-03 and a period of 2022-01..2022-12, From
                // becomes 2022-01 and To is kept.
                _yearMonthRange = new YearMonthRange(new YearMonth(year, month), _yearMonthRange.To);
            }

            return isYearBelongingToAccountingPeriodChanged;
        }

        /// <summary>
        /// Keeps the start year and moves the start month to the first month of the last period
        /// whose years span that year.
        /// </summary>
        private YearMonthRange AdjustYearMonthRangeFromThroughAccountingPeriod(int yearMonthRangeFromYear, int yearMonthRangeFromMonth, ref bool isYearBelongingToAccountingPeriodChanged)
        {
            // Despite the names, monthFrom holds a year and monthTo a month. The loop keeps the
            // start month of the last period spanning that year.
            int monthFrom = _yearMonthRange.From.Year;
            int monthTo = _yearMonthRange.From.Month;

            foreach (AccountingPeriodYmData period in _accountingPeriodYmDataDict.Select(kvp => kvp.Value))
            {
                // A period spans the year when the year lies between the period's start year and
                // end year, inclusive.
                bool isBetweenPeriodsIfSplit = monthFrom >= period.Start.Year && monthFrom <= period.End.Year;

                if (!isBetweenPeriodsIfSplit)
                {
                    continue;
                }

                // Later matches overwrite earlier ones. Example: with periods 2022-07..2023-06 and
                // 2023-07..2024-06 and a start of 2023-03, both span 2023 and the last gives month
                // 7.
                monthTo = period.Start.Month;

                if ((period.Start.Year == yearMonthRangeFromYear)
                    && (period.Start.Month == yearMonthRangeFromMonth))
                {
                    // A period that begins exactly at the caller's start does not raise the flag.
                    continue;
                }

                // Once raised by any spanning period, the flag stays true for the rest of the
                // loop.
                isYearBelongingToAccountingPeriodChanged = true;
            }

            // The month is replaced while the year is kept. In the example above the start becomes
            // 2023-07.
            if (monthTo != _yearMonthRange.From.Month)
            {
                _yearMonthRange = new YearMonthRange(new YearMonth(_yearMonthRange.From.Year, monthTo), _yearMonthRange.To);
            }

            // Returns the updated field itself, which PreparePlan then uses as the plan's range.
            return _yearMonthRange;
        }

        /// <summary>
        /// Returns the field's range as it is when both months are set. Otherwise both ends are
        /// resolved from the accounting periods.
        /// </summary>
        private bool TryGetYearMonthRangeFromAssetStartDate(out YearMonthRange yearMonthRange)
        {
            // Stays null on failure or when the end cannot be resolved. PreparePlan treats null as
            // an error even when true is returned.
            yearMonthRange = null;

            // A month of zero on either end means the range has not been resolved yet, so it is
            // derived from the accounting periods.
            if (!(_yearMonthRange.From.Month == 0) && !(_yearMonthRange.To.Month == 0))
            {
                yearMonthRange = _yearMonthRange;
                return true;
            }

            // Without a period containing the start year, a warning has already been logged and
            // the plan cannot start.
            if (!TrySetYearMonthRangeFromAssetStart(out var yearAndMonthFrom))
            {
                return false;
            }

            // This call never fails, but it may leave yearAndMonthTo null when no period spans the
            // end year.
            SetYearMonthRangeToAssetStart(out var yearAndMonthTo);

            // When the end is unresolved, the out value stays null while the method still returns
            // true, and PreparePlan reports no period.
            if (yearAndMonthFrom != null && yearAndMonthTo != null)
            {
                yearMonthRange = new YearMonthRange(yearAndMonthFrom.Value, yearAndMonthTo.Value);
            }

            return true;
        }

        /// <summary>
        /// Picks the start of a period spanning the range's start year and writes its month into
        /// _yearMonthRange.From.
        /// </summary>
        private bool TrySetYearMonthRangeFromAssetStart(out YearMonth? yearAndMonthFrom)
        {
            yearAndMonthFrom = null;
            int month = 0;
            foreach (AccountingPeriodYmData period in _accountingPeriodYmDataDict.Select(kvp => kvp.Value))
            {
                // Periods whose years do not include the start year are ignored.
                if (_yearMonthRange.From.Year < period.Start.Year || _yearMonthRange.From.Year > period.End.Year)
                {
                    continue;
                }
                
                // In document mode only periods starting on or before the document month are used.
                // The last matching period wins.
                if (!_isDocumentGeneration)
                {
                    month = period.Start.Month;
                    yearAndMonthFrom = period.Start;
                }
                else if (new YearMonth(period.Start.Year, period.Start.Month) <= _documentYearMonth.Value)
                {
                    month = period.Start.Month;
                    yearAndMonthFrom = period.Start;
                }

            }

            // Only the month is taken from the period. The start year is kept.
            if (month != 0)
            {
                _yearMonthRange = new YearMonthRange(new YearMonth(_yearMonthRange.From.Year, month), _yearMonthRange.To);
            }

            if (!yearAndMonthFrom.HasValue)
            {
                // A missing period is reported to the user log as a warning and also returned as
                // failure.
                _optimaLogsService.Add(new WarningDto(Resource.Depreciation_Warn_Plan_NoOOb));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mirror of the start search. It picks the end of a period spanning the range's end year
        /// and writes its month into _yearMonthRange.To.
        /// </summary>
        private void SetYearMonthRangeToAssetStart(out YearMonth? yearAndMonthTo)
        {
            yearAndMonthTo = null;
            int month = 0;
            foreach (AccountingPeriodYmData period in _accountingPeriodYmDataDict.Select(kvp => kvp.Value))
            {
                // Periods whose years do not include the end year are ignored.
                if (_yearMonthRange.To.Year < period.Start.Year || _yearMonthRange.To.Year > period.End.Year)
                {
                    continue;
                }

                // In document mode only periods ending on or after the document month are used.
                // The last matching period wins.
                if (!_isDocumentGeneration || period.End >= _documentYearMonth.Value)
                {
                    month = period.End.Month;
                    yearAndMonthTo = period.End;
                }
            }

            if (month != 0)
            {
                // As with the start, only the month is replaced and the year of To is kept.
                _yearMonthRange = new YearMonthRange(_yearMonthRange.From, new YearMonth(_yearMonthRange.To.Year, month));
            }

        }

        /// <summary>
        /// Loads the seasonal masks once and turns them into per-month flags for both books.
        /// </summary>
        private void PrepareMonthSeasonDictionary(YearMonthRange yearMonthRange, bool isSeasonalityForCost, bool isSeasonalityForAccounting)
        {
            List<int> seasonalMonthsForCost = new List<int>();
            List<int> seasonalMonthsForAccounting = new List<int>();

            // One query fills both lists, split by mask type.
            AssetSeasonalMaskData(seasonalMonthsForCost, seasonalMonthsForAccounting);

            // The balance-sheet dictionary is built first, because the cost dictionary may be
            // copied from it.
            SetAccountingOrCostDictionary(yearMonthRange, isSeasonalityForAccounting, seasonalMonthsForAccounting);

            // For an asset without separate balance-sheet books, cost seasonality copies the
            // balance-sheet dictionary, so both books behave the same.
            if (_assetObj.Bilansowa != 0)
            {
                // With separate balance-sheet books, the cost masks get their own dictionary.
                SetCostDictionary(yearMonthRange, isSeasonalityForCost, seasonalMonthsForCost);
            }
            else
            {
                foreach (KeyValuePair<int, bool> kvp in _balanceSheetSeasonalityDictionary)
                {
                    // Indexer assignment overwrites any key, so repeated copies do not throw.
                    _costSeasonalityDictionary[kvp.Key] = kvp.Value;
                }
            }
        }

        /// <summary>
        /// Writes a key for every month of the range. The value is false only where cost
        /// seasonality is on and the month appears in the cost masks.
        /// </summary>
        private void SetCostDictionary(YearMonthRange yearMonthRange, bool isSeasonalityForCost, List<int> seasonalMonthsForCost)
        {
            // The keys use AsInt, the same encoding the mask query filters SrM_RokMies by, so
            // Contains compares values of the same kind.
            foreach (int month in yearMonthRange.GetMonthsIncludingEndOfRange().Select(ym => ym.AsInt()))
            {
                // With the cost flag off, every month is written as true even if cost masks exist.
                if (isSeasonalityForCost && seasonalMonthsForCost.Contains(month))
                {
                    _costSeasonalityDictionary[month] = false;
                    continue;
                }

                _costSeasonalityDictionary[month] = true;
            }
        }

        /// <summary>
        /// Balance-sheet version. Every month of the range gets a key, and the value is false only
        /// for masked months when balance-sheet seasonality is on.
        /// </summary>
        private void SetAccountingOrCostDictionary(YearMonthRange yearMonthRange, bool isSeasonalityForAccounting, List<int> seasonalMonthsForAccounting)
        {
            foreach (int yearMonthAsInt in yearMonthRange.GetMonthsIncludingEndOfRange().Select(ym => ym.AsInt()))
            {
                if (isSeasonalityForAccounting && seasonalMonthsForAccounting.Contains(yearMonthAsInt))
                {
                    _balanceSheetSeasonalityDictionary[yearMonthAsInt] = false;
                    continue;
                }

                _balanceSheetSeasonalityDictionary[yearMonthAsInt] = true;
            }
        }

        /// <summary>
        /// Reads the asset's seasonal mask rows within the current range and sorts their month
        /// values into the two lists.
        /// </summary>
        private void AssetSeasonalMaskData(List<int> seasonalMonthsForCost, List<int> seasonalMonthsForAccounting)
        {
            // The bounds come from _yearMonthRange, so the masks cover exactly the months the plan
            // may hold.
            var parameters = new
            {
                SrtID = _assetObj.ID,
                RokMiesOd = _yearMonthRange.From.AsInt(),
                RokMiesDo = _yearMonthRange.To.AsInt()
            };

            // BETWEEN is inclusive, so masks on both the first and the last month are included.
            const string query =
                "select SrM_Typ, SrM_RokMies " +
                "from cdn.TrwaleMaska " +
                "where srM_srTID = @SrtID " +
                "and SrM_RokMies between @RokMiesOd AND @RokMiesDo";

            using IDbConnection conn = _optimaDbConnectionFactory.CreateCompanyConnection();

            // Dapper maps the two columns by name onto SeasonalityRecord.
            var seasonalityChecksAsResult = conn.Query<SeasonalityRecord>(query, parameters).ToList();
            foreach (var item2 in seasonalityChecksAsResult)
            {
                // Mask type 1 is the cost book. Every other type goes to the balance sheet.
                if (item2.SrM_Typ == 1)
                {
                    seasonalMonthsForCost.Add(item2.SrM_RokMies);
                }
                else
                {
                    seasonalMonthsForAccounting.Add(item2.SrM_RokMies);
                }
            }
        }

        /// <summary>
        /// Same shape as the seasonality setup, but a true value marks a suspended month.
        /// </summary>
        private void PrepareMonthSuspensionDictionary(YearMonthRange yearMonthRange, bool isSuspensionForCost, bool isSuspensionForAccounting)
        {
            List<int> suspendedMonthsForCost = new List<int>();
            List<int> suspendedMonthsForAccounting = new List<int>();

            // One query fills both lists, split by suspension type.
            AssetSuspensionMaskData(suspendedMonthsForCost, suspendedMonthsForAccounting);

            // The balance-sheet dictionary is built first, so the cost dictionary can copy it.
            SetAccountingOrCostSuspensionDictionary(yearMonthRange, isSuspensionForAccounting, suspendedMonthsForAccounting);
            // For an asset without separate balance-sheet books, cost suspension copies the
            // balance-sheet dictionary, so both books behave the same.
            if (_assetObj.Bilansowa != 0)
            {
                // With separate balance-sheet books, cost suspensions get their own dictionary.
                SetCostSuspensionDictionary(yearMonthRange, isSuspensionForCost, suspendedMonthsForCost);
            }
            else
            {
                foreach (KeyValuePair<int, bool> kvp in _balanceSheetSuspensionsDictionary)
                {
                    _costSuspensionsDictionary[kvp.Key] = kvp.Value;
                }
            }
        }

        /// <summary>
        /// Every month of the range gets a key. The value is true only where cost suspension is on
        /// and the month is listed.
        /// </summary>
        private void SetCostSuspensionDictionary(YearMonthRange yearMonthRange, bool isSuspensionForCost, List<int> suspendedMonthsForCost)
        {
            foreach (int month in yearMonthRange.GetMonthsIncludingEndOfRange().Select(ym => ym.AsInt()))
            {
                if (isSuspensionForCost && suspendedMonthsForCost.Contains(month))
                {
                    _costSuspensionsDictionary[month] = true;
                    continue;
                }

                _costSuspensionsDictionary[month] = false;
            }
        }

        /// <summary>
        /// Balance-sheet version. Listed months are true only when balance-sheet suspension is on,
        /// and all others are false.
        /// </summary>
        private void SetAccountingOrCostSuspensionDictionary(YearMonthRange yearMonthRange, bool isSuspensionForAccounting, List<int> suspendedMonthsForAccounting)
        {
            foreach (int month in yearMonthRange.GetMonthsIncludingEndOfRange().Select(ym => ym.AsInt()))
            {
                if (isSuspensionForAccounting && suspendedMonthsForAccounting.Contains(month))
                {
                    _balanceSheetSuspensionsDictionary[month] = true;
                    continue;
                }
                    
                _balanceSheetSuspensionsDictionary[month] = false;
            }
        }

        /// <summary>
        /// Reads the asset's suspension rows within the current range and sorts their month values
        /// into the two lists.
        /// </summary>
        private void AssetSuspensionMaskData(List<int> suspendedMonthsForCost, List<int> sespendesMonthsForAccounting)
        {
            var parameters = new
            {
                SrtID = _assetObj.ID,
                RokMiesOd = _yearMonthRange.From.AsInt(),
                RokMiesDo = _yearMonthRange.To.AsInt()
            };

            // The bounds are inclusive, matching the seasonality query.
            const string query =
                "select SrZA_Typ, SrZA_RokMies " +
                "from cdn.TrwaleZawieszeniaAmo " +
                "where SrZA_SrTID = @SrtID " +
                "and SrZA_RokMies between @RokMiesOd AND @RokMiesDo";

            using IDbConnection conn = _optimaDbConnectionFactory.CreateCompanyConnection();

            // Dapper maps the two columns by name onto SuspensionRecord.
            var suspensionChecksAsResult = conn.Query<SuspensionRecord>(query, parameters).ToList();
            foreach (var item2 in suspensionChecksAsResult)
            {
                // Type 1 is the cost book. Every other type goes to the balance sheet.
                if (item2.SrZA_Typ == 1)
                {
                    suspendedMonthsForCost.Add(item2.SrZA_RokMies);
                }
                else
                {
                    sespendesMonthsForAccounting.Add(item2.SrZA_RokMies);
                }
            }
        }

        /// <summary>
        /// Checks that the document month is active in at least one book. Plan generation always
        /// passes.
        /// </summary>
        private bool IsDocumentMonthSubjectToDepreciation(out string message)
        {
            message = string.Empty;

            if (_isDocumentGeneration)
            {
                // The same AsInt encoding as the dictionary keys, so the lookups below match.
                int documentMonth = _documentYearMonth.Value.AsInt();
                bool isSubjectForCost;
                // A book is subject in the month only when it is neither excluded by season nor
                // suspended.
                bool isSubjectForAccounting = IsNotSeasonExcludedInThisMonth(documentMonth, BalanceSheetOrCost.BalanceSheet)
                                              && IsNotSuspendedInThisMonth(documentMonth, BalanceSheetOrCost.BalanceSheet);

                if (_assetObj.Bilansowa != 0)
                {
                    isSubjectForCost = IsNotSeasonExcludedInThisMonth(documentMonth, BalanceSheetOrCost.Cost)
                                       && IsNotSuspendedInThisMonth(documentMonth, BalanceSheetOrCost.Cost);
                }
                else
                {
                    // Without separate balance-sheet books, the cost book follows the
                    // balance-sheet result.
                    isSubjectForCost = isSubjectForAccounting;
                }

                // Fails only when both books are blocked. One active book is enough for a
                // document.
                if (!isSubjectForCost && !isSubjectForAccounting)
                {
                    // The same resource message is used when a month loop produces no element at
                    // all.
                    message = _fixedAssetsResourceWrapper.DepreciationPlanAssetNoSubjectMonth(_assetObj);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the checks in a fixed order: under construction, not depreciated in either book,
        /// disposed before the range, then fully depreciated. The first failure's message is
        /// returned.
        /// </summary>
        private bool CheckAssetState(YearMonth yearMonthRangeFrom, out string message)
        {
            message = string.Empty;

            if (IsAssetNotUnderConstruction(out message) == false)
            {
                return false;
            }

            if (IsAssetSubjectToDepreciation(out message) == false)
            {
                return false;
            }

            if (!TryValidateAssetAndMonth(yearMonthRangeFrom, out message))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines the disposal check with the document-only check for full depreciation.
        /// </summary>
        private bool TryValidateAssetAndMonth(YearMonth yearMonthRangeFrom, out string message)
        {
            // A disposal before the start month fails in both modes.
            if (IsAssetNotDisposedBeforeMonth(yearMonthRangeFrom, out message) == false)
            {
                return false;
            }

            // The check for full depreciation applies only in document mode. A plan still lists
            // months after full depreciation.
            return !_isDocumentGeneration || IsAssetNotFullyDepreciated(yearMonthRangeFrom, out message);
        }

        /// <summary>
        /// Any nonzero WBudowie blocks generation. The message depends on the mode.
        /// </summary>
        private bool IsAssetNotUnderConstruction(out string message)
        {
            message = string.Empty;
            if (_assetObj.WBudowie != 0)
            {
                message = _fixedAssetsResourceWrapper.DepreciationPlanBeingBuildError(_assetObj, _isDocumentGeneration);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails only when both books use DoNotDepreciate. One depreciating book is enough to
        /// continue.
        /// </summary>
        private bool IsAssetSubjectToDepreciation(out string message)
        {
            message = string.Empty;
            if (_assetObj.Metoda == (int)DepreciationMethod.DoNotDepreciate && _assetObj.MetodaBil == (int)DepreciationMethod.DoNotDepreciate)
            {
                message = _fixedAssetsResourceWrapper.DepreciationPlanAssetNoSubject(_assetObj, _isDocumentGeneration);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the disposal date with the first day of the start month.
        /// </summary>
        private bool IsAssetNotDisposedBeforeMonth(YearMonth yearMonthRangeFrom, out string message)
        {
            message = string.Empty;

            // A missing or minimum disposal date means the asset is not disposed.
            if (!_assetObj.DataLikw.IsNullOrMinDate() && _assetObj.DataLikw < yearMonthRangeFrom.AsStartOfMonthDateTime())
            {
                message = Resource.Depreciation_Warn_Plan_DisposedOrSold;
                _optimaLogsService.Add(new WarningDto(message));
                return false;
            }
            return true;
        }

        private bool IsAssetNotFullyDepreciated(YearMonth yearMonthRangeFrom, out string message)
        {
            message = string.Empty;

            using IDbConnection conn = _optimaDbConnectionFactory.CreateCompanyConnection();

            // These stay zero when the query returns no row, which counts as not fully
            // depreciated.
            decimal wartoscBrutto = 0;
            decimal wartoscBruttoBil = 0;
            decimal odpisy = 0;
            decimal odpisyBil = 0;

            // Aggregates without GROUP BY return a single row, and IsNull turns empty sums into
            // zero.
            const string sql = @"SELECT 
                brutto = IsNull(SUM(SrH_KwotaKoszt), 0), bruttoBil = IsNull(SUM(SrH_KwotaBilan), 0), 
                odpisy = IsNull(SUM(SrH_KwotaAm), 0), odpisyBil = IsNull(SUM(SrH_KwotaUm), 0) 
                FROM cdn.TrwaleHist 
                WHERE SrH_SrTID = @srtID AND SrH_TypDokumentu <> @typDokumentuPrzekazanie AND SrH_DataOpe < @dataOpeDo";

            // Transfers are excluded, and only history strictly before the range start counts.
            var parameters = new
            {
                srtID = _assetObj.ID,
                dataOpeDo = yearMonthRangeFrom.AsStartOfMonthDateTime(),
                typDokumentuPrzekazanie = 6
            };

            // The text command is run through Dapper, and the columns map by name onto
            // AssetHistorySums.
            var historyAsset = conn.Query<AssetHistorySums>(sql, parameters, commandType: CommandType.Text).ToList();

            if (historyAsset.Count != 0)
            {
                wartoscBrutto = historyAsset[0].brutto;
                wartoscBruttoBil = historyAsset[0].bruttoBil;
                odpisy = historyAsset[0].odpisy;
                odpisyBil = historyAsset[0].odpisyBil;
            }

            bool skipAssetCost = false;
            bool skipAssetBalanceSheet = false;

            // The mode selects one book to test. Any other mode value skips neither book.
            if (_depreciationAdditionalParameters.SkipFullyDepreciatedFixedAssetsMode == BalanceSheetOrCost.BalanceSheet)
            {
                // A gross value of zero is never treated as fully depreciated. Only a positive
                // gross fully written off is skipped.
                if (wartoscBruttoBil > 0 && ((wartoscBruttoBil - odpisyBil) == 0))
                {
                    skipAssetBalanceSheet = true;
                }
            }
            if (_depreciationAdditionalParameters.SkipFullyDepreciatedFixedAssetsMode == BalanceSheetOrCost.Cost)
            {
                if (wartoscBrutto > 0 && ((wartoscBrutto - odpisy) == 0))
                {
                    skipAssetCost = true;
                }
            }

            // Only one flag can be set per call, because the two branches test different mode
            // values.
            if (skipAssetCost || skipAssetBalanceSheet)
            {
                message = skipAssetBalanceSheet ? Resource.Depreciation_Plan_Warn_DepreciatedOnBalanceSheet : Resource.Depreciation_Plan_Warn_DepreciatedAtCost;
                _optimaLogsService.Add(new WarningDto(message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Walks every month of the range, builds an element for each, and keeps running totals and
        /// end-of-period values on the plan.
        /// </summary>
        private OptimaResult<DepreciationPlanElem> FillDepreciationPlanElements(YearMonthRange yearMonthRange, YearMonth issuingDocumentYearMonth, DepreciationPlan depreciationPlan)
        {
            // A method of zero means the book is not depreciated, so its document and net values
            // are zeroed in every month.
            bool isTheWayOfCalculationDepreciationForTax = _assetObj.Metoda == (int)DepreciationMethod.DoNotDepreciate;
            bool isTheWayOfCalculationDepreciationForAccounting = _assetObj.MetodaBil == (int)DepreciationMethod.DoNotDepreciate;
            // The computers are rebuilt for each plan from the current range, config and periods.
            prepareTaxDepreciationMethod();
            prepareAccountingDepreciationMethod();
            // Holds the last month's result. It stays null only when the range has no months.
            OptimaResult<DepreciationPlanElem> result = null;

            // Months are processed in order, and each month reads the elements already added.
            foreach (YearMonth yearMonth in yearMonthRange.GetMonthsIncludingEndOfRange())
            {
                // Elements already in the plan feed the cumulative and net figures of this month.
                result = CreateDepreciationPlanElementForMonth(depreciationPlan, yearMonth);

                // The failed result is returned as is, and no element is added for that month.
                if (result.IsFail)
                {
                    break;
                }

                DepreciationPlanElem documentPlanItemDtoMonth = result.Value;

                if (isTheWayOfCalculationDepreciationForTax)
                {
                    ResetDocumentValuesToZero(documentPlanItemDtoMonth);
                }

                if (isTheWayOfCalculationDepreciationForAccounting)
                {
                    ResetDocumentValuesToZeroForAccounting(documentPlanItemDtoMonth);
                }

                // The element is added only after all its values are final, because later months
                // read it.
                depreciationPlan.Elements.Add(documentPlanItemDtoMonth);
                // End-of-period values are overwritten by every month, so the last month processed
                // wins.
                depreciationPlan.GrossDocumentEndPeriod = documentPlanItemDtoMonth.GrossDocumentStartMonth;
                depreciationPlan.GrossDocumentEndPeriodAccounting =
                    documentPlanItemDtoMonth.GrossDocumentStartMonthAccounting;
                // Totals count only months from the issuing month onwards. Earlier months are
                // included only as the basis for the cumulative figures.
                if (yearMonth >= issuingDocumentYearMonth)
                {
                    depreciationPlan.WriteOffsDocumentTotal += documentPlanItemDtoMonth.WriteOffsDocument;
                    depreciationPlan.WriteOffsDocumentTotalAccounting += documentPlanItemDtoMonth.WriteOffsDocumentAccounting;
                    depreciationPlan.WriteOffsPlanTotal += documentPlanItemDtoMonth.WriteOffsPlan;
                    depreciationPlan.WriteOffsPlanTotalAccounting += documentPlanItemDtoMonth.WriteOffsPlanAccounting;
                    depreciationPlan.DeviationTotal += documentPlanItemDtoMonth.Deviation;
                    depreciationPlan.DeviationTotalAccounting += documentPlanItemDtoMonth.DeviationAccounting;
                }

                // As with gross, the net values at the period end come from the last month
                // processed.
                depreciationPlan.NetDocumentEndPeriod = documentPlanItemDtoMonth.NetDocumentEndMonth;
                depreciationPlan.NetDocumentEndPeriodAccounting = documentPlanItemDtoMonth.NetDocumentEndMonthAccounting;

                depreciationPlan.NetPlanEndPeriod = documentPlanItemDtoMonth.NetPlanEndMonth;
                depreciationPlan.NetPlanEndPeriodAccounting = documentPlanItemDtoMonth.NetPlanEndMonthAccounting;
            }

            // An empty range yields no element, which is reported as having no month subject to
            // depreciation.
            if (result == null)
            {
                string message = _fixedAssetsResourceWrapper.DepreciationPlanAssetNoSubjectMonth(_assetObj);
                _logger.LogError(message);
                return OptimaResult<DepreciationPlanElem>.Fail(new ErrorDto(message));
            }

            // PreparePlan uses only IsFail and Messages from this result.
            return result;
        }

        /// <summary>
        /// Picks the tax computer by the asset's method code. The tax computers are built with the
        /// balance-sheet flag set to false.
        /// </summary>
        private void prepareTaxDepreciationMethod()
        {
            // Cleared first, so a method without a computer leaves null and not a computer from
            // the previous asset.
            _depreciationTaxValueComputer = null;

            switch ((DepreciationMethod)_assetObj.Metoda)
            {
                case DepreciationMethod.OneTime:
                    // Each computer receives the current range and a new parameter object carrying
                    // the periods and the option-2 relief.
                    _depreciationTaxValueComputer = new DepreciationValueComputerOneTimeMethod(_optimaDbConnectionFactory, false, _assetObj, _yearMonthRange, new DepreciationAdditionalExtendedParameters(_depreciationAdditionalParameters, _accountingPeriodYmDataDict, _investmentReliefOpt2), _loggerFactory);
                    break;
                case DepreciationMethod.Linear:
                case DepreciationMethod.Natural:
                    // Linear and natural share the linear computer for the main calculation.
                    _depreciationTaxValueComputer = new DepreciationValueComputerLinearMethod(_optimaDbConnectionFactory, false, _assetObj, _yearMonthRange, new DepreciationAdditionalExtendedParameters(_depreciationAdditionalParameters, _accountingPeriodYmDataDict, _investmentReliefOpt2), _loggerFactory);
                    break;
                case DepreciationMethod.Degressive:
                    _depreciationTaxValueComputer = new DepreciationValueComputerDegressiveMethod(_optimaDbConnectionFactory, false, _assetObj, _yearMonthRange, new DepreciationAdditionalExtendedParameters(_depreciationAdditionalParameters, _accountingPeriodYmDataDict, _investmentReliefOpt2), _loggerFactory);
                    break;
                // No computer is created, and ComputeDepreciationValues then returns a zero
                // write-off on the same base.
                case DepreciationMethod.DoNotDepreciate:
                    break;
                default:
                    break;
            }

            // For the natural method the alternative computer is the main one. For other methods
            // it is a separate linear computer.
            if (_assetObj.Metoda == (int)DepreciationMethod.Natural)
            {
                // For the natural method, both fields refer to the same computer object.
                _depreciationTaxValueComputerAnotherAssetObjMethod = _depreciationTaxValueComputer;
            }
            else
            {
                // For every other method, including DoNotDepreciate, a separate linear computer is
                // created.
                _depreciationTaxValueComputerAnotherAssetObjMethod = new DepreciationValueComputerLinearMethod(_optimaDbConnectionFactory, false, _assetObj, _yearMonthRange, new DepreciationAdditionalExtendedParameters(_depreciationAdditionalParameters, _accountingPeriodYmDataDict, _investmentReliefOpt2), _loggerFactory);
            }
        }

        /// <summary>
        /// Balance-sheet twin of the tax selection. It reads MetodaBil and builds every computer
        /// with the balance-sheet flag set to true.
        /// </summary>
        private void prepareAccountingDepreciationMethod()
        {
            // Cleared so that no computer from a previous asset survives for a method without one.
            _depreciationAccountingValueComputer = null;

            switch ((DepreciationMethod)_assetObj.MetodaBil)
            {
                case DepreciationMethod.OneTime:
                    _depreciationAccountingValueComputer = new DepreciationValueComputerOneTimeMethod(_optimaDbConnectionFactory, true, _assetObj, _yearMonthRange, new DepreciationAdditionalExtendedParameters(_depreciationAdditionalParameters, _accountingPeriodYmDataDict, _investmentReliefOpt2), _loggerFactory);
                    break;
                case DepreciationMethod.Linear:
                case DepreciationMethod.Natural:
                    _depreciationAccountingValueComputer = new DepreciationValueComputerLinearMethod(_optimaDbConnectionFactory, true, _assetObj, _yearMonthRange, new DepreciationAdditionalExtendedParameters(_depreciationAdditionalParameters, _accountingPeriodYmDataDict, _investmentReliefOpt2), _loggerFactory);
                    break;
                case DepreciationMethod.Degressive:
                    _depreciationAccountingValueComputer = new DepreciationValueComputerDegressiveMethod(_optimaDbConnectionFactory, true, _assetObj, _yearMonthRange, new DepreciationAdditionalExtendedParameters(_depreciationAdditionalParameters, _accountingPeriodYmDataDict, _investmentReliefOpt2), _loggerFactory);
                    break;
                case DepreciationMethod.DoNotDepreciate:
                    break;
                default:
                    break;
            }

            // For the natural method, both balance-sheet fields refer to the same computer object.
            if (_assetObj.MetodaBil == (int)DepreciationMethod.Natural)
            {
                _depreciationAccountingValueComputerAnotherAssetObjMethod = _depreciationAccountingValueComputer;
            }
            else
            {
                // For every other balance-sheet method, a separate linear computer is created.
                _depreciationAccountingValueComputerAnotherAssetObjMethod = new DepreciationValueComputerLinearMethod(_optimaDbConnectionFactory, true, _assetObj, _yearMonthRange, new DepreciationAdditionalExtendedParameters(_depreciationAdditionalParameters, _accountingPeriodYmDataDict, _investmentReliefOpt2), _loggerFactory);
            }
        }

        /// <summary>
        /// Restores the caller's start and drops the elements before it. The totals were already
        /// limited to those months during the loop.
        /// </summary>
        private void SetYearsForGeneratedPlan(int yearMonthRangeFromYear, int yearMonthRangeFromMonth, DepreciationPlan depreciationPlan)
        {
            _yearMonthRange = new YearMonthRange(
                new YearMonth(
                yearMonthRangeFromYear,
                yearMonthRangeFromMonth
                ),
                _yearMonthRange.To
            );

            // Elements are collected first and removed afterwards, so the list is not changed
            // while it is being enumerated.
            List<DepreciationPlanElem> monthsToRemove = new List<DepreciationPlanElem>();
            YearMonth rangeFrom = new YearMonth(yearMonthRangeFromYear, yearMonthRangeFromMonth);
            foreach (DepreciationPlanElem monthDocumentItemDto in depreciationPlan.Elements)
            {
                if (monthDocumentItemDto.YearMonth < rangeFrom)
                {
                    monthsToRemove.Add(monthDocumentItemDto);
                }
            }

            foreach (DepreciationPlanElem month in monthsToRemove)
            {
                depreciationPlan.Elements.Remove(month);
            }
        }

        /// <summary>
        /// Applies the disposal month to the returned elements of a plan whose asset state is 1 or
        /// 2.
        /// </summary>
        private void ResetGrossAndNetValuesForDisposedOrSold(DepreciationPlan depreciationPlan)
        {
            // The month and everything after it is measured against the disposal month. The
            // disposal month itself keeps its gross value but its end net becomes zero.
            YearMonth disposalMonth = new YearMonth(_assetObj.DataLikw.Year, _assetObj.DataLikw.Month);

            // Write-off and plan-net values are not touched here. Only gross, base and document
            // net are zeroed.
            foreach (DepreciationPlanElem month in depreciationPlan.Elements)
            {
                if (month.YearMonth == disposalMonth)
                {
                    month.NetDocumentEndMonth = 0;
                    month.NetDocumentEndMonthAccounting = 0;
                }

                if (month.YearMonth > disposalMonth)
                {
                    month.GrossDocumentStartMonth = 0;
                    month.GrossDocumentStartMonthAccounting = 0;
                    month.DepreciationBase = 0;
                    month.DepreciationBaseAccounting = 0;
                    month.NetDocumentStartMonth = 0;
                    month.NetDocumentStartMonthAccounting = 0;
                    month.NetDocumentEndMonth = 0;
                    month.NetDocumentEndMonthAccounting = 0;
                }
            }
        }

        /// <summary>
        /// Clears the tax document and plan-net values for an asset not depreciated in the tax
        /// book. Write-offs and gross at the start of the month are left as computed.
        /// </summary>
        private void ResetDocumentValuesToZero(DepreciationPlanElem monthDocumentItemDto)
        {
            monthDocumentItemDto.GrossDocumentCurrentMonth = 0;
            monthDocumentItemDto.ImprovementDocumentCurrentMonth = 0;
            monthDocumentItemDto.NetDocumentStartMonth = 0;
            monthDocumentItemDto.NetDocumentEndMonth = 0;
            monthDocumentItemDto.NetPlanStartMonth = 0;
            monthDocumentItemDto.NetPlanEndMonth = 0;
        }

        /// <summary>
        /// Balance-sheet counterpart. It clears document and plan-net values when the balance-sheet
        /// method is DoNotDepreciate.
        /// </summary>
        private void ResetDocumentValuesToZeroForAccounting(DepreciationPlanElem monthDocumentItemDto)
        {
            monthDocumentItemDto.GrossDocumentCurrentMonthAccounting = 0;
            monthDocumentItemDto.ImprovementDocumentCurrentMonthAccounting = 0;
            monthDocumentItemDto.NetDocumentStartMonthAccounting = 0;
            monthDocumentItemDto.NetDocumentEndMonthAccounting = 0;

            monthDocumentItemDto.NetPlanStartMonthAccounting = 0;
            monthDocumentItemDto.NetPlanEndMonthAccounting = 0;
        }

        /// <summary>
        /// Runs once per plan, after trimming and after the zeroing for disposal.
        /// </summary>
        private void RoundRemainingAmountForSuperAmortizedDisposedAssets(DepreciationPlan depreciationPlan)
        {
            // Separate flags allow one fold per book, each at the latest qualifying month.
            bool wasAmortizedAmount = false;
            bool wasAmortizedAmountAccounting = false;
            // Despite the name, this counts plan months, not years.
            int yearsNumber = depreciationPlan.Elements.Count;
            // A write-off counts as a small remainder when it is at most twelve rounding units,
            // for example 0.12 when the unit is 0.01.
            decimal yearMaxWO = 12 * _doNotConsiderDecimalPlacesIn;
            // Scans backwards and folds at most one small final remainder per book into the
            // previous month. This avoids a lone tiny write-off at the end of the plan. The first
            // element never receives a fold, because there is no element before it.
            for (int elementIndex = yearsNumber - 1; elementIndex >= 0; elementIndex--)
            {
                // Qualifies only when the write-off is positive, at most twelve rounding units,
                // and the month ends with zero planned net.
                if (!wasAmortizedAmount
                    && elementIndex > 0
                    && depreciationPlan.Elements[elementIndex].WriteOffsPlan > 0
                    && depreciationPlan.Elements[elementIndex].WriteOffsPlan <= yearMaxWO
                    && depreciationPlan.Elements[elementIndex].NetPlanEndMonth == 0)
                {
                    // The remainder moves to the earlier month, and that month's end net drops by
                    // the same amount so the net values stay consistent.
                    depreciationPlan.Elements[elementIndex - 1].WriteOffsPlan += depreciationPlan.Elements[elementIndex].WriteOffsPlan;
                    // Example: with a 0.01 unit the limit is 0.12. A final 0.05 write-off with net
                    // ending at zero moves to the previous month, which gains 0.05 in write-off
                    // and loses 0.05 in end net.
                    depreciationPlan.Elements[elementIndex - 1].NetPlanEndMonth -= depreciationPlan.Elements[elementIndex].WriteOffsPlan;
                    depreciationPlan.Elements[elementIndex].WriteOffsPlan = 0;

                    wasAmortizedAmount = true;
                }
                if (!wasAmortizedAmountAccounting
                    && elementIndex > 0
                    && depreciationPlan.Elements[elementIndex].WriteOffsPlanAccounting > 0
                    && depreciationPlan.Elements[elementIndex].WriteOffsPlanAccounting <= yearMaxWO
                    && depreciationPlan.Elements[elementIndex].NetPlanEndMonthAccounting == 0)
                {
                    depreciationPlan.Elements[elementIndex - 1].WriteOffsPlanAccounting += depreciationPlan.Elements[elementIndex].WriteOffsPlanAccounting;
                    depreciationPlan.Elements[elementIndex - 1].NetPlanEndMonthAccounting -= depreciationPlan.Elements[elementIndex].WriteOffsPlanAccounting;
                    depreciationPlan.Elements[elementIndex].WriteOffsPlanAccounting = 0;
                    wasAmortizedAmountAccounting = true;
                }

                // Stops once both books have folded their remainder. Otherwise it scans down to
                // the first element.
                if (wasAmortizedAmount && wasAmortizedAmountAccounting)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Builds one month in a fixed order: history sums, previous-year and cumulative figures,
        /// the raw write-off, stretch detection, the rounding correction, the net values,
        /// liquidation and deviation.
        /// </summary>
        private OptimaResult<DepreciationPlanElem> CreateDepreciationPlanElementForMonth(DepreciationPlan depreciationPlan,
            YearMonth yearMonth)
        {
            // A month in a gap between accounting periods fails here, before any calculation.
            var result = TryGetElementFromSql(depreciationPlan, yearMonth);
            if (result.IsFail)
            {
                return result;
            }
            DepreciationPlanElem documentPlanItem = result.Value;
            // Previous-year planned write-offs must be known before the value computers run.
            FetchDocumentFigures(depreciationPlan, yearMonth, documentPlanItem);
            // Sums the planned write-offs of earlier elements, which the rounding correction and
            // the computers rely on.
            FetchDocumentFiguresPreviousYears(depreciationPlan, yearMonth, documentPlanItem);

            // Before depreciation starts, or in the first element, the planned net simply mirrors
            // the document net.
            if (depreciationPlan.Elements.Count == 0 || yearMonth < new YearMonth(_assetObj.DataAmo))
            {
                // Example: before DataAmo, a month with a document net of 8000 also starts its
                // plan net at 8000.
                documentPlanItem.NetPlanStartMonth = documentPlanItem.NetDocumentStartMonth;
            }

            if (depreciationPlan.Elements.Count == 0 || yearMonth < new YearMonth(_assetObj.DataUmo))
            {
                documentPlanItem.NetPlanStartMonthAccounting = documentPlanItem.NetDocumentStartMonthAccounting;
            }

            // Produces both the unrounded and the rounded planned write-offs that the correction
            // step starts from.
            FetchDepreciationPlanElemWriteOffsForTax(yearMonth, documentPlanItem);

            // Must run after the tax and balance-sheet write-offs are computed. It decides whether
            // this month closes a seasonal or suspended stretch, and so whether the write-off is
            // recomputed cumulatively.
            CheckAssetValueWhenSuperAmortizeAndSetWriteOffsPlanToZero(yearMonth, out var isMonthSeasonalForTax, out var isMonthSeasonalForAccounting, out var noOfMonthsInPeriod);

            // Leaves the start net equal to the last element's end net. An empty plan keeps the
            // value set above.
            foreach (DepreciationPlanElem month in depreciationPlan.Elements)
            {
                // NetPlanStartMonth changes here even if it was set from document figures above.
                // The first-month rule in FillPlannedNetValue may set it again.
                documentPlanItem.NetPlanStartMonth = month.NetPlanEndMonth;
                documentPlanItem.NetPlanStartMonthAccounting = month.NetPlanEndMonthAccounting;
            }

            // These stay zero when no period matches, which gives the plan range a zero start and
            // end.
            int documentYear = 0;
            int documentMonth = 0;
            int periodToYear = 0;
            int periodToMonth = 0;

            // In document mode the period of the document month sets the range for every month of
            // the plan, not the period of each month.
            GetAccountingPeriods(yearMonth, ref documentYear, ref documentMonth, ref periodToYear, ref periodToMonth);

            // Tells the correction which earlier elements belong to the same period, and how far
            // the tolerance stretches.
            PlanRange planRange = new PlanRange();
            planRange.SetRangeStart(new YearMonth(documentYear, documentMonth, true));
            planRange.SetRangeEnd(new YearMonth(periodToYear, periodToMonth, true));
            // The tolerance multiplier is the length of the period containing this month, or zero
            // when no period contains it.
            planRange.SetToleranceMultiplier(noOfMonthsInPeriod);

            // Replaces the raw rounded write-offs with cumulatively corrected ones where the rules
            // apply.
            CheckAssetValueAndSetWriteOffsPlan(depreciationPlan, documentPlanItem, isMonthSeasonalForCost: isMonthSeasonalForTax, isMonthSeasonalForAccounting: isMonthSeasonalForAccounting, yearAndMonth: yearMonth, planRange: planRange);

            decimal grossDocumentCurrentMonthValue;
            decimal grossDocumentCurrentMonthValueAccounting;

            // In the take-over month only the improvement counts as a gross addition. The
            // acquisition value is already in the opening figures.
            if (yearMonth == new YearMonth(_assetObj.DataPrz))
            {
                // In the take-over month, the improvement is the only gross addition passed to the
                // net calculation.
                grossDocumentCurrentMonthValue = documentPlanItem.ImprovementDocumentCurrentMonth;
                grossDocumentCurrentMonthValueAccounting = documentPlanItem.ImprovementDocumentCurrentMonthAccounting;
            }
            else
            {
                grossDocumentCurrentMonthValue = documentPlanItem.GrossDocumentCurrentMonth;
                grossDocumentCurrentMonthValueAccounting = documentPlanItem.GrossDocumentCurrentMonthAccounting;
            }

            // The tax net is handled separately, and its first-month rule depends on DataAmo.
            FillPlannedNetValue(depreciationPlan, yearMonth, documentPlanItem, grossDocumentCurrentMonthValue);
            // The balance-sheet net uses DataUmo, so the two books can switch to the
            // subsequent-month rule at different months.
            if (depreciationPlan.Elements.Count == 0 || yearMonth < new YearMonth(_assetObj.DataUmo))
            {
                FillPlannedNetValueOnFirstPlanMonth(documentPlanItem, grossDocumentCurrentMonthValueAccounting);
            }
            else
            {
                FillPlannedNetValueOnSubsequentMonths(depreciationPlan, yearMonth, documentPlanItem, grossDocumentCurrentMonthValueAccounting);
            }

            // Runs after the net values are filled, so it overrides them from the liquidation
            // month onwards.
            ResetNetValueInCaseOfAssetLiquidation(yearMonth, documentPlanItem);

            // A deviation is recorded only when a document actually posted a write-off in this
            // month. Otherwise it stays at its default.
            if (documentPlanItem.WriteOffsDocument != 0)
            {
                // Example: a document write-off of 120 against a planned 100 gives a deviation of
                // 20.
                documentPlanItem.Deviation = documentPlanItem.WriteOffsDocument - documentPlanItem.WriteOffsPlan;
            }

            if (documentPlanItem.WriteOffsDocumentAccounting != 0)
            {
                documentPlanItem.DeviationAccounting = documentPlanItem.WriteOffsDocumentAccounting - documentPlanItem.WriteOffsPlanAccounting;
            }

            // The element is returned but not yet added. The caller adds it after any resets.
            return OptimaResult<DepreciationPlanElem>.Ok(documentPlanItem);
        }

        private void ResetNetValueInCaseOfAssetLiquidation(YearMonth yearMonth, DepreciationPlanElem documentPlanItem)
        {
            // From the liquidation month on, the planned net is zero in both books.
            if (!_assetObj.DataLikw.IsNullOrMinDate() && yearMonth >= new YearMonth(_assetObj.DataLikw))
            {
                documentPlanItem.NetPlanEndMonth = 0;
                documentPlanItem.NetPlanEndMonthAccounting = 0;
            }
        }
        
        /// <summary>
        /// Creates the element, dates it, and fills document figures from history when the month is
        /// on or after the take-over.
        /// </summary>
        private OptimaResult<DepreciationPlanElem> TryGetElementFromSql(DepreciationPlan depreciationPlan,
            YearMonth yearMonth)
        {
            // A new element, carried forward from the last element's plan net.
            DepreciationPlanElem documentPlanItem = new DepreciationPlanElem();

            // Each new element starts from the previous element's planned end net.
            foreach (DepreciationPlanElem doc in depreciationPlan.Elements)
            {
                documentPlanItem.NetPlanStartMonth = doc.NetPlanEndMonth;
                documentPlanItem.NetPlanStartMonthAccounting = doc.NetPlanEndMonthAccounting;
            }

            // Year and Month are set before the history lookup, which reads YearMonth from them.
            documentPlanItem.Year = yearMonth.Year;
            documentPlanItem.Month = yearMonth.Month;

            // Months before the take-over date have no history, so they are returned without a
            // database query.
            if (yearMonth < new YearMonth(_assetObj.DataPrz))
            {
                return OptimaResult<DepreciationPlanElem>.Ok(documentPlanItem);
            }

            // From the take-over month onwards, the element's document figures come from the
            // history query.
            return GetDepreciationPlanItemValueFromSql(documentPlanItem);
        }

        /// <summary>
        /// Loads the month's document figures from the asset's history in one aggregate query.
        /// </summary>
        private OptimaResult<DepreciationPlanElem> GetDepreciationPlanItemValueFromSql(DepreciationPlanElem documentPlanItem)
        {
            // monthFrom holds the year and monthTo the month of the exclusive upper bound.
            int monthFrom = documentPlanItem.Year;
            // The exclusive upper bound is the first day of the following month. For example,
            // 2023-12 rolls over to 2024-01, so the December documents are included and the year
            // changes correctly.
            int monthTo = documentPlanItem.Month + 1;
            if (monthTo > 12)
            {
                monthFrom++;
                monthTo = 1;
            }

            // DateTime.MinValue marks that no period has been found yet.
            DateTime periodMissingStartDate = DateTime.MinValue;

            YearMonth documentCurrentMonth = documentPlanItem.YearMonth;
            foreach (AccountingPeriodYmData accountingPeriodYmDatum in _accountingPeriodYmDataDict.Select(kvp => kvp.Value))
            {
                // The first period containing the month provides the cutoff for previous-year
                // write-offs.
                if (documentCurrentMonth >= accountingPeriodYmDatum.Start && documentCurrentMonth <= accountingPeriodYmDatum.End)
                {
                    periodMissingStartDate = accountingPeriodYmDatum.Start.AsStartOfMonthDateTime();
                    break;
                }
            }

            // If no accounting period contains this month, the periods have a gap. The whole plan
            // fails instead of producing figures with no period start.
            if (periodMissingStartDate == DateTime.MinValue)
            {
                string message = _isDocumentGeneration
                    ? Resource.Depreciation_Err_Doc_CofigAccPeriodsDiscontinuity
                    : Resource.Depreciation_Err_Plan_CofigAccPeriodsDiscontinuity;
                
                
                // The error is added to the user log and also returned, so it reaches the caller
                // as well.
                _optimaLogsService.Add(new ErrorDto(message));
                return OptimaResult<DepreciationPlanElem>.Fail(new ErrorDto(message));
            }

            // The first day of the next month. It is used both as the end of the current month and
            // as the overall cutoff.
            DateTime periodMissingEndDate = new YearMonth(monthFrom, monthTo).AsStartOfMonthDateTime();

            // The document type codes are passed as parameters and used only inside the query's
            // CASE expressions.
            var sqlQueryParams = new
            {
                srtID = _assetObj.ID,
                periodStartDate = periodMissingStartDate,
                liquidation = 2,
                valueChange = 5,
                revaluation = 1,
                Transfer = 6,
                startMonth = documentCurrentMonth.AsStartOfMonthDateTime(),
                endMonth = periodMissingEndDate,
                nextMonth = periodMissingEndDate
            };

            // Sums the asset's history up to the month after the current one. Revaluations dated
            // on the first of the month count as opening balance, other documents only if dated
            // before it. Transfers never count. For liquidations with a write-off date, the base
            // includes the amount only when that date falls before the next month. Previous-years
            // write-offs skip relief rows and stop at the start of the accounting period.
            const string query = 
                @"SELECT bruttoPoprz = IsNull(SUM(CASE WHEN (SrH_TypDokumentu=@revaluation 
                 AND SrH_DataOpe<=@startMonth OR SrH_TypDokumentu<>@revaluation
                 AND SrH_DataOpe<@startMonth) THEN SrH_KwotaKoszt ELSE 0 END), 0), bruttoPoprzBil = IsNull(SUM(CASE WHEN (SrH_TypDokumentu=@revaluation 
                 AND SrH_DataOpe<=@startMonth OR SrH_TypDokumentu<>@revaluation
                 AND SrH_DataOpe<@startMonth) THEN SrH_KwotaBilan ELSE 0 END), 0), podstawa = IsNull(SUM(CASE WHEN (SrH_TypDokumentu=@revaluation 
                 AND SrH_DataOpe<=@startMonth OR SrH_TypDokumentu<>@revaluation
                 AND SrH_DataOpe<@startMonth) THEN CASE WHEN SrH_TypDokumentu <> @liquidation OR SrH_LTDataAmo Is Null THEN SrH_KwotaKoszt ELSE (CASE WHEN SrH_LTDataAmo < @nextMonth THEN SrH_KwotaKoszt ELSE 0 END) END ELSE 0 END), 0), podstawaBil = IsNull(SUM(CASE WHEN (SrH_TypDokumentu=@revaluation 
                 AND SrH_DataOpe<=@startMonth OR SrH_TypDokumentu<>@revaluation
                 AND SrH_DataOpe<@startMonth) THEN CASE WHEN SrH_TypDokumentu <> @liquidation OR SrH_LTDataAmoBil Is Null THEN SrH_KwotaBilan ELSE (CASE WHEN SrH_LTDataAmoBil < @nextMonth THEN SrH_KwotaBilan ELSE 0 END) END ELSE 0 END), 0), bruttoBiez = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN CASE WHEN SrH_TypDokumentu = @liquidation  THEN SrH_KwotaKoszt - SrH_KwotaAm ELSE SrH_KwotaKoszt END ELSE 0 END), 0), bruttoBiezBil = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN CASE WHEN SrH_TypDokumentu = @liquidation THEN SrH_KwotaBilan - SrH_KwotaUm ELSE SrH_KwotaBilan END ELSE 0 END), 0), ulepszBiez = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN CASE WHEN SrH_TypDokumentu = @valueChange THEN SrH_KwotaKoszt ELSE 0 END ELSE 0 END), 0), ulepszBiezBil = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN CASE WHEN SrH_TypDokumentu = @valueChange THEN SrH_KwotaBilan ELSE 0 END ELSE 0 END), 0), przeszacBiez = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN CASE WHEN SrH_TypDokumentu = @revaluation THEN SrH_KwotaKoszt ELSE 0 END ELSE 0 END), 0), przeszacBiezBil = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN CASE WHEN SrH_TypDokumentu = @revaluation THEN SrH_KwotaBilan ELSE 0 END ELSE 0 END), 0), odpisyPoprzLata = IsNull(SUM(CASE WHEN SrH_DataOpe<@periodStartDate  THEN CASE WHEN SrH_Ulga=0 THEN SrH_KwotaAm ELSE 0 END ELSE 0 END), 0), odpisyPoprzLataBil = IsNull(SUM(CASE WHEN SrH_DataOpe<@periodStartDate  THEN CASE WHEN SrH_Ulga=0 THEN SrH_KwotaUm ELSE 0 END ELSE 0 END), 0), odpisyPoprz = IsNull(SUM(CASE WHEN (SrH_TypDokumentu=@revaluation 
                 AND SrH_DataOpe<=@startMonth OR SrH_TypDokumentu<>@revaluation
                 AND SrH_DataOpe<@startMonth) THEN SrH_KwotaAm ELSE 0 END), 0), odpisyPoprzBil = IsNull(SUM(CASE WHEN (SrH_TypDokumentu=@revaluation 
                 AND SrH_DataOpe<=@startMonth OR SrH_TypDokumentu<>@revaluation
                 AND SrH_DataOpe<@startMonth) THEN SrH_KwotaUm ELSE 0 END), 0), odpisyBiez = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN SrH_KwotaAm ELSE 0 END), 0), odpisyBiezBil = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN SrH_KwotaUm ELSE 0 END), 0), odpisyBiezBezLT = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN CASE WHEN SrH_TypDokumentu <> @liquidation THEN SrH_KwotaAm ELSE 0 END ELSE 0 END), 0), odpisyBiezBezLTBil = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN CASE WHEN SrH_TypDokumentu <> @liquidation THEN SrH_KwotaUm ELSE 0 END ELSE 0 END), 0), odpisyBiezPRZ = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN CASE WHEN SrH_TypDokumentu = @revaluation  THEN SrH_KwotaAm ELSE 0 END ELSE 0 END), 0), odpisyBiezPRZBil = IsNull(SUM(CASE WHEN SrH_DataOpe>=@startMonth AND SrH_DataOpe<@endMonth THEN CASE WHEN SrH_TypDokumentu = @revaluation THEN SrH_KwotaUm ELSE 0 END ELSE 0 END), 0) FROM cdn.TrwaleHist WHERE SrH_SrTID = @srtID AND SrH_TypDokumentu <> @Transfer AND SrH_DataOpe < @nextMonth";
            using IDbConnection conn = _optimaDbConnectionFactory.CreateCompanyConnection();

            // Dapper maps every aliased sum onto AssetDocumentSums by name.
            var assetDocumentHistory = conn.Query<AssetDocumentSums>(query, sqlQueryParams).ToList();

            // The aggregate returns one row. Without one, the element keeps its default document
            // figures.
            if (assetDocumentHistory.Count > 0)
            {
                AssetDocumentSums sqlTransformed = assetDocumentHistory[0];

                documentPlanItem.GrossDocumentStartMonth = sqlTransformed.bruttoPoprz;
                documentPlanItem.GrossDocumentStartMonthAccounting = sqlTransformed.bruttoPoprzBil;
                documentPlanItem.DepreciationBase = sqlTransformed.podstawa;
                documentPlanItem.DepreciationBaseAccounting = sqlTransformed.podstawaBil;
                documentPlanItem.WriteOffsDocumentStartMonth = sqlTransformed.odpisyPoprz;
                // odpisyPoprzBil is already a decimal, so the conversion keeps its value.
                documentPlanItem.WriteOffsDocumentStartMonthAccounting = Convert.ToDecimal(sqlTransformed.odpisyPoprzBil);
                // Example: a gross of 10000 at the start of the month with 2500 written off gives
                // a starting net of 7500.
                documentPlanItem.NetDocumentStartMonth = documentPlanItem.GrossDocumentStartMonth - documentPlanItem.WriteOffsDocumentStartMonth;
                documentPlanItem.NetDocumentStartMonthAccounting = documentPlanItem.GrossDocumentStartMonthAccounting - documentPlanItem.WriteOffsDocumentStartMonthAccounting;
                documentPlanItem.GrossDocumentCurrentMonth = sqlTransformed.bruttoBiez;
                documentPlanItem.GrossDocumentCurrentMonthAccounting = sqlTransformed.bruttoBiezBil;
                documentPlanItem.ImprovementDocumentCurrentMonth = sqlTransformed.ulepszBiez;
                documentPlanItem.ImprovementDocumentCurrentMonthAccounting = sqlTransformed.ulepszBiezBil;
                decimal revaluationDocumentCurrentMonth = sqlTransformed.przeszacBiez;
                decimal revaluationDocumentCurrentMonthAccounting = sqlTransformed.przeszacBiezBil;
                documentPlanItem.WriteOffsDocumentPreviousYears = sqlTransformed.odpisyPoprzLata;
                documentPlanItem.WriteOffsDocumentPreviousYearsAccounting = sqlTransformed.odpisyPoprzLataBil;
                documentPlanItem.WriteOffsDocument = sqlTransformed.odpisyBiez;
                documentPlanItem.WriteOffsDocumentAccounting = sqlTransformed.odpisyBiezBil;
                documentPlanItem.WriteOffsDocumentWithoutLT = sqlTransformed.odpisyBiezBezLT;
                documentPlanItem.WriteOffsDocumentWithoutLTAccounting = sqlTransformed.odpisyBiezBezLTBil;
                documentPlanItem.WriteOffsDocumentPRZ = sqlTransformed.odpisyBiezPRZ;
                documentPlanItem.WriteOffsDocumentPRZAccounting = sqlTransformed.odpisyBiezPRZBil;
                // Net at month end is opening net plus current gross, minus current revaluation,
                // minus write-offs other than liquidation. Liquidation write-offs are already
                // netted out of the current gross in the query.
                documentPlanItem.NetDocumentEndMonth = documentPlanItem.NetDocumentStartMonth + documentPlanItem.GrossDocumentCurrentMonth - revaluationDocumentCurrentMonth - documentPlanItem.WriteOffsDocumentWithoutLT;
                // Example: a starting net of 7500 with no gross change or revaluation and a 100
                // write-off gives 7400.
                documentPlanItem.NetDocumentEndMonthAccounting = documentPlanItem.NetDocumentStartMonthAccounting + documentPlanItem.GrossDocumentCurrentMonthAccounting - revaluationDocumentCurrentMonthAccounting - documentPlanItem.WriteOffsDocumentWithoutLTAccounting;
            }

            return OptimaResult<DepreciationPlanElem>.Ok(documentPlanItem);
        }

        /// <summary>
        /// Computes planned previous-year write-offs only when existing documents are not used.
        /// Otherwise those fields are not set here.
        /// </summary>
        private void FetchDocumentFigures(DepreciationPlan depreciationPlan, YearMonth yearMonth, DepreciationPlanElem documentPlanItem)
        {
            if (_depreciationAdditionalParameters.IncludeExistingDocumentsWriteOffs == false)
            {
                // Previous-year planned write-offs are summed from the plan itself when existing
                // documents are not used. This is skipped only when both books use the one-time
                // method.
                if (_assetObj.Metoda != (int)DepreciationMethod.OneTime || _assetObj.MetodaBil != (int)DepreciationMethod.OneTime)
                {
                    // When no period contains the month, the cutoff is year 1, so nothing counts
                    // as a previous year.
                    YearMonth periodFromKey = new YearMonth(1, 1);

                    // The first period containing the month sets the cutoff between previous years
                    // and the current period.
                    AccountingPeriodYmData period =
                        _accountingPeriodYmDataDict.Select(kvp => kvp.Value)
                            .FirstOrDefault(kvp => yearMonth >= kvp.Start && yearMonth <= kvp.End);
                    if (period != null)
                    {
                        periodFromKey = period.Start;
                    }

                    // Reset before summing, so the value reflects only the elements now in the
                    // plan.
                    documentPlanItem.WriteOffsPlanPreviousYears = 0;
                    documentPlanItem.WriteOffsPlanPreviousYearsAccounting = 0;

                    // Example: with calendar-year periods, a 2024-03 element sums the planned
                    // write-offs of every 2023 and earlier element.
                    foreach (var month in depreciationPlan.Elements)
                    {
                        if (month.YearMonth < periodFromKey)
                        {
                            documentPlanItem.WriteOffsPlanPreviousYears += month.WriteOffsPlan;
                            documentPlanItem.WriteOffsPlanPreviousYearsAccounting += month.WriteOffsPlanAccounting;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums the planned write-offs of every earlier element in both books. It is static because
        /// it needs no instance state.
        /// </summary>
        private static void FetchDocumentFiguresPreviousYears(DepreciationPlan depreciationPlan, YearMonth yearMonth, DepreciationPlanElem documentPlanItem)
        {
            documentPlanItem.WriteOffsPlanStartMonth = 0;
            documentPlanItem.WriteOffsPlanStartMonthAccounting = 0;

            foreach (DepreciationPlanElem month in depreciationPlan.Elements)
            {
                // The cumulative planned write-off before this month, across all earlier elements.
                if (month.YearMonth < documentPlanItem.YearMonth)
                {
                    documentPlanItem.WriteOffsPlanStartMonth += month.WriteOffsPlan;
                    documentPlanItem.WriteOffsPlanStartMonthAccounting += month.WriteOffsPlanAccounting;
                }
            }
        }
        /// <summary>
        /// Asks the value computers for both books and stores each result twice, unrounded for the
        /// cumulative correction and rounded as the working value.
        /// </summary>
        private void FetchDepreciationPlanElemWriteOffsForTax(YearMonth yearMonth,
            DepreciationPlanElem documentPlanItem)
        {
            // Computed on the element's tax figures, including the previous-year write-offs filled
            // earlier.
            WriteOffData depreciationValueRaw = ComputeDepreciationValues(documentPlanItem, yearMonth, BalanceSheetOrCost.Cost);
            documentPlanItem.WriteOffsPlanUnrounded = depreciationValueRaw.Value;
            // Rounded with the configured unit. The correction step may replace this value.
            documentPlanItem.WriteOffsPlan = RoundDepreciationValue(documentPlanItem.WriteOffsPlanUnrounded);

            //sobie policzyc kwoty dla bilansowe
            WriteOffData depreciationValueRawAccounting = ComputeDepreciationValues(documentPlanItem, yearMonth, BalanceSheetOrCost.BalanceSheet);
            documentPlanItem.WriteOffsPlanAccountingUnrounded = depreciationValueRawAccounting.Value;
            documentPlanItem.WriteOffsPlanAccounting = RoundDepreciationValue(documentPlanItem.WriteOffsPlanAccountingUnrounded);
        }
        /// <summary>
        /// Writes the start and end of the matching period into the ref arguments. Without a match,
        /// they keep their incoming values.
        /// </summary>
        private void GetAccountingPeriods(YearMonth yearMonth, ref int documentYear, ref int documentMonth, ref int periodToYear, ref int periodToMonth)
        {
            foreach (AccountingPeriodYmData period in _accountingPeriodYmDataDict.Select(kvp => kvp.Value))
            {
                // With a document month, the period is chosen by that month. Otherwise it is
                // chosen by the month being computed.
                if (_documentYearMonth.HasValue && _documentYearMonth.Value >= period.Start && _documentYearMonth.Value <= period.End
                    || (!_documentYearMonth.HasValue && yearMonth >= period.Start && yearMonth <= period.End))
                {
                    // The first match ends the search, so only the first containing period is
                    // used.
                    documentYear = period.Start.Year;
                    documentMonth = period.Start.Month;
                    periodToYear = period.End.Year;
                    periodToMonth = period.End.Month;
                    break;
                }
            }
        }
        /// <summary>
        /// Decides per book whether the month is fully depreciated and then applies the right
        /// rounding correction.
        /// </summary>
        private void CheckAssetValueAndSetWriteOffsPlan(DepreciationPlan depreciationPlan,
            DepreciationPlanElem documentPlanItem, bool isMonthSeasonalForCost, bool isMonthSeasonalForAccounting, YearMonth yearAndMonth, PlanRange planRange)
        {
            // Headroom left after this month's planned write-off and the investment relief. The
            // balance-sheet figure below never subtracts the relief.
            decimal netPlanPlusInvestReliefStartMonth = documentPlanItem.NetPlanStartMonth - documentPlanItem.WriteOffsPlan - _investmentRelief;
            decimal netPlanPlusInvestReliefStartMonthAccounting = documentPlanItem.NetPlanStartMonthAccounting - documentPlanItem.WriteOffsPlanAccounting;
            // The tolerance grows with the period length. For example, a 12-month period with a
            // 0.01 rounding unit treats any net within ±0.12 as fully depreciated.
            decimal veryLowDevaluationAmount = (decimal)planRange.GetToleranceMultiplier() * _doNotConsiderDecimalPlacesIn;

            // Tax counts as fully depreciated only from DataAmo onwards, and only when the
            // remaining net minus relief is within the tolerance.
            bool ifAmortizedForTax = yearAndMonth >= new YearMonth(_assetObj.DataAmo) && Math.Abs(netPlanPlusInvestReliefStartMonth) <= veryLowDevaluationAmount;
            // Example: with a remaining balance-sheet net of 0.08 and a 12-month period at 0.01,
            // 0.08 ≤ 0.12, so the balance sheet counts as fully depreciated.
            bool ifAmortizedForAccounting = yearAndMonth >= new YearMonth(_assetObj.DataUmo) && Math.Abs(netPlanPlusInvestReliefStartMonthAccounting) <= veryLowDevaluationAmount;
            // In the liquidation month of a disposed or sold asset, both books count as fully
            // depreciated, whatever net remains.
            if (_assetObj.Stan == 1 || _assetObj.Stan == 2)
            {
                if (yearAndMonth == new YearMonth(_assetObj.DataLikw))
                {
                    ifAmortizedForTax = true;
                    ifAmortizedForAccounting = true;
                }
            }

            // With the setting that ignores decimal places, only fully depreciated or period-end
            // months are recomputed. Otherwise every month that is not fully depreciated gets a
            // rounded-cumulative correction.
            if (_doesNotConsiderDecimalPlaces)
            {
                // The raw path recomputes only the months that end a stretch or are fully
                // depreciated.
                SetWriteOffsPlanForAmortizedOrDoesNotConsiderDecimalPlaces(depreciationPlan, documentPlanItem, isMonthSeasonalForCost, isMonthSeasonalForAccounting, planRange, ifAmortizedForTax, ifAmortizedForAccounting);
                return;
            }

            // The rounded path skips fully depreciated books, leaving their own rounded write-off
            // to be capped by the net calculation.
            SetWriteOffsPlanRoundedValue(depreciationPlan, documentPlanItem, ifAmortizedForTax, ifAmortizedForAccounting, planRange);
        }

        /// <summary>
        /// Runs the raw correction for each book whose month closes a stretch or is fully
        /// depreciated.
        /// </summary>
        private void SetWriteOffsPlanForAmortizedOrDoesNotConsiderDecimalPlaces(DepreciationPlan depreciationPlan, DepreciationPlanElem documentPlanItem, bool isMonthSeasonalForCost, bool isMonthSeasonalForAccounting, PlanRange planRange, bool ifAmortizedForTax, bool ifAmortizedForAccounting)
        {
            // The seasonal flag is true at a period end or at the last active month before it.
            if (isMonthSeasonalForCost || ifAmortizedForTax)
            {
                CheckAssetValueAndSetWriteOffsPlanRaw(depreciationPlan, documentPlanItem, planRange);
            }

            if (isMonthSeasonalForAccounting || ifAmortizedForAccounting)
            {
                CheckAssetValueAndSetWriteOffsPlanAccountingRaw(depreciationPlan, documentPlanItem, planRange);
            }
        }

        private void SetWriteOffsPlanRoundedValue(DepreciationPlan depreciationPlan, DepreciationPlanElem documentPlanItem, bool ifAmortizedForTax, bool ifAmortizedForAccounting, PlanRange planRange)
        {
            if (!ifAmortizedForTax)
            {
                CheckAssetValueAndSetWriteOffsPlanRounded(depreciationPlan, documentPlanItem, planRange);
            }

            if (!ifAmortizedForAccounting)
            {
                CheckAssetValueAndSetWriteOffsPlanAccountingRounded(depreciationPlan, documentPlanItem, planRange);
            }
        }

        /// <summary>
        /// Recomputes the tax write-off as the rounded period total of earlier unrounded values
        /// minus what the earlier months already booked.
        /// </summary>
        private void CheckAssetValueAndSetWriteOffsPlanRaw(DepreciationPlan depreciationPlan, DepreciationPlanElem documentPlanItem,
             PlanRange planRange)
        {
            //jeżeli sprawdzane dla obciążeń kosztowych
            decimal writeOff = 0;
            decimal rawWriteOff = 0;

            //iterujemy przez wpisy w planach, które znajdują się pomiędzy rozważanym w tym cyklu
            foreach (DepreciationPlanElem ym in depreciationPlan.Elements)
            {
                //w wynikowym planie
                if (ym.YearMonth <= planRange.GetRangeEnd() &&
                    ym.YearMonth >= planRange.GetRangeStart())
                {
                    // Months with no net left are skipped, except the month depreciation starts.
                    if (ym.NetPlanStartMonth <= 0 &&
                        (ym.Year != _assetObj.DataAmo.Year || ym.Month != _assetObj.DataAmo.Month))
                    {
                        continue;
                    }

                    // A month still carrying net contributes its unrounded value. An exhausted
                    // month contributes its final value.
                    if (ym.NetPlanEndMonth > 0)
                    {
                        writeOff += ym.WriteOffsPlanUnrounded;
                    }
                    else
                    {
                        writeOff += ym.WriteOffsPlan;
                    }

                    // The amounts actually booked in the period's earlier months, subtracted
                    // below.
                    rawWriteOff += ym.WriteOffsPlan;
                }
            }

            // The period's write-off is built cumulatively. Months still carrying net use their
            // unrounded value, exhausted months use their final value, and this month's unrounded
            // value is added. This month then takes the difference from what was already booked,
            // so rounding drift is absorbed at the end. For example, three months of 33.333 give
            // 99.999, rounded to 100.00. With 33.33 + 33.33 already booked, the last month gets
            // 33.34.
            writeOff += documentPlanItem.WriteOffsPlanUnrounded;

            // The period total is rounded to 0.01 whatever unit is configured. The difference is
            // then rounded with the configured unit.
            writeOff = RoundDepreciationValue(writeOff, Convert.ToDecimal(0.01));

            // This month absorbs the gap between the rounded total and what was already booked.
            documentPlanItem.WriteOffsPlan = RoundDepreciationValue(writeOff - rawWriteOff);
        }

        /// <summary>
        /// Balance-sheet counterpart of the raw correction. It uses DataUmo and the balance-sheet
        /// fields.
        /// </summary>
        private void CheckAssetValueAndSetWriteOffsPlanAccountingRaw(DepreciationPlan depreciationPlan, DepreciationPlanElem documentPlanItem,
            PlanRange planRange)
        {
            //jeżeli sprawdzane dla obciążeń księgowych
            decimal writeOff = 0;
            decimal rawWriteOff = 0;

            //iterujemy przez wpisy w planach, które znajdują się pomiędzy rozważanym w tym cyklu
            foreach (DepreciationPlanElem ym in depreciationPlan.Elements)
            {
                //w wynikowym planie
                if (ym.YearMonth <= planRange.GetRangeEnd() &&
                    ym.YearMonth >= planRange.GetRangeStart())
                {
                    // Months with no net left are skipped, except the month balance-sheet
                    // depreciation starts.
                    if (ym.NetPlanStartMonthAccounting <= 0 &&
                        (ym.Year != _assetObj.DataUmo.Year || ym.Month != _assetObj.DataUmo.Month))
                    {
                        continue;
                    }

                    // As for tax, a month still carrying net contributes its unrounded value, and
                    // an exhausted month its final value.
                    if (ym.NetPlanEndMonthAccounting > 0)
                    {
                        writeOff += ym.WriteOffsPlanAccountingUnrounded;
                    }
                    else
                    {
                        writeOff += ym.WriteOffsPlanAccounting;
                    }

                    // Balance-sheet amounts already booked in the period, subtracted below.
                    rawWriteOff += ym.WriteOffsPlanAccounting;
                }
            }

            // This month's own unrounded value completes the cumulative total.
            writeOff += documentPlanItem.WriteOffsPlanAccountingUnrounded;

            // The total is rounded to 0.01, as on the tax side.
            writeOff = RoundDepreciationValue(writeOff, Convert.ToDecimal(0.01));

            documentPlanItem.WriteOffsPlanAccounting =
                RoundDepreciationValue(writeOff - rawWriteOff);
        }

        /// <summary>
        /// Builds the period's cumulative unrounded total for the tax book, then lets
        /// FillWriteOffsPlanRounded turn it into this month's write-off.
        /// </summary>
        private void CheckAssetValueAndSetWriteOffsPlanRounded(DepreciationPlan depreciationPlan,
            DepreciationPlanElem documentPlanItem, PlanRange planRange)
        {
            //jeżeli sprawdzane dla obciążeń kosztowych
            decimal writeOff = 0;
            
            foreach (DepreciationPlanElem ym in depreciationPlan.Elements)
            {
                //w wynikowym planie
                if (ym.YearMonth <= planRange.GetRangeEnd() &&
                    ym.YearMonth >= planRange.GetRangeStart())
                {
                    // For the one-time method, a month with no net left still counts if it brought
                    // an improvement, since that improvement is written off at once.
                    if (ym.NetPlanStartMonth <= 0 && (ym.Year != _assetObj.DataAmo.Year ||
                                                      ym.Month != _assetObj.DataAmo.Month))
                    {
                        if (_assetObj.Metoda != (int)DepreciationMethod.OneTime ||
                            ym.ImprovementDocumentCurrentMonth == 0)
                        {
                            continue;
                        }
                    }

                    if (ym.NetPlanEndMonth > 0)
                    {
                        writeOff += ym.WriteOffsPlanUnrounded;
                    }
                    else
                    {
                        writeOff += ym.WriteOffsPlan;
                    }
                }
            }

            // This month's unrounded value closes the running total.
            writeOff += documentPlanItem.WriteOffsPlanUnrounded;

            // Converts the cumulative total into this month's booked amount.
            FillWriteOffsPlanRounded(depreciationPlan, documentPlanItem, planRange, writeOff);
        }

        /// <summary>
        /// Turns the cumulative total into this month's write-off, unless the tax method is
        /// natural.
        /// </summary>
        private void FillWriteOffsPlanRounded(DepreciationPlan depreciationPlan,
            DepreciationPlanElem documentPlanItem, PlanRange planRange, decimal writeOff)
        {
            // For the natural method the write-off is left exactly as computed, with no cumulative
            // rounding correction.
            bool isAssetNatural = _assetObj.Metoda == (int)DepreciationMethod.Natural;
            
            if (!isAssetNatural)
            {
                // Starts from the rounded cumulative total of the period.
                documentPlanItem.WriteOffsPlan = RoundDepreciationValue(writeOff);
            }

            // Subtracts what earlier months of the same period already booked, so the period total
            // equals the rounded cumulative sum.
            foreach (DepreciationPlanElem plan in depreciationPlan.Elements)
            {
                if (plan.YearMonth <= planRange.GetRangeEnd() &&
                    plan.YearMonth >= planRange.GetRangeStart() && !isAssetNatural)
                {
                    // Example: a period total of 100.00 with 33.33 and 33.33 already booked leaves
                    // 33.34 for this month.
                    documentPlanItem.WriteOffsPlan -= plan.WriteOffsPlan;
                }
            }

            if (!isAssetNatural)
            {
                // Rounds again, because the subtraction may leave a value off the configured unit.
                documentPlanItem.WriteOffsPlan = RoundDepreciationValue(documentPlanItem.WriteOffsPlan);
            }
        }

        /// <summary>
        /// Balance-sheet counterpart of the rounded correction, with the natural-method check on
        /// MetodaBil.
        /// </summary>
        private void CheckAssetValueAndSetWriteOffsPlanAccountingRounded(DepreciationPlan depreciationPlan,
            DepreciationPlanElem documentPlanItem, PlanRange planRange)
        {
            //jeżeli sprawdzane dla obciążeń księgowych
            decimal writeOff = 0;
            foreach (DepreciationPlanElem plan in depreciationPlan.Elements)
            {
                if (plan.YearMonth <= planRange.GetRangeEnd() &&
                    plan.YearMonth >= planRange.GetRangeStart())
                {
                    if (plan.NetPlanStartMonthAccounting <= 0 &&
                        (plan.Year != _assetObj.DataUmo.Year || plan.Month != _assetObj.DataUmo.Month))
                    {
                        if (_assetObj.MetodaBil != (int)DepreciationMethod.OneTime ||
                            plan.ImprovementDocumentCurrentMonthAccounting == 0)
                        {
                            continue;
                        }
                    }

                    if (plan.NetPlanEndMonthAccounting > 0)
                    {
                        writeOff += plan.WriteOffsPlanAccountingUnrounded;
                    }
                    else
                    {
                        writeOff += plan.WriteOffsPlanAccounting;
                    }
                }
            }

            // This month's unrounded balance-sheet value closes the running total.
            writeOff += documentPlanItem.WriteOffsPlanAccountingUnrounded;

            // For the natural method the balance-sheet write-off is left exactly as computed, with
            // no cumulative rounding correction.
            bool isAssetNatural = _assetObj.MetodaBil == (int)DepreciationMethod.Natural;
            
            if (!isAssetNatural)
            {
                // Starts from the rounded cumulative balance-sheet total.
                documentPlanItem.WriteOffsPlanAccounting = RoundDepreciationValue(writeOff);
            }

            // Subtracts what earlier months of the same period already booked, so the period total
            // equals the rounded cumulative sum.
            foreach (DepreciationPlanElem plan in depreciationPlan.Elements)
            {
                if (plan.YearMonth <= planRange.GetRangeEnd() &&
                    plan.YearMonth >= planRange.GetRangeStart() && !isAssetNatural)
                {
                    // Subtracts each earlier balance-sheet amount of the same period.
                    documentPlanItem.WriteOffsPlanAccounting -= plan.WriteOffsPlanAccounting;
                }
            }

            if (!isAssetNatural)
            {
                documentPlanItem.WriteOffsPlanAccounting =
                    RoundDepreciationValue(documentPlanItem.WriteOffsPlanAccounting);
            }
        }

        /// <summary>
        /// Picks the first-month rule until tax depreciation starts, and the subsequent-month rule
        /// afterwards.
        /// </summary>
        private void FillPlannedNetValue(DepreciationPlan depreciationPlan, YearMonth yearMonth,
            DepreciationPlanElem documentPlanItem, decimal grossDocumentCurrentMonthValue)
        {
            if (depreciationPlan.Elements.Count == 0 || yearMonth < new YearMonth(_assetObj.DataAmo))
            {
                FillPlannedNetValueOnFirstPlanMonthBasedOnTaxFigures(documentPlanItem, grossDocumentCurrentMonthValue);
            }
            else
            {
                FillPlannedNetValueOnSubsequentMonthsBasedOnTaxFigures(depreciationPlan, yearMonth, documentPlanItem, grossDocumentCurrentMonthValue);
            }
        }

        /// <summary>
        /// Derives the planned tax net of a first or pre-depreciation month from its document
        /// figures.
        /// </summary>
        private void FillPlannedNetValueOnFirstPlanMonthBasedOnTaxFigures(DepreciationPlanElem documentPlanItem,
            decimal grossDocumentCurrentMonthValue)
        {
            documentPlanItem.NetPlanStartMonth = documentPlanItem.NetDocumentStartMonth;
            // The first planned month starts from document figures. If the planned write-off would
            // push net plus relief below zero, the write-off is capped at what remains, and never
            // goes below zero.
            if (documentPlanItem.NetDocumentEndMonth + documentPlanItem.WriteOffsDocument - documentPlanItem.WriteOffsPlan - _investmentRelief < 0)
            {
                // Example: an end net of 50 with no document write-off, a planned 80 and no relief
                // gives 50 − 80 < 0, so the write-off is capped at 50.
                documentPlanItem.WriteOffsPlan = documentPlanItem.NetDocumentEndMonth + documentPlanItem.WriteOffsDocument - _investmentRelief;

                if (documentPlanItem.WriteOffsPlan < 0)
                {
                    documentPlanItem.WriteOffsPlan = 0;
                }

                // When capped, the month's end net is set to its gross addition.
                documentPlanItem.NetPlanEndMonth = grossDocumentCurrentMonthValue;
                return;
            }

            // Adds back document write-offs other than liquidation, so the plan net replaces them
            // with the planned amount.
            documentPlanItem.NetPlanEndMonth = documentPlanItem.NetDocumentEndMonth + documentPlanItem.WriteOffsDocumentWithoutLT - documentPlanItem.WriteOffsPlan;
        }

        /// <summary>
        /// Derives the planned tax net from the previous element's end net, capping the write-off
        /// at the available value.
        /// </summary>
        private void FillPlannedNetValueOnSubsequentMonthsBasedOnTaxFigures(DepreciationPlan depreciationPlan,
            YearMonth yearMonth, DepreciationPlanElem documentPlanItem, decimal grossDocumentCurrentMonthValue)
        {
            // The starting net is taken from the last element, which is always present on this
            // path.
            SetLastNetPlanEndDate(depreciationPlan, documentPlanItem);

            // The base depends on the month: the current gross in a take-over month where
            // depreciation starts at once, start net plus gross for one-time, otherwise start net.
            decimal fromNetPlanStartMonth = GetValueAboutNetPlanStartMonth(yearMonth, documentPlanItem, grossDocumentCurrentMonthValue);

            // The write-off never takes net below the investment relief. When capped, end net is
            // this month's gross addition for methods other than one-time, and zero for one-time.
            if (fromNetPlanStartMonth - documentPlanItem.WriteOffsPlan - _investmentRelief < 0)
            {
                // Example: a base of 300, a planned 500 and no relief gives a write-off of 300. A
                // relief above the base gives zero.
                documentPlanItem.WriteOffsPlan = fromNetPlanStartMonth - _investmentRelief;
                if (documentPlanItem.WriteOffsPlan < 0)
                {
                    documentPlanItem.WriteOffsPlan = 0;
                }

                // For one-time, the gross was already part of the base, so the end net is zero.
                documentPlanItem.NetPlanEndMonth = _assetObj.Metoda != (int)DepreciationMethod.OneTime ? grossDocumentCurrentMonthValue : 0;
                return;
            }

            // The one-time method already added the current gross into the starting figure. Adding
            // it again here would count it twice.
            if (_assetObj.Metoda == (int)DepreciationMethod.OneTime)
            {
                // The one-time base already includes this month's gross.
                documentPlanItem.NetPlanEndMonth = fromNetPlanStartMonth - documentPlanItem.WriteOffsPlan;
            }
            else
            {
                // For other methods, this month's gross is added after the write-off.
                documentPlanItem.NetPlanEndMonth = fromNetPlanStartMonth - documentPlanItem.WriteOffsPlan + grossDocumentCurrentMonthValue;
            }
        }

        /// <summary>
        /// Copies the last element's end net into the new element's start net. An empty plan leaves
        /// it unchanged.
        /// </summary>
        private static void SetLastNetPlanEndDate(DepreciationPlan depreciationPlan, DepreciationPlanElem documentPlanItem)
        {
            int i = 0;
            foreach (DepreciationPlanElem month in depreciationPlan.Elements)
            {
                i++;
                if (i != depreciationPlan.Elements.Count)
                {
                    continue;
                }

                documentPlanItem.NetPlanStartMonth = month.NetPlanEndMonth;
                break;
            }
        }

        /// <summary>
        /// Chooses the base for this month's tax net calculation and may zero the write-off for the
        /// one-time method.
        /// </summary>
        private decimal GetValueAboutNetPlanStartMonth(YearMonth yearMonth, DepreciationPlanElem documentPlanItem,
            decimal grossDocumentCurrentMonthValue)
        {
            decimal fromNetPlanStartMonth;

            // In the month the asset is taken over and depreciation starts at once, the base is
            // the current gross, not the carried-over net.
            if (yearMonth == new YearMonth(_assetObj.DataAmo) && yearMonth == new YearMonth(_assetObj.DataPrz))
            {
                // GrossDocumentCurrentMonth is used here, not the improvement-only value passed in
                // for the take-over month.
                fromNetPlanStartMonth = documentPlanItem.GrossDocumentCurrentMonth;
            }
            else if (_assetObj.Metoda == (int)DepreciationMethod.OneTime)
            {
                fromNetPlanStartMonth = documentPlanItem.NetPlanStartMonth + grossDocumentCurrentMonthValue;
                // The one-time method writes off nothing when there is no base.
                if (fromNetPlanStartMonth == 0)
                {
                    documentPlanItem.WriteOffsPlan = 0;
                }
            }
            else
            {
                fromNetPlanStartMonth = documentPlanItem.NetPlanStartMonth;
            }

            return fromNetPlanStartMonth;
        }

        /// <summary>
        /// Balance-sheet first-month rule. The cap ignores the investment relief.
        /// </summary>
        private void FillPlannedNetValueOnFirstPlanMonth(DepreciationPlanElem documentPlanItem,
            decimal grossDocumentCurrentMonthValueAccounting)
        {
            documentPlanItem.NetPlanStartMonthAccounting = documentPlanItem.NetDocumentStartMonthAccounting;

            // Example: an end net of 40 with a planned 60 is negative, so the write-off is capped
            // at 40.
            if (documentPlanItem.NetDocumentEndMonthAccounting + documentPlanItem.WriteOffsDocumentAccounting - documentPlanItem.WriteOffsPlanAccounting < 0)
            {
                documentPlanItem.WriteOffsPlanAccounting = documentPlanItem.NetDocumentEndMonthAccounting + documentPlanItem.WriteOffsDocumentAccounting;
                if (documentPlanItem.WriteOffsPlanAccounting < 0)
                {
                    documentPlanItem.WriteOffsPlanAccounting = 0;
                }

                // When capped, the end net is set to the month's balance-sheet gross addition.
                documentPlanItem.NetPlanEndMonthAccounting = grossDocumentCurrentMonthValueAccounting;
                return;
            }

            // Adds back non-liquidation document write-offs before subtracting the planned amount.
            documentPlanItem.NetPlanEndMonthAccounting = documentPlanItem.NetDocumentEndMonthAccounting + documentPlanItem.WriteOffsDocumentWithoutLTAccounting - documentPlanItem.WriteOffsPlanAccounting;
        }

        /// <summary>
        /// Balance-sheet subsequent-month rule, based on DataUmo and MetodaBil.
        /// </summary>
        private void FillPlannedNetValueOnSubsequentMonths(DepreciationPlan depreciationPlan, YearMonth yearMonth,
            DepreciationPlanElem documentPlanItem, decimal grossDocumentCurrentMonthValueAccounting)
        {
            // Finds the last element and copies its end net into the new element's start net.
            int i = 0;
            foreach (DepreciationPlanElem month in depreciationPlan.Elements)
            {
                i++;
                if (i != depreciationPlan.Elements.Count)
                {
                    continue;
                }

                documentPlanItem.NetPlanStartMonthAccounting = month.NetPlanEndMonthAccounting;
                break;
            }

            decimal fromNetPlanStartMonthAccounting;

            // In the month the asset is taken over and balance-sheet depreciation starts at once,
            // the base is the current gross, not the carried-over net.
            if (yearMonth == new YearMonth(_assetObj.DataUmo) && yearMonth == new YearMonth(_assetObj.DataPrz))
            {
                // In a take-over month where balance-sheet depreciation starts at once, the base
                // is the full current gross.
                fromNetPlanStartMonthAccounting = documentPlanItem.GrossDocumentCurrentMonthAccounting;
            }
            else if (_assetObj.MetodaBil == (int)DepreciationMethod.OneTime)
            {
                // For one-time, this month's gross joins the carried-over net, and a zero base
                // zeroes the write-off.
                fromNetPlanStartMonthAccounting = documentPlanItem.NetPlanStartMonthAccounting + grossDocumentCurrentMonthValueAccounting;
                if (fromNetPlanStartMonthAccounting == 0)
                {
                    documentPlanItem.WriteOffsPlanAccounting = 0;
                }
            }
            else
            {
                fromNetPlanStartMonthAccounting = documentPlanItem.NetPlanStartMonthAccounting;
            }

            // The balance-sheet write-off is capped at the net left. Unlike tax, no investment
            // relief is reserved.
            if ((fromNetPlanStartMonthAccounting - documentPlanItem.WriteOffsPlanAccounting) < 0)
            {
                // Example: a base of 200 with a planned 250 gives a write-off of 200.
                documentPlanItem.WriteOffsPlanAccounting = fromNetPlanStartMonthAccounting;
                if (documentPlanItem.WriteOffsPlanAccounting < 0)
                {
                    documentPlanItem.WriteOffsPlanAccounting = 0;
                }

                documentPlanItem.NetPlanEndMonthAccounting = _assetObj.MetodaBil != (int)DepreciationMethod.OneTime ? grossDocumentCurrentMonthValueAccounting : 0;
                return;
            }

            if (_assetObj.MetodaBil == (int)DepreciationMethod.OneTime)
            {
                // The one-time base already includes this month's gross.
                documentPlanItem.NetPlanEndMonthAccounting = fromNetPlanStartMonthAccounting - documentPlanItem.WriteOffsPlanAccounting;
            }
            else
            {
                // For other methods, the gross addition is added after the write-off.
                documentPlanItem.NetPlanEndMonthAccounting = fromNetPlanStartMonthAccounting - documentPlanItem.WriteOffsPlanAccounting + grossDocumentCurrentMonthValueAccounting;
            }
        }

        /// <summary>
        /// Public entry used per month. It selects the book's computer and passes that book's base,
        /// start net, previous-year write-offs and current improvement.
        /// </summary>
        public WriteOffData ComputeDepreciationValues(DepreciationPlanElem planElement, YearMonth yearAndMonth, BalanceSheetOrCost balanceSheetOrCost)
        {
            // A missing computer, when the method is not depreciated, yields a zero write-off on
            // the same base.
            if (balanceSheetOrCost == BalanceSheetOrCost.BalanceSheet)
            {
                return _depreciationAccountingValueComputer?.Compute(yearAndMonth,
                    new DepreciationPlanElemData(planElement.DepreciationBaseAccounting,
                    planElement.NetPlanStartMonthAccounting,
                    planElement.WriteOffsDocumentPreviousYearsAccounting,
                    planElement.WriteOffsPlanPreviousYearsAccounting,
                    planElement.ImprovementDocumentCurrentMonthAccounting)) ??
                       new WriteOffData(planElement.DepreciationBaseAccounting, 0m);
            }

            return _depreciationTaxValueComputer?.Compute(yearAndMonth,
                new DepreciationPlanElemData(planElement.DepreciationBase,
                planElement.NetPlanStartMonth,
                planElement.WriteOffsDocumentPreviousYears,
                planElement.WriteOffsPlanPreviousYears,
                planElement.ImprovementDocumentCurrentMonth))
                   ?? new WriteOffData(planElement.DepreciationBase, 0);
        }

        /// <summary>
        /// Uses the alternative computers set by the prepare methods, which hold the linear
        /// computer for every method other than natural.
        /// </summary>
        public WriteOffData ComputeDepreciationValuesByNaturalMethod(DepreciationPlanElem planElement, YearMonth yearAndMonth, BalanceSheetOrCost balanceSheetOrCost)
        {
            if (balanceSheetOrCost != BalanceSheetOrCost.BalanceSheet)
            {
                return _depreciationTaxValueComputerAnotherAssetObjMethod.Compute(yearAndMonth,
                    new DepreciationPlanElemData(planElement.DepreciationBase,
                        planElement.NetPlanStartMonth,
                        planElement.WriteOffsDocumentPreviousYears,
                        planElement.WriteOffsPlanPreviousYears,
                        planElement.ImprovementDocumentCurrentMonth));
            }

            return _depreciationAccountingValueComputerAnotherAssetObjMethod.Compute(yearAndMonth,
                new DepreciationPlanElemData(planElement.DepreciationBaseAccounting,
                    planElement.NetPlanStartMonthAccounting,
                    planElement.WriteOffsDocumentPreviousYearsAccounting,
                    planElement.WriteOffsPlanPreviousYearsAccounting,
                    planElement.ImprovementDocumentCurrentMonthAccounting));
        }

        /// <summary>
        /// Sprawdza stan seasonality oraz suspension danego ŚT w danym okresie i roku obrachunkowym
        /// </summary>
        private void CheckAssetValueWhenSuperAmortizeAndSetWriteOffsPlanToZero(YearMonth yearAndMonth, out bool isMonthSeasonalForTax, out bool isMonthSeasonalForAccounting, out int noOfMonthsInPeriod)
        {
            // Defaults before the period lookup, which assigns them again.
            isMonthSeasonalForTax = false;
            isMonthSeasonalForAccounting = false;
            noOfMonthsInPeriod = 0;
            // Finds the month's period, its length, and whether the month is the period's last.
            AccountingPeriodYmData accountingPeriod = GetParametersForAccountingPeriodWhereProvidedYearMonthBelongsTo(yearAndMonth, out isMonthSeasonalForTax, out isMonthSeasonalForAccounting, out noOfMonthsInPeriod);

            // The look-ahead runs only when the cost book has seasonality or suspension. The
            // balance-sheet flags alone do not trigger it.
            if(_assetObj.Sezonowy != 0 || _assetObj.ZawieszenieAmoKst != 0)
            {
                // Only acts when the month is not a period end. Looks ahead through the rest of
                // the period to see whether this month is the last active one.
                if(!isMonthSeasonalForTax || !isMonthSeasonalForAccounting)
                {
                    if (accountingPeriod != null)
                    {
                        // Covers this month through the end of its period.
                        YearMonthRange accountingPeriodYearMonthRange = new YearMonthRange(yearAndMonth, accountingPeriod.End);
                        // Example: in a 2023-01..2023-12 period with November and December
                        // excluded by season, October is the last active month, so it ends with
                        // the flags true.
                        ResetWriteOffsPlanDependingOnCurrentMonthState(yearAndMonth, ref isMonthSeasonalForTax, ref isMonthSeasonalForAccounting, accountingPeriodYearMonthRange);
                    }
                }
            }
        }

        /// <summary>
        /// Zwraca obiekt AccountingPeriodYmDatum określający dany okres obrachunkowy, w którym miesiąc maksymalny ról zawiera miesiąc przekazany jako parametr,
        /// oraz ustawia warunki seasonality i suspension w danym miesiącu
        /// </summary>
        private AccountingPeriodYmData GetParametersForAccountingPeriodWhereProvidedYearMonthBelongsTo(YearMonth yearAndMonth, out bool isMonthSeasonalForTax,
            out bool isMonthSeasonalForAccounting, out int noOfMonthsInPeriod)
        {
            // These defaults are returned when no period contains the month.
            isMonthSeasonalForTax = false;
            isMonthSeasonalForAccounting = false;
            noOfMonthsInPeriod = 0;

            foreach (var accountingPeriod in _accountingPeriodYmDataDict.Select(kvp => kvp.Value))
            {                
                if (yearAndMonth >= accountingPeriod.Start && yearAndMonth <= accountingPeriod.End)
                {
                    // The period length becomes the tolerance multiplier for this month.
                    noOfMonthsInPeriod = accountingPeriod.Length;

                    // The last month of a period always triggers the cumulative recalculation for
                    // both books.
                    if (accountingPeriod.End == yearAndMonth)
                    {
                        isMonthSeasonalForTax = true;
                        isMonthSeasonalForAccounting = true;
                    }

                    return accountingPeriod;
                }
            }

            // With no period, the length stays zero, so the tolerance in
            // CheckAssetValueAndSetWriteOffsPlan is zero as well.
            return null;
        }

        /// <summary>
        /// Scans the remaining months of the period for each book, updating that book's flag.
        /// </summary>
        private void ResetWriteOffsPlanDependingOnCurrentMonthState(YearMonth yearAndMonth, ref bool isMonthSeasonalForTax,
            ref bool isMonthSeasonalForAccounting, YearMonthRange accountingPeriodYearMonthRange)
        {
            var diffBetweenYears = accountingPeriodYearMonthRange.GetMonthsIncludingEndOfRange();
            foreach (YearMonth month in diffBetweenYears)
            {
                CheckYearMonthSeasonalityAndSuspension(yearAndMonth, month, BalanceSheetOrCost.Cost, ref isMonthSeasonalForTax);
                CheckYearMonthSeasonalityAndSuspension(yearAndMonth, month, BalanceSheetOrCost.BalanceSheet, ref isMonthSeasonalForAccounting);
            }
        }

        /// <summary>
        /// Updates the flag for one scanned month, using the book's seasonality and suspension
        /// dictionaries.
        /// </summary>
        private void CheckYearMonthSeasonalityAndSuspension(YearMonth yearAndMonth, YearMonth month, BalanceSheetOrCost balanceSheetOrCost,
            ref bool isMonthSeasonal)
        {
            bool isSeasonal;
            bool isSuspended;

            // TryGetValue leaves the value false when the key is missing, which is why the found
            // flags are checked below.
            var isFoundInSeasonalityDictionary = balanceSheetOrCost == BalanceSheetOrCost.BalanceSheet
                ? _balanceSheetSeasonalityDictionary.TryGetValue(month.AsInt(), out isSeasonal)
                : _costSeasonalityDictionary.TryGetValue(month.AsInt(), out isSeasonal);

            var isFoundInSuspensionDictionary =  balanceSheetOrCost == BalanceSheetOrCost.BalanceSheet
                ? _balanceSheetSuspensionsDictionary.TryGetValue(month.AsInt(), out isSuspended) 
                : _costSuspensionsDictionary.TryGetValue( month.AsInt(), out isSuspended);

            // Months with no seasonality or suspension entry leave the flag unchanged.
            if (!isFoundInSeasonalityDictionary && !isFoundInSuspensionDictionary)
            {
                return;
            }

            // Months that are neither excluded by season nor suspended set the flag. Because later
            // months overwrite it, the flag ends true only when this month is the last active one
            // before the period ends.
            if (!isFoundInSeasonalityDictionary || isSeasonal)
            {
                if (!isFoundInSuspensionDictionary || !isSuspended)
                {
                    // Each later active month sets the flag to false, since it differs from the
                    // current month.
                    isMonthSeasonal = month == yearAndMonth;
                }
            }

        }

        /// <summary>
        /// Zaokrągla wartość za pomoca metody Round środka trwałego
        /// </summary>
        public decimal RoundDepreciationValue(decimal amount)
        {
            // Rounds through the asset's own Round method with the configured unit.
            return _assetObj.Round(amount, _doNotConsiderDecimalPlacesIn);
        }

        private decimal RoundDepreciationValue(decimal A, decimal B)
        {
            // Rounds to an explicit unit. It is used with 0.01 for the period totals in the raw
            // correction.
            return _assetObj.Round(A, B);
        }

        /// <summary>
        /// Public lookup also used by the document-month check. It returns false only for a month
        /// whose value is false while the book is seasonal.
        /// </summary>
        public bool IsNotSeasonExcludedInThisMonth(int yearAndMonthAsInt, BalanceSheetOrCost balanceSheetOrCost)
        {
            // Returns true when the month is active. A month with no seasonality or no dictionary
            // entry counts as active.
            var isMonthSeasonal = true;
            // A book without seasonality never excludes a month, whatever the dictionaries hold.
            if (balanceSheetOrCost == BalanceSheetOrCost.Cost && _assetObj.Sezonowy == 0 ||
                balanceSheetOrCost == BalanceSheetOrCost.BalanceSheet && _assetObj.SezonowyBil == 0)
            {
                return isMonthSeasonal;
            }

            if (balanceSheetOrCost == BalanceSheetOrCost.Cost)
            {
                if (_costSeasonalityDictionary.TryGetValue(yearAndMonthAsInt, out var isSeasonalExclude) && !isSeasonalExclude)
                {
                    isMonthSeasonal = false;
                }
            }
            else
            {
                if (_balanceSheetSeasonalityDictionary.TryGetValue(yearAndMonthAsInt, out var isSeasonalExclude) && !isSeasonalExclude)
                {
                    isMonthSeasonal = false;
                }
            }

            return isMonthSeasonal;
        }

        /// <summary>
        /// Public lookup. It returns false only for a month marked suspended while the book has
        /// suspension on.
        /// </summary>
        public bool IsNotSuspendedInThisMonth(int yearAndMonthAsInt, BalanceSheetOrCost balanceSheetOrCost)
        {
            // Returns true when the month is not suspended. Missing entries count as not
            // suspended.
            var isMonthSuspended = true;
            // A book without suspension never treats a month as suspended.
            if (balanceSheetOrCost == BalanceSheetOrCost.Cost && _assetObj.ZawieszenieAmoKst == 0 ||
                balanceSheetOrCost == BalanceSheetOrCost.BalanceSheet && _assetObj.ZawieszenieAmoBil == 0)
            {
                return isMonthSuspended;
            }

            if (balanceSheetOrCost == BalanceSheetOrCost.Cost)
            {
                if (_costSuspensionsDictionary.TryGetValue(yearAndMonthAsInt, out var isSuspended) && isSuspended)
                {
                    isMonthSuspended = false;
                }
            }
            else
            {
                if (_balanceSheetSuspensionsDictionary.TryGetValue(yearAndMonthAsInt, out var isSuspended) && isSuspended)
                {
                    isMonthSuspended = false;
                }
            }

            return isMonthSuspended;
        }

        /// <summary>
        /// Both arguments are years. They limit which accounting periods are loaded.
        /// </summary>
        private void SetConfigValues(int yearAndMonthFrom, int yearAndMonthTo)
        {
            // Read on every plan, so a changed setting applies to the next asset.
            _settlingInvestments = _optimaConfiguration.GetValue<int>("RozliczacInwestycje");
            // The rounding unit is read as text and parsed below.
            var bufforValueString = _optimaConfiguration.GetValue<string>("ZaokraglenieAmortyzacji");
            
            // Accepts a comma or a dot as the decimal separator, then parses with en-US so the
            // result does not depend on the machine's culture. For example, "0,05" becomes 0.05.
            bufforValueString = bufforValueString.Replace(",", ".");

            CultureInfo usCulture = CultureInfo.CreateSpecificCulture("en-US");
            // A text that does not parse as a decimal makes Convert.ToDecimal throw.
            _doNotConsiderDecimalPlacesIn = Convert.ToDecimal(bufforValueString, usCulture);
            // A zero rounding unit falls back to 0.01, so rounding and tolerances never collapse
            // to zero.
            if (_doNotConsiderDecimalPlacesIn == 0)
            {
                _doNotConsiderDecimalPlacesIn = Convert.ToDecimal("0.01", usCulture);
            }

            // Any value other than "1" leaves the rounded correction path in use.
            _doesNotConsiderDecimalPlaces = _optimaConfiguration.GetValue<string>("GroszePrzyAmortyzacji") == "1";

            // Loads the periods last, after the rounding settings are in place.
            GetAccountingPeriodsInformation(yearAndMonthFrom, yearAndMonthTo);
        }

        private void GetAccountingPeriodsInformation(int yearAndMonthFrom, int yearAndMonthTo)
        {
            // A new service is created on each call, and the whole dictionary field is replaced.
            var accountingPeriodProvider = new AccountingPeriodDataService(_optimaConfiguration, _optimaDbConnectionFactory);
            _accountingPeriodYmDataDict = accountingPeriodProvider.GetAccountingPeriodsDictionary(yearAndMonthFrom, yearAndMonthTo);
        }


        /// <summary>
        /// Dapper target for mask rows. The property names must match the selected columns.
        /// </summary>
        private class SeasonalityRecord
        {
            public int SrM_Typ { get; set; }
            public int SrM_RokMies { get; set; }
        }

        /// <summary>
        /// Dapper target for suspension rows. The property names must match the selected columns.
        /// </summary>
        private class SuspensionRecord
        {
            public int SrZA_Typ { get; set; }
            public int SrZA_RokMies { get; set; }
        }

        /// <summary>
        /// Dapper target for the fully-depreciated check. The lower-case names match the column
        /// aliases.
        /// </summary>
        private class AssetHistorySums
        {
            public decimal brutto { get; set; }
            public decimal bruttoBil { get; set; }
            public decimal odpisy { get; set; }
            public decimal odpisyBil { get; set; }
        }

        /// <summary>
        /// Dapper target for the monthly history query. Each property matches one alias in that
        /// query.
        /// </summary>
        private class AssetDocumentSums
        {
            public decimal bruttoPoprz { get; set; }
            public decimal bruttoPoprzBil { get; set; }
            public decimal podstawa { get; set; }
            public decimal podstawaBil { get; set; }
            public decimal bruttoBiez { get; set; }
            public decimal bruttoBiezBil { get; set; }
            public decimal ulepszBiez { get; set; }
            public decimal ulepszBiezBil { get; set; }
            public decimal przeszacBiez { get; set; }
            public decimal przeszacBiezBil { get; set; }
            public decimal odpisyPoprzLata { get; set; }
            public decimal odpisyPoprzLataBil { get; set; }
            public decimal odpisyPoprz { get; set; }
            public decimal odpisyPoprzBil { get; set; }
            public decimal odpisyBiez { get; set; }
            public decimal odpisyBiezBil { get; set; }
            public decimal odpisyBiezBezLT { get; set; }
            public decimal odpisyBiezBezLTBil { get; set; }
            public decimal odpisyBiezPRZ { get; set; }
            public decimal odpisyBiezPRZBil { get; set; }
        }

        /// <summary>
        /// Holds the accounting period of the current month, used for cumulative write-offs, and
        /// how many months it spans, used to scale the tolerance.
        /// </summary>
        private sealed class PlanRange
        {
            /// <summary>
            /// Start and end are set from the document or month period, and both are inclusive in
            /// every comparison.
            /// </summary>
            private YearMonth _rangeStart;
            private YearMonth _rangeEnd;
            /// <summary>
            /// Multiplied by the rounding unit to give the fully-depreciated tolerance.
            /// </summary>
            private int _toleranceMultiplier;

            public YearMonth GetRangeStart()
            {
                return _rangeStart;
            }

            public void SetRangeStart(YearMonth rangeStart)
            {
                _rangeStart = rangeStart;
            }

            public YearMonth GetRangeEnd()
            {
                return _rangeEnd;
            }

            public void SetRangeEnd(YearMonth rangeEnd)
            {
                _rangeEnd = rangeEnd;
            }

            public int GetToleranceMultiplier()
            {
                return _toleranceMultiplier;
            }

            public void SetToleranceMultiplier(int toleranceMultiplier)
            {
                _toleranceMultiplier = toleranceMultiplier;
            }
        }
    }
}
