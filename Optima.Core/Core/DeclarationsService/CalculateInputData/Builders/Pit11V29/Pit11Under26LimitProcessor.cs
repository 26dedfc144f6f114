/*
 * Books one under-26 employment payout in one of three modes: without exemption, fully exempt, or
 * with the exemption limit exceeded so that only part is exempt. Each mode books contributions
 * unless the checker says to skip them, then books advance tax into either the standard or the
 * under-26 tax total. The non-exempt and limit-exceeded modes then pass the revenue to the
 * basis-tax or standard-employment processors. The class holds only its injected collaborators;
 * all results accumulate in the passed inputData.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;

internal class Pit11Under26LimitProcessor : IPit11Under26LimitProcessor
{
    private readonly IPit11Checker _checker;
    private readonly IPit11ExemptProcessor _exemptProcessor;
    private readonly IPit11StandardEmploymentProcessor _standardEmploymentProcessor;
    private readonly IPit11BasisTaxProcessor _basisTaxProcessor;

    public Pit11Under26LimitProcessor(
        IPit11Checker checker,
        IPit11ExemptProcessor exemptProcessor,
        IPit11StandardEmploymentProcessor standardEmploymentProcessor,
        IPit11BasisTaxProcessor basisTaxProcessor)
    {
        _checker = checker;
        _exemptProcessor = exemptProcessor;
        _standardEmploymentProcessor = standardEmploymentProcessor;
        _basisTaxProcessor = basisTaxProcessor;
    }

    /// <summary>
    /// Advance tax goes to EmploymentIncome.Tax only when the scan shows StandardAdvanceTax,
    /// IsBenefit and IsStandardTaxNotZero together. Otherwise it goes to
    /// EmploymentIncome26Under.Tax only when Under26AdvanceTax is set; if neither holds, the tax is
    /// not booked at all.
    /// </summary>
    public void ProcessUnder26WithoutExemption(
        Pit11TaxReturnInputData inputData,
        Pit11PayoutRow payout,
        Pit11ScanResult scanResults,
        bool useOptionalCosts,
        decimal theoreticalCosts)
    {
        if (!_checker.ShouldSkipContributionCalculation(payout))
        {
            inputData.TaxpayerIncome.Contributions.SocialContributions += payout.PensionContribution;
            inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
        }

        if (scanResults.StandardAdvanceTax && scanResults.IsBenefit && scanResults.IsStandardTaxNotZero)
        {
            inputData.TaxpayerIncome.EmploymentIncome.Tax += (decimal)payout.AdvanceTax;
        }
        else if (scanResults.Under26AdvanceTax)
        {
            inputData.TaxpayerIncome.EmploymentIncome26Under.Tax += (decimal)payout.AdvanceTax;
        }

        // Revenue dispatch, always into EmploymentIncome26Under with the full Value. Basic salary
        // types go to ProcessStandardEmployment. Other types go to ProcessIncomeForBasisTax when
        // they are basis-tax types, or to ApplyStandardRevenueCostHandling otherwise. Types that
        // pass IsStandardTypeForBasisTaxableSocialContribution book no revenue here.
        if (!_checker.IsStandardTypeForBasicSalary(payout.StandardType))
        {
            if (!_checker.IsStandardTypeForBasisTaxableSocialContribution(payout.StandardType))
            {
                if (_checker.IsStandardTypeForBasisTax(payout.StandardType))
                {
                    _basisTaxProcessor.ProcessIncomeForBasisTax(
                        payout,
                        payout.Value,
                        inputData.TaxpayerIncome.EmploymentIncome26Under);
                    return;
                }

                _standardEmploymentProcessor.ApplyStandardRevenueCostHandling(
                    payout,
                    inputData.TaxpayerIncome.EmploymentIncome26Under,
                    payout.Value,
                    useOptionalCosts,
                    theoreticalCosts);
                return;
            }
        }
        else
        {
            _standardEmploymentProcessor.ProcessStandardEmployment(
                inputData,
                payout,
                inputData.TaxpayerIncome.EmploymentIncome26Under,
                payout.Value,
                useOptionalCosts,
                theoreticalCosts);
        }
    }

    /// <summary>
    /// The fully exempt mode sends contributions to the PIT-exempt total and passes the revenue to
    /// AddToExemptRevenue_Art21Pt148. Nothing reaches the taxable revenue or cost buckets.
    /// </summary>
    public void ProcessUnder26WithExemption(
        Pit11TaxReturnInputData inputData,
        Pit11PayoutRow payout)
    {
        if (!_checker.ShouldSkipContributionCalculation(payout))
        {
            inputData.TaxpayerIncome.Contributions.SocialContributionsExemptPIT += payout.PensionContribution;
            inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
        }

        _exemptProcessor.AddToExemptRevenue_Art21Pt148(inputData, payout);

        // Only a positive advance tax is added here, whereas the other two modes add it without
        // this check.
        if (payout.AdvanceTax > 0)
        {
            inputData.TaxpayerIncome.EmploymentIncome26Under.Tax += (decimal)payout.AdvanceTax;
        }
    }

    /// <summary>
    /// Splits each contribution into two parts. Example: PensionContribution 300 with
    /// PensionContributionExempted 120 adds 120 to SocialContributions and 180 to
    /// SocialContributionsExemptPIT. Both health parts land in HealthContributions, so the health
    /// total grows by the full HealthInsuranceContribution.
    /// </summary>
    public void ProcessUnder26LimitExceeded(
        Pit11TaxReturnInputData inputData,
        Pit11PayoutRow payout,
        Pit11ScanResult scanResults,
        bool useOptionalCosts,
        decimal theoreticalCosts)
    {
        // The amount from CalculateExemptValue replaces Value as the revenue amount passed to the
        // processors below.
        decimal pitExemptedBasicAmount = _exemptProcessor.CalculateExemptValue(payout);

        if (!_checker.ShouldSkipContributionCalculation(payout))
        {
            inputData.TaxpayerIncome.Contributions.SocialContributions += payout.PensionContributionExempted;
            inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContributionExempted;

            inputData.TaxpayerIncome.Contributions.SocialContributionsExemptPIT +=
                payout.PensionContribution - payout.PensionContributionExempted;
            inputData.TaxpayerIncome.ExemptRevenue.HealthContributions +=
                payout.HealthInsuranceContribution - payout.HealthInsuranceContributionExempted;
        }

        // This uses the row's PitExemptedBasicAmount property, not the local value computed above.
        inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148.EmploymentAndRelated += payout.PitExemptedBasicAmount;

        // Unlike the non-exempt mode, the fallback here is unconditional, so advance tax is always
        // booked somewhere.
        if (scanResults.StandardAdvanceTax && scanResults.IsBenefit && scanResults.IsStandardTaxNotZero)
        {
            inputData.TaxpayerIncome.EmploymentIncome.Tax += (decimal)payout.AdvanceTax;
        }
        else
        {
            inputData.TaxpayerIncome.EmploymentIncome26Under.Tax += (decimal)payout.AdvanceTax;
        }

        if (!_checker.IsStandardTypeForBasicSalary(payout.StandardType))
        {
            if (!_checker.IsStandardTypeForBasisTaxableSocialContribution(payout.StandardType))
            {
                if (_checker.IsStandardTypeForBasisTax(payout.StandardType))
                {
                    _basisTaxProcessor.ProcessIncomeForBasisTax(
                        payout,
                        pitExemptedBasicAmount,
                        inputData.TaxpayerIncome.EmploymentIncome26Under);
                    return;
                }

                _standardEmploymentProcessor.ApplyStandardRevenueCostHandling(
                    payout,
                    inputData.TaxpayerIncome.EmploymentIncome26Under,
                    pitExemptedBasicAmount,
                    useOptionalCosts,
                    theoreticalCosts);
                return;
            }
        }
        else
        {
            _standardEmploymentProcessor.ProcessStandardEmployment(
                inputData,
                payout,
                inputData.TaxpayerIncome.EmploymentIncome26Under,
                pitExemptedBasicAmount,
                useOptionalCosts,
                theoreticalCosts);
        }
    }
}
