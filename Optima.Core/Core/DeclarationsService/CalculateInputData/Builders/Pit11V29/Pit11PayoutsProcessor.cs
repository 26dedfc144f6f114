/*
 * Walks the payout rows from the loader and adds each one into the income, contribution and
 * exempt-revenue totals of the input data. Membership-fee rows go straight to exempt revenue.
 * Other rows are offered in turn to the standard-type processors, and rows none of them claims are
 * split by social tax code: benefit rows go to the position-1 processor and exempt-type setting,
 * and the rest go to the maternity-benefit processor or to other-sources income with tax
 * distribution. The shared scan result is passed to those processors and may be changed here, so
 * earlier rows can affect later ones.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;

internal sealed class Pit11PayoutsProcessor : IPit11PayoutsProcessor
{
    private readonly IPit11Checker _checker;
    private readonly IOptimaConfiguration _optimaConfiguration;
    private readonly ITaxpayerDataHelper _taxpayerDataHelper;
    private readonly IPit11StandardPayoutTypesProcessor _standardTypesProcessor;
    private readonly IPit11ExemptProcessor _exemptProcessor;
    private readonly IPit11BasisTaxProcessor _basisTaxProcessor;
    private readonly IPit11MaternityBenefitsProcessor _maternityBenefitsProcessor;
    private readonly IPit11Position1Processor _position1Processor;

    public Pit11PayoutsProcessor(
        IPit11Checker checker,
        IOptimaConfiguration optimaConfiguration,
        ITaxpayerDataHelper taxpayerDataHelper,
        IPit11StandardPayoutTypesProcessor standardTypesProcessor,
        IPit11ExemptProcessor exemptProcessor,
        IPit11BasisTaxProcessor basisTaxProcessor,
        IPit11MaternityBenefitsProcessor maternityBenefitsProcessor,
        IPit11Position1Processor position1Processor)
    {
        _checker = checker;
        _optimaConfiguration = optimaConfiguration;
        _taxpayerDataHelper = taxpayerDataHelper;
        _standardTypesProcessor = standardTypesProcessor;
        _exemptProcessor = exemptProcessor;
        _basisTaxProcessor = basisTaxProcessor;
        _maternityBenefitsProcessor = maternityBenefitsProcessor;
        _position1Processor = position1Processor;
    }

    /// <summary>
    /// Returns false for null or empty input and also when every row is skipped for foreign
    /// currency, since every handling branch sets the flag to true.
    /// </summary>
    public async Task<bool> ProcessAsync(IReadOnlyList<Pit11PayoutRow> payouts, Pit11TaxReturnInputData inputData, Pit11ScanResult scan)
    {
        if (payouts == null || payouts.Count == 0)
            return false;

        bool anyExempted = false;
        // The setting is read once for the declaration start date and used only for position-1
        // rows.
        bool useOptionalCosts = GetIsOptionalTaxDeductibleCost(inputData.DeclarationDataHeader.DateFrom);

        foreach (var payout in payouts)
        {
            if (payout.TradeUnionMembershipFee)
            {
                // Math.Abs adds the fee as a positive amount whatever the sign of the row value.
                inputData.TaxpayerIncome.ExemptRevenue.MembershipFees += Math.Abs(payout.Value);
                anyExempted = true;
            }
            else if (!payout.OtherCurrency || !_checker.IsStandardTypeSkippedForForeignCurrency(payout.StandardType))
            {
                // A PitRStatus of 1 is what later makes the PIT-R attachment service load PIT-R
                // data.
                if (payout.PositionOnPitR > 0 || payout.PositionOnPit11 == 7)
                {
                    inputData.TaxpayerIncome.ExemptRevenue.PitRStatus = 1;
                }

                // The || chain stops at the first processor that returns true, so the order
                // decides which processor handles a row several could claim, and the later ones
                // are not called.
                if (
                    _standardTypesProcessor.ProcessSocialTaxUnder26AgeStandardTypes(inputData, payout) ||
                    _standardTypesProcessor.ProcessContractsStandardTypes(inputData, payout) ||
                    _standardTypesProcessor.ProcessEmploymentIncomeStandardTypes(inputData, payout) ||
                    _standardTypesProcessor.ProcessRetirementStandardTypes(inputData, payout) ||
                    _standardTypesProcessor.ProcessMaternityBenefitStandardTypes(inputData, payout) ||
                    _standardTypesProcessor.ProcessArt21Pts152To154StandardTypes(inputData, payout) ||
                    _standardTypesProcessor.ProcessSocialTaxStandardTypes(inputData, payout) ||
                    _standardTypesProcessor.ProcessExemptIncomeStandardTypes(inputData, payout)
                ) {
                    anyExempted = true;
                }
                else 
                {
                    // The DateTime constructor throws if the row's year, month and day do not form
                    // a valid date.
                    DateTime paymentDate = new DateTime(payout.Year, payout.Month, payout.Day, 0, 0, 0, DateTimeKind.Utc);
                    YearMonth declarationDate = new YearMonth(payout.DeclarationYear, payout.DeclarationMonth, false);

                    TaxAdvanceExemptionDetailedType advanceExemptionType =
                        _taxpayerDataHelper.GetTaxAdvanceExemptionType(
                            inputData.Taxpayer,
                            paymentDate,
                            declarationDate,
                            payout.AdvanceTaxExempted,
                            payout.AdvanceTaxExemptionCause
                        );
                    
                    // Once set, IsRetiree stays true for the remaining rows and is seen by every
                    // processor that receives scan.
                    if (!scan.IsRetiree && advanceExemptionType == TaxAdvanceExemptionDetailedType.RetirementAgeExemptionLimitExceeded) {
                        scan.IsRetiree = true;
                    }

                    if (!_checker.IsSocialTaxCodeForBenefits(payout.SocialTaxCode))
                    {
                        // Contributions are skipped only for rows with tax type 1 and both
                        // contribution types 2 whose standard type the checker does not list for a
                        // taxable social contribution base; all other rows add pension and health
                        // contributions.
                        if (!(payout.TaxType == 1 && payout.HealthContributionType == 2 && payout.SocialTaxContributionType == 2 && !_checker.IsStandardTypeForBasisTaxableSocialContribution(payout.StandardType)))
                        {
                            inputData.TaxpayerIncome.Contributions.SocialContributionsOdl += payout.PensionContribution;
                            inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
                        }

                        // A full exemption without a stated cause is resolved from the taxpayer's
                        // PIT exemption for the declaration month; any cause found switches the
                        // row to RetirementAgeWithExemption.
                        if (payout.AdvanceTaxExempted == TaxAdvanceExemptionType.FullExemption && payout.AdvanceTaxExemptionCause == TaxAdvanceExemptionCause.None)
                        {
                            TaxAdvanceExemptionCause pitExemption = await _taxpayerDataHelper.GetPitExemption(inputData.Taxpayer.Id, payout.DeclarationYear, payout.DeclarationMonth);

                            if (pitExemption != TaxAdvanceExemptionCause.None) 
                            {
                                advanceExemptionType = TaxAdvanceExemptionDetailedType.RetirementAgeWithExemption;
                                _exemptProcessor.SetExemptRevenueType(inputData, pitExemption);
                            }
                        }

                        // The codes are compared as exact strings, spaces included.
                        bool isMaleMaternityPositionCode = payout.PositionPitCode == "PIT- 4 1"
                        || payout.PositionPitCode == "PIT- 4 8";

                        bool isMaternityBenefitSocialTaxCode = _checker.IsSocialTaxCodeForMaternityBenefits(payout.SocialTaxCode);

                        // False only when the helper reports no exemption although the row itself
                        // carries an exemption; such rows fall through to other-sources income.
                        bool isExemptionTypeValid = 
                            advanceExemptionType == TaxAdvanceExemptionDetailedType.None && payout.AdvanceTaxExempted == TaxAdvanceExemptionType.None
                            || advanceExemptionType is not TaxAdvanceExemptionDetailedType.None;

                        if (isMaleMaternityPositionCode && isMaternityBenefitSocialTaxCode && isExemptionTypeValid)
                        {
                            _maternityBenefitsProcessor.ProcessMaternityBenefit(inputData, payout, advanceExemptionType, scan);
                            anyExempted = true;
                        }
                        else 
                        {
                            // For tax type 1 the value is revenue only with the proportional
                            // method and otherwise exempt income; other tax types always count as
                            // revenue, and costs are added in both cases.
                            if (payout.TaxType == 1)
                            {
                                if (payout.PropotionalMethod)
                                    inputData.TaxpayerIncome.OtherSourcesIncome.Revenue += payout.Value;
                                else 
                                    inputData.TaxpayerIncome.OtherSourcesIncome.ExemptIncome += payout.Value;
                            }
                            else
                            {
                                inputData.TaxpayerIncome.OtherSourcesIncome.Revenue += payout.Value;
                            }

                            inputData.TaxpayerIncome.OtherSourcesIncome.Costs += payout.Costs;

                            _basisTaxProcessor.DistributeTax(inputData, payout, scan);
                            anyExempted = true;
                        }
                    }
                    else 
                    {
                        // Only position-1 rows reach the position-1 processor, but every benefit
                        // row sets the exempt revenue type from the taxpayer's PIT exemption for
                        // its declaration month, queried once per row.
                        if (payout.PositionOnPit11 == 1)
                        {
                            await _position1Processor.ProcessPit11Position1(inputData, advanceExemptionType, payout, scan, useOptionalCosts);
                        }

                        _exemptProcessor.SetExemptRevenueType(inputData, await _taxpayerDataHelper.GetPitExemption(inputData.Taxpayer.Id, payout.DeclarationYear, payout.DeclarationMonth));
                        anyExempted = true;
                    }
                }
            }
        }

        return anyExempted;
    }
    
    /// <summary>
    /// Reads the optional-costs setting as a boolean valid at dateFrom.
    /// </summary>
    private bool GetIsOptionalTaxDeductibleCost(DateTime dateFrom) =>
        _optimaConfiguration.GetValueOrDefault<bool>("/Firma/Płace/Parametry/Opcjonalne koszty uzyskania", dateFrom);
}
