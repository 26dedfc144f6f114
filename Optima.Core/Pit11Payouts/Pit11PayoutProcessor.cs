/*
 * Folds a list of PIT-11 payout rows into the tax data held by the DeclarationDetailsAdapter and
 * reports whether any row was recorded. Each row passes through a chain of guards in a fixed
 * order: membership fees, foreign-currency skips, the injected row checks, benefit codes, then
 * maternity rows. Only the rows left after that are added to other-sources revenue or exempt
 * income, with their costs, and passed to IKup50BaseSetter. All rows share the adapter's running
 * totals and the scan flags, and a qualifying row sets the PitRStatus read later by
 * PitRAttachmentLoader.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DeclarationDetailsModels;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Pit11.AdvanceExemptions;
using Pit11.Kup50Base;
using Pit11.PayoutTypes;
using Pit11.RowChecks;
using Pit11.Validation;
using Pit11Handling;
using Pit11Results;

namespace Pit11Payouts;

internal sealed class Pit11PayoutProcessor : IPayoutValidator
{
    private readonly IPit11Checker _pit11Checker;
    private readonly IOptimaConfiguration _optimaConfiguration;
    private readonly ITaxpayerDataHelper _taxpayerDataHelper;
    private readonly IPayoutRowChecks _payoutRowChecks;
    private readonly IPit11PayoutHandler _pit11PayoutHandler;
    private readonly IKup50BaseSetter _kup50BaseSetter;
    private readonly IPayoutTypeApplier _payoutTypeApplier;
    private readonly IAdvanceExemptionWriter _advanceExemptionWriter;

    public Pit11PayoutProcessor(IPit11Checker pit11Checker, IOptimaConfiguration optimaConfiguration,
        ITaxpayerDataHelper taxpayerDataHelper, IPayoutRowChecks payoutRowChecks,
        IPit11PayoutHandler pit11PayoutHandler, IKup50BaseSetter kup50BaseSetter,
        IPayoutTypeApplier payoutTypeApplier, IAdvanceExemptionWriter advanceExemptionWriter)
    {
        _pit11Checker = pit11Checker;
        _optimaConfiguration = optimaConfiguration;
        _taxpayerDataHelper = taxpayerDataHelper;
        _payoutRowChecks = payoutRowChecks;
        _pit11PayoutHandler = pit11PayoutHandler;
        _kup50BaseSetter = kup50BaseSetter;
        _payoutTypeApplier = payoutTypeApplier;
        _advanceExemptionWriter = advanceExemptionWriter;
    }

    /// <summary>
    /// Returns true once at least one row is recorded. A null or empty list returns false without
    /// touching inputData, and so does a list whose every row is skipped as foreign currency.
    /// Totals grow with +=, so running twice on the same adapter counts the rows twice.
    /// </summary>
    public async Task<bool> ValidatePayouts(IReadOnlyList<Pit11PayoutRow> payouts,
        DeclarationDetailsAdapter inputData, Pit11Flags scan)
    {
        if (payouts == null || payouts.Count == 0)
            return false;

        var anyData = false;

        var dateFromTime = inputData.GetDeclaration().DateFrom;

        // Read once per call from configuration for the declaration's DateFrom, then passed to
        // every advance-exemption save in the loop.
        var optionalCosts = SupportsOptionalCosts(dateFromTime);
        foreach (var pit11Payout in payouts)
        {
            // Membership fee rows are recorded by absolute value, so rows of -120 and 120 each add
            // 120, and none of the later handling applies to them.
            if (pit11Payout.TradeUnionMembershipFee)
            {
                inputData.GetTaxData().ExemptRevenue.MembershipFees += Math.Abs(pit11Payout.Value);
                anyData = true;
                continue;
            }

            //pomijam załączniki w innej walucie niż PLN
            if (pit11Payout.OtherCurrency && _pit11Checker.IsStandardTypeSkippedForForeignCurrency(pit11Payout.StandardType))
            {
                continue;
            }

            // Only ever sets the status to 1 and never resets it, so one qualifying row makes
            // PitRAttachmentLoader load PIT-R data.
            if (pit11Payout.PositionOnPitR > 0 || pit11Payout.PositionOnPit11 == 7)
            {
                inputData.GetTaxData().ExemptRevenue.PitRStatus = 1;
            }

            // The checks are joined with ||, so they run in this order and stop at the first one
            // that returns true. Such a row counts as data but skips every step below.
            if (_payoutRowChecks.IsEmptyPayout(inputData, pit11Payout) || _payoutRowChecks.HasForeignTax(inputData, pit11Payout) ||
                _payoutRowChecks.IsExempt(inputData, pit11Payout) || _payoutRowChecks.IsTaxable(inputData, pit11Payout) ||
                _payoutRowChecks.HasExemptIncome(inputData, pit11Payout) ||
                _payoutRowChecks.IsCompanyPayout(inputData, pit11Payout) || _payoutRowChecks.IsPayoutKWPCcodeUnsanctioned(inputData, pit11Payout) ||
                _payoutRowChecks.IsZeroTax(inputData, pit11Payout))
            {
                anyData = true;
                continue;
            }

            // Built at UTC midnight from the row's own date fields. A date such as 31 February
            // makes the constructor throw and ends the whole call.
            var payoutDate = new DateTime(pit11Payout.Year, pit11Payout.Month, pit11Payout.Day, 0, 0, 0, DateTimeKind.Utc);
            var payoutYearMonth = new YearMonth(pit11Payout.DeclarationYear, pit11Payout.DeclarationMonth, false);
            var taxAdvanceExemptionType =
                _taxpayerDataHelper.GetTaxAdvanceExemptionType(inputData.GetTaxpayer(), payoutDate, payoutYearMonth,
                    pit11Payout.AdvanceTaxExempted, pit11Payout.AdvanceTaxExemptionCause);

            // Only turns the shared flag on. It is left alone once set, so later rows cannot clear
            // it.
            if (!scan.HasAdditionalFlag() && taxAdvanceExemptionType ==
                TaxAdvanceExemptionDetailedType.RetirementAgeExemptionLimitExceeded)
            {
                scan.SetHasAdditionalFlag(true);
            }

            // Benefit rows skip contributions and revenue entirely. Only position 1 on the PIT-11
            // writes an advance exemption, but every such row updates the progress level from the
            // stored exemption.
            if (_pit11Checker.IsSocialTaxCodeForBenefits(pit11Payout.SocialTaxCode))
            {
                if (pit11Payout.PositionOnPit11 == 1)
                {
                    await _advanceExemptionWriter.SaveAdvanceExemption(inputData, taxAdvanceExemptionType, pit11Payout,
                        scan, optionalCosts);
                }

                var pitExemption =
                    await _taxpayerDataHelper.GetPitExemption(inputData.GetTaxpayer().Id, pit11Payout.DeclarationYear,
                        pit11Payout.DeclarationMonth);

                _pit11PayoutHandler.SetPitProgressTopLevelIfNeeded(inputData, pitExemption);
                anyData = true;
                continue;
            }

            // Contributions are skipped only when all four conditions fail together: tax type 1,
            // health and social contribution types both 2, and a standard type not flagged as
            // basis-taxable. A row with tax type 2 always adds them.
            if (pit11Payout.TaxType != 1 || pit11Payout.PayoutHealthContributionType != 2 ||
                pit11Payout.SocialTaxContributionType != 2 ||
                _pit11Checker.IsStandardTypeForBasisTaxableSocialContribution(pit11Payout.StandardType))
            {
                inputData.GetTaxData().Contributions.SocialContributionsOdl += pit11Payout.PensionContribution;
                inputData.GetTaxData().ExemptRevenue.HealthContributions += pit11Payout.HealthInsuranceContribution;
            }

            if (pit11Payout.AdvanceTaxExempted == TaxAdvanceExemptionType.FullExemption &&
                pit11Payout.AdvanceTaxExemptionCause == TaxAdvanceExemptionCause.Advanced)
            {
                var taxAdvanceExemption =
                    await _taxpayerDataHelper.GetPitExemption(inputData.GetTaxpayer().Id, pit11Payout.DeclarationYear,
                        pit11Payout.DeclarationMonth);

                // Compares the exemption's underlying integer, so any stored value above 1
                // upgrades the detail type used by the maternity test below.
                if ((int)taxAdvanceExemption > 1)
                {
                    taxAdvanceExemptionType = TaxAdvanceExemptionDetailedType.RetirementAgeWithExemption;
                    _pit11PayoutHandler.SetPitProgressTopLevelIfNeeded(inputData, taxAdvanceExemption);
                }
            }

            var anyOfPit4Dot1Or4Dot8 = pit11Payout.PositionPitCode == "PIT- 4 1" || pit11Payout.PositionPitCode == "PIT- 4 8";
            var isMaternity = _pit11Checker.IsSocialTaxCodeForMaternityBenefits(pit11Payout.SocialTaxCode);
            // False only when the detailed type is NotExempted while the row itself still carries
            // some advance exemption. Every other combination lets a maternity row through.
            var taxAdvanceExemptionNotExemptedOrRetirementAgeWithExemption =
                (taxAdvanceExemptionType == TaxAdvanceExemptionDetailedType.NotExempted &&
                 pit11Payout.AdvanceTaxExempted == TaxAdvanceExemptionType.NotExempted) ||
                (taxAdvanceExemptionType != TaxAdvanceExemptionDetailedType.NotExempted);

            if (anyOfPit4Dot1Or4Dot8 && isMaternity && taxAdvanceExemptionNotExemptedOrRetirementAgeWithExemption)
            {
                _payoutTypeApplier.HandlePit411480PayoutWhenPit411480MaternityBenefit(inputData, pit11Payout, taxAdvanceExemptionType, scan);
                anyData = true;
                continue;
            }

            // Tax type 1 splits by method: proportional rows go to revenue and the others go to
            // exempt income. Any other tax type goes to revenue. Costs are added in every case.
            if (pit11Payout.TaxType == 1)
            {
                if (pit11Payout.PropotionalMethod)
                {
                    inputData.GetTaxData().OtherSourcesIncome.Revenue += pit11Payout.Value;
                }
                else //metoda wyłączenia z opodatkowania
                {
                    inputData.GetTaxData().OtherSourcesIncome.ExemptIncome += pit11Payout.Value;
                }
            }
            else
            {
                inputData.GetTaxData().OtherSourcesIncome.Revenue += pit11Payout.Value;
            }

            inputData.GetTaxData().OtherSourcesIncome.Costs += pit11Payout.Costs;
            _kup50BaseSetter.ApplyPayoutType(inputData, pit11Payout, scan);
            anyData = true;
        }

        return anyData;
    }

    private bool SupportsOptionalCosts(DateTime dateTime)
    {
        return _optimaConfiguration.GetValueOrDefault<bool>("/Firma/Płace/Parametry/Opcjonalne koszty uzyskania", dateTime);
    }
}
