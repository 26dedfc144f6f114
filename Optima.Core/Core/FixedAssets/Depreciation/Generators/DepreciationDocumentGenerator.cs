/*
 * Turns a depreciation plan into a saved monthly write-off document (DokumentST) for each
 * requested fixed asset and month. The list overload checks that the month lies in the current
 * accounting period and then runs the single-asset path for each ID. That path checks the month
 * again, loads the asset and asks the plan generator for a plan. Plan months from the start of the
 * containing accounting period up to the document month are summed into two totals, a cost side
 * and a balance-sheet (accounting) side, after suspensions have reset or recomputed each month's
 * planned write-off. Both totals are then adjusted and capped against net values before the
 * document is built and saved in a fresh session.
 */
using CDNSrtb;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.FixedAssets.Config;
using Optima.Core.FixedAssets.Resources;
using Optima.Results;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Optima.Core.FixedAssets.Depreciation.Generators
{
    /// <summary>
    /// Holds per-call state in instance fields, so each Generate call overwrites the asset, month
    /// and relief left by the previous one, and the plan generator's dictionaries are read after
    /// each GenerateForDocument call.
    /// </summary>
    public class DepreciationDocumentGenerator : IDepreciationDocumentGenerator
    {
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
        private readonly IOptimaApplication _optimaApplication;
        private readonly IOptimaConfiguration _optimaConfiguration;
        /// <summary>
        /// The logger is created from the injected factory rather than injected directly, so the
        /// category is always this class.
        /// </summary>
        private readonly ILogger<DepreciationDocumentGenerator> _logger;
        private readonly FixedAssetsResourceWrapper _fixedAssetsResourceWrapper;

        /// <summary>
        /// Loaded in Generate2 and read by every later step, including the cast to SrodekTrwaly
        /// when the document is built.
        /// </summary>
        private ISrodekTrwaly _fixedAsset;
        /// <summary>
        /// Nullable only because it is set per call; every use after Generate2 reads .Value, so
        /// those steps need Generate2 to have assigned it first.
        /// </summary>
        private YearMonth? _docYearAndMonth;
        /// <summary>
        /// Besides building the plan, this generator supplies the suspension dictionaries, the
        /// accounting-period map, natural-method computation and rounding used later in the flow.
        /// </summary>
        private readonly IDepreciationPlanGenerator _depreciationPlanGenerator;
        /// <summary>
        /// Copied from the plan in GenerateDocumentForm and subtracted only in the cost-side cap,
        /// never on the balance-sheet side.
        /// </summary>
        private decimal _investmentRelief;


        public DepreciationDocumentGenerator(
            IOptimaDbConnectionFactory optimaDbConnectionFactory,
            IOptimaApplication optimaApplication,
            IOptimaConfiguration optimaConfiguration,
            ILoggerFactory loggerFactory,
            FixedAssetsResourceWrapper fixedAssetsResourceWrapper,
            IDepreciationPlanGenerator depreciationPlanGenerator)
        {
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
            _optimaApplication = optimaApplication;
            _optimaConfiguration = optimaConfiguration;
            _logger = loggerFactory.CreateLogger<DepreciationDocumentGenerator>();
            _fixedAssetsResourceWrapper = fixedAssetsResourceWrapper;
            _depreciationPlanGenerator = depreciationPlanGenerator;
        }

        /// <summary>
        /// Returns one result per input ID in input order, except when the month is outside the
        /// current accounting period: then it returns a single failed result, whatever the number
        /// of IDs, and no asset is processed. An empty ID list gives an empty list.
        /// </summary>
        public List<OptimaResult<IDokumentST>> Generate(IList<int> fixedAssetsIDs, YearMonth docYearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters)
        {
            // The StWn parameter only picks the wording of this log line; the asset type used for
            // the plan comes from the asset itself later.
            _logger.LogInformation("Generacja odpisów amortyzacji dla zadanych {ObjType} za miesiąc {YearMonth}",
                depreciationAdditionalParameters.StWn == AssetType.NormalAsset ? "środków trwałych" : "wartosci niematerialnych i prawnych", 
                docYearAndMonth.ToString());

            // Pre-check using AccountingPeriodService
            var accountingPeriodService = new AccountingPeriodDataService(_optimaConfiguration, _optimaDbConnectionFactory);
            // A new AccountingPeriodDataService is built on each call, and the same check runs
            // again inside Generate2 for every asset.
            bool IsMonthInAccountingPeriod = accountingPeriodService.IsMonthInCurrentAccountingPeriod(docYearAndMonth);

            if (!IsMonthInAccountingPeriod)
            {
                // The error is recorded on the resource wrapper and also returned as a message, so
                // callers that read either one see it.
                _fixedAssetsResourceWrapper.AddDepreciationMonthOutsideAccountingPeriodsError(docYearAndMonth);
                return new List<OptimaResult<IDokumentST>>
                {
                    OptimaResult<IDokumentST>.Fail(new IOptimaResultMessage[]
                    {
                       new DepreciationMonthOutsideAccountingPeriodsError(docYearAndMonth, new Dictionary<string, object>())
                    })
                };
            }

            List<OptimaResult<IDokumentST>> result = new List<OptimaResult<IDokumentST>>();

            foreach (int fixedAssetsID in fixedAssetsIDs)
            {
                // Each asset produces its own result, so a failure for one asset is stored in the
                // list and does not stop the rest.
                OptimaResult<IDokumentST> r = Generate(fixedAssetsID, docYearAndMonth, depreciationAdditionalParameters);
                result.Add(r);
            }

            return result;
        }

        /// <summary>
        /// Public single-asset entry point; it delegates to Generate2, so calling it directly is
        /// still guarded by the accounting-period check.
        /// </summary>
        public OptimaResult<IDokumentST> Generate(int fixedAssetId, YearMonth docYearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters)
        {
            return Generate2(fixedAssetId, docYearAndMonth, depreciationAdditionalParameters);
        }

        /// <summary>
        /// The incoming additional parameters are used only for the log text; GenerateDocumentForm
        /// builds its own parameters from the asset's Typ.
        /// </summary>
        private OptimaResult<IDokumentST> Generate2(int fixedAssetsID, YearMonth docYearAndMonth, DepreciationAdditionalParameters depreciationAdditionalParameters)
        {
            // Pre-check using AccountingPeriodService
            var accountingPeriodService = new AccountingPeriodDataService(this._optimaConfiguration, this._optimaDbConnectionFactory);
            bool IsMonthInAccountingPeriod = accountingPeriodService.IsMonthInCurrentAccountingPeriod(docYearAndMonth);

            if (!IsMonthInAccountingPeriod)
            {
                _fixedAssetsResourceWrapper.AddDepreciationMonthOutsideAccountingPeriodsError(docYearAndMonth);
                return OptimaResult<IDokumentST>.Fail(new IOptimaResultMessage[]
                {
                    new DepreciationMonthOutsideAccountingPeriodsError(docYearAndMonth, new Dictionary<string, object>())
                });
            }

            // Must be stored before GenerateDocumentForm runs, because that method and its helpers
            // read the month only from this field.
            _docYearAndMonth = docYearAndMonth;
            // This session is disposed when GenerateDocumentForm returns, while
            // GenerateAllocationDocument opens a second session to create and save the document.
            using (IOptimaSession session = _optimaApplication.CreateSession())
            {
                _fixedAsset = session.CreateObject<SrodekTrwaly>(fixedAssetsID);
                _logger.LogInformation("Generacja odpisu amortyzacji dla {AssetType} {AssetName} za miesiąc {YearMonth}",
                    depreciationAdditionalParameters.StWn == AssetType.NormalAsset ? "środka trwałego" : "wartosci niematerialnej/prawnej",
                    _fixedAsset.FullDisplayIdent,
                    docYearAndMonth.ToString());

                return GenerateDocumentForm();
            }
        }

        /// <summary>
        /// Generates form of PK document with monthly depreciation write off cost and fiscal part for a specific asset
        /// </summary>
        private OptimaResult<IDokumentST> GenerateDocumentForm()
        {
            // Kept outside the try block so the catch handler can include the plan's messages if a
            // plan result exists.
            OptimaResult<DepreciationPlan> depreciationPlanResult = null;

            try
            {
                // Always include existing document write-offs for depreciation generation
                DepreciationAdditionalParameters additionalParams = new DepreciationAdditionalParameters
                {
                    StWn = (AssetType)_fixedAsset.Typ,
                    SkipFullyDepreciatedFixedAssets = false,
                    SkipFullyDepreciatedFixedAssetsMode = BalanceSheetOrCost.BalanceSheet,
                    IncludeExistingDocumentsWriteOffs = true // Always consider DOK_ST for depreciation generation
                };

                // Skipping of fully depreciated assets is turned off and existing document
                // write-offs are included, so the plan's document columns reflect what has already
                // been posted.
                depreciationPlanResult = _depreciationPlanGenerator.GenerateForDocument(
                    _fixedAsset,
                    _docYearAndMonth.Value,
                    additionalParams);

                if (depreciationPlanResult.IsFail)
                {
                    return OptimaResult<IDokumentST>.Fail(depreciationPlanResult.Messages.ToArray());
                }

                DepreciationPlan depreciationPlan = depreciationPlanResult.Value;
                // An empty plan means the asset has no month to depreciate, and the method fails
                // with a message built from the asset rather than producing a zero document.
                if (depreciationPlan.Elements.Count == 0)
                {
                    return OptimaResult<IDokumentST>
                          .Fail(Array.Empty<IOptimaResultMessage>())
                          .With(new ErrorDto(_fixedAssetsResourceWrapper.DepreciationPlanAssetNoSubjectMonth(this._fixedAsset)));
                }

                this._investmentRelief = depreciationPlan.InvestmentRelief;
                // Stays 0/0 when GetCalendarMonth finds no accounting period containing the
                // document month.
                int calendarYear = 0;
                int calendarMonth = 0;
                // Gets the first month of the accounting period that contains the document month;
                // it becomes the lower bound of the summing window below.
                GetCalendarMonth(ref calendarYear, ref calendarMonth);

                // Cost-side totals, taken from the plain plan columns.
                var generatedMonthlyDocExpenses = new DepreciationTotals();
                // Balance-sheet totals, taken from the Accounting plan columns.
                var generatedMonthlyAccDocExpenses = new DepreciationTotals();

                // Sums each plan month between the period start and the document month inclusive.
                // Example: a period starting January, document month March, a plan of 100 per
                // month and documents of 100 already posted for January and February give a plan
                // total of 300 and a document total of 200, so a later non-natural calculation
                // yields 100.
                foreach (DepreciationPlanElem depPlanMonth in depreciationPlan.Elements)
                {
                    var checkMonth = new YearMonth(depPlanMonth.Year, depPlanMonth.Month, false);
                    // Months outside the window are skipped and add nothing to either total.
                    if (checkMonth <= _docYearAndMonth.Value && checkMonth >= new YearMonth(calendarYear, calendarMonth, false))
                    {
                        // Must run before the sums below because it can overwrite WriteOffsPlan
                        // and WriteOffsPlanAccounting on this element.
                        ApplySuspensionsForMonth(_docYearAndMonth.Value, new YearMonth(depPlanMonth.Year, depPlanMonth.Month, false), depPlanMonth);

                        generatedMonthlyDocExpenses.SetWriteOffsPlan(generatedMonthlyDocExpenses.GetWriteOffsPlan() + depPlanMonth.WriteOffsPlan);
                        // The document part is WriteOffsDocumentWithoutLT minus
                        // WriteOffsDocumentPRZ for the month, and the same pair of Accounting
                        // columns is used on the balance-sheet side.
                        generatedMonthlyDocExpenses.SetWriteOffsDocument(generatedMonthlyDocExpenses.GetWriteOffsDocument()
                            + (depPlanMonth.WriteOffsDocumentWithoutLT - depPlanMonth.WriteOffsDocumentPRZ));

                        generatedMonthlyAccDocExpenses.SetWriteOffsPlan(generatedMonthlyAccDocExpenses.GetWriteOffsPlan() + depPlanMonth.WriteOffsPlanAccounting);
                        generatedMonthlyAccDocExpenses.SetWriteOffsDocument(generatedMonthlyAccDocExpenses.GetWriteOffsDocument()
                            + (depPlanMonth.WriteOffsDocumentWithoutLTAccounting - depPlanMonth.WriteOffsDocumentPRZAccounting));

                        // Only the document month supplies the start-of-month snapshot (net,
                        // gross, base, net end) used by later caps and the natural method.
                        if (new YearMonth(depPlanMonth.Year, depPlanMonth.Month, false) == _docYearAndMonth.Value)
                        {
                            generatedMonthlyDocExpenses.SetStartMonthWriteOffs(depPlanMonth.WriteOffsDocumentWithoutLT - depPlanMonth.WriteOffsDocumentPRZ);
                            generatedMonthlyDocExpenses.SetNetStartValue(depPlanMonth.NetDocumentStartMonth);
                            generatedMonthlyDocExpenses.SetGrossStartValue(depPlanMonth.GrossDocumentStartMonth);
                            generatedMonthlyDocExpenses.SetDepreciationBase(depPlanMonth.DepreciationBase);
                            generatedMonthlyDocExpenses.SetNetEndValue(depPlanMonth.NetDocumentEndMonth);

                            generatedMonthlyAccDocExpenses.SetStartMonthWriteOffs(depPlanMonth.WriteOffsDocumentWithoutLTAccounting - depPlanMonth.WriteOffsDocumentPRZAccounting);
                            generatedMonthlyAccDocExpenses.SetNetStartValue(depPlanMonth.NetDocumentStartMonthAccounting);
                            generatedMonthlyAccDocExpenses.SetGrossStartValue(depPlanMonth.GrossDocumentStartMonthAccounting);
                            generatedMonthlyAccDocExpenses.SetDepreciationBase(depPlanMonth.DepreciationBaseAccounting);
                            generatedMonthlyAccDocExpenses.SetNetEndValue(depPlanMonth.NetDocumentEndMonthAccounting);
                            // Stops at the document month, so plan elements after it are not
                            // visited.
                            break;
                        }
                    }
                }

                // Turns the summed totals into final Value amounts on both sides; until then each
                // Value is still zero.
                UpdateExpensesWithExistingDocumentWriteoffs(generatedMonthlyDocExpenses, generatedMonthlyAccDocExpenses);

                // If both sides end at zero, the method fails without creating a document and
                // records the zero-values error on the resource wrapper.
                if (generatedMonthlyDocExpenses.Value == decimal.Zero && generatedMonthlyAccDocExpenses.Value == decimal.Zero)
                {
                    _fixedAssetsResourceWrapper.AddDepreciationZeroValuesError(_fixedAsset);
                    return OptimaResult<IDokumentST>
                      .Fail(Array.Empty<IOptimaResultMessage>())
                      .With(new DepreciationZeroValuesError(_fixedAsset, new Dictionary<string, object>()));
                }

                return GenerateAllocationDocument(generatedMonthlyDocExpenses, generatedMonthlyAccDocExpenses);
            }
            catch (Exception ex)
            {
                // Any exception from plan generation, summing or document creation ends here and
                // becomes a failed result instead of propagating.
                return HandleDocumentGenerationException(depreciationPlanResult, ex);
            }
        }

        /// <summary>
        /// Always logs the exception and returns a failed result that carries the exception-based
        /// error; when a failed plan result is also present, its messages come first.
        /// </summary>
        private OptimaResult<IDokumentST> HandleDocumentGenerationException(OptimaResult<DepreciationPlan> depreciationPlanResult, Exception ex)
        {
            _logger.LogError(ex, "Failed to generate document");

            if (depreciationPlanResult != null && depreciationPlanResult.IsFail)
            {
                return OptimaResult<IDokumentST>
              .Fail(depreciationPlanResult.Messages.ToArray())
              .With(_fixedAssetsResourceWrapper.AddDepreciationDocumentGenerationExceptionError(_fixedAsset, ex));
            }

            return OptimaResult<IDokumentST>
                   .Fail(new IOptimaResultMessage[]
                   {
                       _fixedAssetsResourceWrapper.AddDepreciationDocumentGenerationExceptionError(_fixedAsset, ex)
                   });
        }

        /// <summary>
        /// Cost side first, then balance-sheet side; the two steps touch different fields of the
        /// element, so their order does not change the result.
        /// </summary>
        private void ApplySuspensionsForMonth(YearMonth reportMonth, YearMonth fixedAssetDepreciationMonth, DepreciationPlanElem fixedAssetDepreciationMonthPlan)
        {
            this.ApplyCostSuspensionForMonth(reportMonth, fixedAssetDepreciationMonth, fixedAssetDepreciationMonthPlan);
            this.ApplyBalanceSheetSuspensionForMonth(reportMonth, fixedAssetDepreciationMonth, fixedAssetDepreciationMonthPlan);
        }

        /// <summary>
        /// Changes the element only when the month has a document start net value but a zero plan
        /// start net value. In that case a month marked as suspended in CostSuspensionsDictionary,
        /// with a non-zero ZawieszenieAmoKst on the asset, gets a planned write-off of 0. Any other
        /// month is recomputed for the report month.
        /// </summary>
        private void ApplyCostSuspensionForMonth(YearMonth reportMonth, YearMonth fixedAssetDepreciationMonth, DepreciationPlanElem fixedAssetDepreciationMonthPlan)
        {
            if (fixedAssetDepreciationMonthPlan.NetDocumentStartMonth != 0 && fixedAssetDepreciationMonthPlan.NetPlanStartMonth == 0)
            {
                bool wasMonthSuspended = false;

                bool isCostSuspendedInMonth;
                // The month key is YearMonth.AsInt(); a month missing from the dictionary counts
                // as not suspended.
                if (this._fixedAsset.ZawieszenieAmoKst != 0 && 
                    this._depreciationPlanGenerator.CostSuspensionsDictionary.TryGetValue(fixedAssetDepreciationMonth.AsInt(), out isCostSuspendedInMonth)
                    && isCostSuspendedInMonth)
                {
                    wasMonthSuspended = true;
                }
                if (wasMonthSuspended)
                {
                    fixedAssetDepreciationMonthPlan.WriteOffsPlan = 0;
                }
                else
                {
                    // The computed value replaces WriteOffsPlan only when Computed is true;
                    // otherwise the plan's value stays.
                    WriteOffData fixedAssetWriteOffData = this._depreciationPlanGenerator.ComputeDepreciationValues(fixedAssetDepreciationMonthPlan, reportMonth, BalanceSheetOrCost.Cost);
                    if (fixedAssetWriteOffData.Computed)
                    {
                        fixedAssetDepreciationMonthPlan.WriteOffsPlan = fixedAssetWriteOffData.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Balance-sheet copy of the cost rule: it reads the Accounting start values, the
        /// ZawieszenieAmoBil flag and BalanceSheetSuspensionsDictionary, and writes only
        /// WriteOffsPlanAccounting.
        /// </summary>
        private void ApplyBalanceSheetSuspensionForMonth(YearMonth reportMonth, YearMonth fixedAssetDepreciationMonth, DepreciationPlanElem fixedAssetDepreciationMonthPlan)
        {
            if (fixedAssetDepreciationMonthPlan.NetDocumentStartMonthAccounting != 0 && fixedAssetDepreciationMonthPlan.NetPlanStartMonthAccounting == 0)
            {
                bool wasMonthSuspended = false;

                bool isBalanceSheetSuspendedInMonth;
                // A month absent from the balance-sheet dictionary is not treated as suspended, so
                // it falls through to recomputation.
                if (this._fixedAsset.ZawieszenieAmoBil != 0 &&
                    this._depreciationPlanGenerator.BalanceSheetSuspensionsDictionary.TryGetValue(fixedAssetDepreciationMonth.AsInt(), out isBalanceSheetSuspendedInMonth)
                    && isBalanceSheetSuspendedInMonth)
                {
                    wasMonthSuspended = true;
                }
                if (wasMonthSuspended)
                {
                    fixedAssetDepreciationMonthPlan.WriteOffsPlanAccounting = 0;
                }
                else
                {
                    WriteOffData fixedAssetWriteOffDataAccouting = this._depreciationPlanGenerator.ComputeDepreciationValues(fixedAssetDepreciationMonthPlan, reportMonth, BalanceSheetOrCost.BalanceSheet);
                    if (fixedAssetWriteOffDataAccouting.Computed)
                    {
                        fixedAssetDepreciationMonthPlan.WriteOffsPlanAccounting = fixedAssetWriteOffDataAccouting.Value;
                    }
                }
            }
        }


        /// <summary>
        /// Updates expenses with existing document write-offs (always consider DOK_ST for current month)
        /// </summary>
        private void UpdateExpensesWithExistingDocumentWriteoffs(DepreciationTotals generatedMonthlyDocExpenses, DepreciationTotals generatedMonthlyAccDocExpenses)
        {
            // Checks only the document month. The balance side counts as active when the month is
            // neither season-excluded nor suspended for the balance sheet.
            bool isMonthNotSeasonSuspended = this._depreciationPlanGenerator.IsNotSeasonExcludedInThisMonth(this._docYearAndMonth.Value.AsInt(), 
                BalanceSheetOrCost.BalanceSheet) && this._depreciationPlanGenerator.IsNotSuspendedInThisMonth(this._docYearAndMonth.Value.AsInt(), BalanceSheetOrCost.BalanceSheet);
            // When Bilansowa is non-zero the cost side is checked on its own; when it is zero the
            // cost side takes the balance-sheet result.
            bool isCostActive = (this._fixedAsset.Bilansowa != 0) ? 
                this._depreciationPlanGenerator.IsNotSeasonExcludedInThisMonth(this._docYearAndMonth.Value.AsInt(), BalanceSheetOrCost.Cost) && this._depreciationPlanGenerator.IsNotSuspendedInThisMonth(this._docYearAndMonth.Value.AsInt(), BalanceSheetOrCost.Cost) : isMonthNotSeasonSuspended;

            // An inactive side keeps Value at zero, although the caps below still run on it.
            if (isCostActive)
            {
                UpdateCostDocExpenses(generatedMonthlyDocExpenses);
            }
            if (isMonthNotSeasonSuspended)
            {
                UpdateBalanceSheetDocExpenses(generatedMonthlyAccDocExpenses);
            }

            // Each date is reduced to its year and month, so these comparisons ignore the day.
            YearMonth purchaseDate = new YearMonth(_fixedAsset.DataPrz);
            YearMonth amoDate = new YearMonth(_fixedAsset.DataAmo);
            YearMonth umoDate = new YearMonth(_fixedAsset.DataUmo);

            // Assets depreciated by the one-time method skip the cost cap entirely.
            if (_fixedAsset.Metoda != (int)DepreciationMethod.OneTime)
            {
                ValidateCostValueDuringGeneration(generatedMonthlyDocExpenses, purchaseDate, _docYearAndMonth.Value, amoDate);
            }
            // A negative cost amount is cleared only when the asset had no net value at the start
            // of the month and the method is not one-time.
            if (generatedMonthlyDocExpenses.GetNetStartValue() == decimal.Zero && generatedMonthlyDocExpenses.Value < 0 && _fixedAsset.Metoda != (int)DepreciationMethod.OneTime)
            {
                generatedMonthlyDocExpenses.Value = 0;
            }

            // The balance-sheet cap uses DataUmo where the cost side uses DataAmo.
            if (_fixedAsset.MetodaBil != (int)DepreciationMethod.OneTime)
            {
                GenerateBalanceSheetDocExpenses(generatedMonthlyAccDocExpenses, purchaseDate, _docYearAndMonth.Value, umoDate);
            }
            // Same clearing rule as the cost side, keyed on MetodaBil.
            if (generatedMonthlyAccDocExpenses.GetNetStartValue() == decimal.Zero && generatedMonthlyAccDocExpenses.Value < 0 && _fixedAsset.MetodaBil != (int)DepreciationMethod.OneTime)
            {
                generatedMonthlyAccDocExpenses.Value = 0;
            }
        }

        /// <summary>
        /// For the natural method, Value is the rounded natural-method amount for the document
        /// month minus the document write-offs already in that month. If that amount is not
        /// computed, Value stays unchanged. For every other method, Value is the window's plan
        /// total minus its document total.
        /// </summary>
        private void UpdateCostDocExpenses(DepreciationTotals generatedMonthlyDocExpenses)
        {
            if (_fixedAsset.Metoda == (int)DepreciationMethod.Natural)
            {
                // A temporary element carries only the document month's gross start value and
                // base, which are the inputs passed to the natural-method computation here.
                var monthDepreciationPlan = new DepreciationPlanElem
                {
                    GrossDocumentStartMonth = generatedMonthlyDocExpenses.GetGrossStartValue(),
                    DepreciationBase = generatedMonthlyDocExpenses.GetDepreciationBase()
                };

                var naturalMethodWriteOff = _depreciationPlanGenerator.ComputeDepreciationValuesByNaturalMethod(monthDepreciationPlan, _docYearAndMonth.Value, BalanceSheetOrCost.Cost);

                if (naturalMethodWriteOff.Computed)
                {
                    // Rounding is applied before subtraction. Example: a computed 150.456 rounded
                    // to 150.46, with 50.00 already posted this month, leaves 100.46.
                    generatedMonthlyDocExpenses.Value = _depreciationPlanGenerator.RoundDepreciationValue(naturalMethodWriteOff.Value) - generatedMonthlyDocExpenses.GetStartMonthWriteOffs();
                }
            }
            else
            {
                generatedMonthlyDocExpenses.Value = generatedMonthlyDocExpenses.GetWriteOffsPlan() - generatedMonthlyDocExpenses.GetWriteOffsDocument();
            }
        }

        /// <summary>
        /// Balance-sheet version of UpdateCostDocExpenses, reading the Accounting snapshot and
        /// sending BalanceSheet to the natural-method computation.
        /// </summary>
        private void UpdateBalanceSheetDocExpenses(DepreciationTotals generatedMonthlyAccDocExpenses)
        {
            if (_fixedAsset.MetodaBil == (int)DepreciationMethod.Natural)
            {
                var monthDepreciationPlan = new DepreciationPlanElem
                {
                    GrossDocumentStartMonthAccounting = generatedMonthlyAccDocExpenses.GetGrossStartValue(),
                    DepreciationBaseAccounting = generatedMonthlyAccDocExpenses.GetDepreciationBase()
                };

                var naturalMethodWriteOff = _depreciationPlanGenerator.ComputeDepreciationValuesByNaturalMethod(monthDepreciationPlan, _docYearAndMonth.Value, BalanceSheetOrCost.BalanceSheet);

                if (naturalMethodWriteOff.Computed)
                {
                    generatedMonthlyAccDocExpenses.Value = _depreciationPlanGenerator.RoundDepreciationValue(naturalMethodWriteOff.Value) - generatedMonthlyAccDocExpenses.GetStartMonthWriteOffs();
                }
            }
            else
            {
                // Uses the Accounting plan and document totals summed over the same window as the
                // cost side.
                generatedMonthlyAccDocExpenses.Value = generatedMonthlyAccDocExpenses.GetWriteOffsPlan() - generatedMonthlyAccDocExpenses.GetWriteOffsDocument();
            }
        }

        /// <summary>
        /// Keeps the cost write-off from pushing the remaining net value below the investment
        /// relief. It uses the month-end net value when the document month, purchase month and
        /// depreciation start month are the same. Otherwise it uses the start net value minus this
        /// month's posted write-offs. A capped value below zero becomes zero.
        /// </summary>
        private void ValidateCostValueDuringGeneration(DepreciationTotals generatedMonthlyDocExpenses, YearMonth purchaseDate, YearMonth docDate, YearMonth amoDate)
        {
            if (docDate == purchaseDate && amoDate == purchaseDate)
            {
                // Example: net end 500, Value 450, relief 100 gives 500 - 450 - 100 = -50, so
                // Value becomes 500 - 100 = 400.
                if (generatedMonthlyDocExpenses.GetNetEndValue() - generatedMonthlyDocExpenses.Value - _investmentRelief < 0)
                {
                    generatedMonthlyDocExpenses.Value = generatedMonthlyDocExpenses.GetNetEndValue() - _investmentRelief;
                    if (generatedMonthlyDocExpenses.Value < 0)
                    {
                        generatedMonthlyDocExpenses.Value = 0;
                        return;
                    }
                }
            }
            else if (generatedMonthlyDocExpenses.GetNetStartValue() - generatedMonthlyDocExpenses.GetStartMonthWriteOffs() - generatedMonthlyDocExpenses.Value - _investmentRelief < 0)
            {
                generatedMonthlyDocExpenses.Value = generatedMonthlyDocExpenses.GetNetStartValue() - generatedMonthlyDocExpenses.GetStartMonthWriteOffs() - _investmentRelief;
                if (generatedMonthlyDocExpenses.Value < 0)
                {
                    generatedMonthlyDocExpenses.Value = 0;
                }
            }
        }

        /// <summary>
        /// Balance-sheet cap with no investment relief. When the document, purchase and DataUmo
        /// months match, it uses the month-end net value. Otherwise it uses the start net value
        /// minus this month's posted write-offs. Only the first branch floors a negative result at
        /// zero.
        /// </summary>
        private static void GenerateBalanceSheetDocExpenses(DepreciationTotals generatedMonthlyAccDocExpenses, YearMonth purchaseDate, YearMonth docDate, YearMonth umoDate)
        {
            if (docDate == purchaseDate && umoDate == purchaseDate)
            {
                if (generatedMonthlyAccDocExpenses.GetNetEndValue() - generatedMonthlyAccDocExpenses.Value < 0)
                {
                    generatedMonthlyAccDocExpenses.Value = generatedMonthlyAccDocExpenses.GetNetEndValue();
                    if (generatedMonthlyAccDocExpenses.Value < 0)
                    {
                        generatedMonthlyAccDocExpenses.Value = 0;
                        return;
                    }
                }
            }
            else if (generatedMonthlyAccDocExpenses.GetNetStartValue() - generatedMonthlyAccDocExpenses.GetStartMonthWriteOffs() - generatedMonthlyAccDocExpenses.Value < 0)
            {
                // This result is not floored here; the caller's later check clears a negative
                // amount only when the start net value is zero.
                generatedMonthlyAccDocExpenses.Value = generatedMonthlyAccDocExpenses.GetNetStartValue() - generatedMonthlyAccDocExpenses.GetStartMonthWriteOffs();
            }
        }

        /// <summary>
        /// Generates the expenses part (allocation account KN) of PK document
        /// </summary>
        private OptimaResult<IDokumentST> GenerateAllocationDocument(DepreciationTotals generatedMonthlyDocExpenses, DepreciationTotals generatedMonthlyAccDocExpenses)
        {
            // Creates and saves one DokumentST in a new session, with the balance-sheet amount in
            // KwotaUm and the cost amount in KwotaAm. It fails instead when both are zero.
            using (IOptimaSession session = this._optimaApplication.CreateSession())
            {
                
                IDokumentST documentST = session.CreateCollection<DokumentST>().AddNew();
                documentST.SrodekTrwaly = (SrodekTrwaly)_fixedAsset;
                documentST.Typ = _fixedAsset.Typ;
                documentST.Grupa = _fixedAsset.Grupa;
                // A fixed document type is assigned to every generated write-off.
                documentST.TypDokumentu = 3;
                // The document is dated through the next month's start, so DataOpe lands on the
                // last day of the document month.
                GetNextCalendarMonth(_docYearAndMonth.Value, out var docYearAndMonth);
                // Example: document month 2024-12 gives next month 2025-01, whose first day minus
                // one day is 31 December 2024.
                documentST.DataOpe = docYearAndMonth.AsStartOfMonthDateTime().AddDays(-1);
                documentST.KwotaBilan = 0;
                documentST.KwotaKoszt = 0;
                // Example: month 2024-03, group "ABC" and Lp 7 give "AM/2024-03/ABC/7"; a longer
                // group name is cut to its first 15 characters.
                documentST.Numer = $"AM/{_docYearAndMonth.Value.Year}-{_docYearAndMonth.Value.Month:00}/{_fixedAsset.Grupa.Substring(0, Math.Min(_fixedAsset.Grupa.Length, 15))}/{_fixedAsset.Lp}"; // Group name must be maximum 15 
                documentST.Kategoria = _fixedAsset.Kategoria;
                documentST.KategoriaOpis = $"Amortyzacja za miesiąc {_docYearAndMonth.Value.Year}/{_docYearAndMonth.Value.Month:00}";
                documentST.MetodaBil = _fixedAsset.MetodaBil;
                documentST.Metoda = _fixedAsset.Metoda;
                documentST.StawkaBil = _fixedAsset.StawkaBil;
                documentST.Stawka = _fixedAsset.Stawka;
                documentST.WspolczynnikBil = _fixedAsset.WspolczynnikBil;
                documentST.Wspolczynnik = _fixedAsset.Wspolczynnik;
                documentST.KwotaUm = generatedMonthlyAccDocExpenses.Value;
                documentST.KwotaAm = generatedMonthlyDocExpenses.Value;
                // This second zero check runs inside the session and returns before session.Save
                // is reached.
                if (documentST.KwotaAm == decimal.Zero && documentST.KwotaUm == decimal.Zero)
                {
                    _fixedAssetsResourceWrapper.AddDepreciationZeroValuesError(_fixedAsset);
                    return OptimaResult<IDokumentST>.Fail(new IOptimaResultMessage[]
                    {
                       new DepreciationZeroValuesError(_fixedAsset, new Dictionary<string, object>())
                    });
                }

                documentST.UwzglKsgBadRozw = _fixedAsset.UwzglKsgBadRozw;
                documentST.Zaklad = _fixedAsset.Zaklad;

                // The document is saved only after all fields above are set.
                session.Save();
                _logger.LogInformation("Wygenerowano odpis na kwoty KwotaUm = {RedemptionAmount}, KwotaAm = {DepreciationAmount}",
                    documentST.KwotaUm.ToString("F2", CultureInfo.InvariantCulture),
                    documentST.KwotaAm.ToString("F2", CultureInfo.InvariantCulture));
                // The created-document info goes to the resource wrapper as well as to the log,
                // and the result carries the saved document.
                _fixedAssetsResourceWrapper.AddDepreciationDocumentCreatedInfo(_fixedAsset, documentST);
                return OptimaResult<IDokumentST>.Ok(documentST, Array.Empty<IOptimaResultMessage>());
            }
        }

        /// <summary>
        /// Finds the first value in AccountingPeriodYmDataDict whose Start-to-End range contains
        /// the document month, and returns that period's start year and month. If no range matches,
        /// the ref values stay as the caller set them.
        /// </summary>
        private void GetCalendarMonth(ref int year, ref int month)
        {
            var periodRange = _depreciationPlanGenerator.AccountingPeriodYmDataDict.Select(kvp => kvp.Value).FirstOrDefault(p => _docYearAndMonth.Value >= p.Start && _docYearAndMonth.Value <= p.End);
            if (periodRange != null)
            {
                year = periodRange.Start.Year;
                month = periodRange.Start.Month;
            }
        }

        /// <summary>
        /// Rolls December into January of the next year; for example 2024-12 gives 2025-01, and any
        /// other month just increases by one.
        /// </summary>
        private void GetNextCalendarMonth(YearMonth inputYearMonth ,out YearMonth docYearAndMonth)
        {
            if (inputYearMonth.Month < 12)
            {
                docYearAndMonth = new YearMonth(inputYearMonth.Year, inputYearMonth.Month + 1, false);
            }
            else
            {
                docYearAndMonth = new YearMonth(inputYearMonth.Year + 1, 1, false);
            }
        }

        /// <summary>
        /// Accumulator for one side, cost or balance sheet. The getter/setter pairs hold the window
        /// sums and the document-month snapshot, and Value holds the final write-off amount.
        /// </summary>
        private sealed class DepreciationTotals
        {
            private decimal _writeOffsPlan;
            private decimal _writeOffsDocument;
            /// <summary>
            /// Write-offs already posted in the document month; both caps and the natural method
            /// subtract it.
            /// </summary>
            private decimal _startMonthWriteOffs;
            private decimal _netStartValue;
            private decimal _grossStartValue;
            private decimal _netEndValue;
            private decimal _depreciationBase;

            public decimal GetWriteOffsPlan()
            {
                return _writeOffsPlan;
            }

            public void SetWriteOffsPlan(decimal value)
            {
                _writeOffsPlan = value;
            }

            public decimal GetWriteOffsDocument()
            {
                return _writeOffsDocument;
            }

            public void SetWriteOffsDocument(decimal value)
            {
                _writeOffsDocument = value;
            }

            public decimal GetStartMonthWriteOffs()
            {
                return _startMonthWriteOffs;
            }

            public void SetStartMonthWriteOffs(decimal value)
            {
                _startMonthWriteOffs = value;
            }

            public decimal GetNetStartValue()
            {
                return _netStartValue;
            }

            public void SetNetStartValue(decimal value)
            {
                _netStartValue = value;
            }

            public decimal GetGrossStartValue()
            {
                return _grossStartValue;
            }

            public void SetGrossStartValue(decimal value)
            {
                _grossStartValue = value;
            }

            public decimal GetNetEndValue()
            {
                return _netEndValue;
            }

            public void SetNetEndValue(decimal value)
            {
                _netEndValue = value;
            }

            public decimal GetDepreciationBase()
            {
                return _depreciationBase;
            }

            public void SetDepreciationBase(decimal value)
            {
                _depreciationBase = value;
            }

            /// <summary>
            /// Starts at zero and stays there when a side is inactive or the natural method returns
            /// no computed value.
            /// </summary>
            public decimal Value { get; set; }
        }

    }
}
