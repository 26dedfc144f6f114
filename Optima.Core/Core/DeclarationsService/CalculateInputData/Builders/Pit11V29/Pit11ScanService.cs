/*
 * Summarises a taxpayer's payout rows into flags that later decide where advance tax is recorded.
 * Scan walks the rows once and classifies only PIT-11 position 1 rows from August 2019 on. Each
 * such row is sorted by the taxpayer's age on the payout date, using the helper's under-26 and
 * retirement-age checks, into standard, under-26 or retirement rows, noting whether any of them
 * carried positive advance tax. Flags only ever turn on, so row order does not change the result.
 */
using System;
using System.Collections.Generic;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Flags produced by Scan for a taxpayer's payout rows; each stays false unless a row sets it.
    /// </summary>
    internal sealed class Pit11ScanResult
    {
        public bool StandardAdvanceTax { get; set; }
        public bool Under26AdvanceTax { get; set; }
        public bool RetirementAdvanceTax { get; set; }
        public bool IsStandardTaxNotZero { get; set; }
        public bool IsOtherTaxesNotZero { get; set; }
        public bool HasInsuranceTitle { get; set; }
        public bool IsBenefit { get; set; }
        public bool IsRetiree { get; set; }
    }

    internal sealed class Pit11ScanService : IPit11ScanService
    {
        private readonly IPit11Checker _checker;
        private readonly ITaxpayerDataHelper _taxpayerDataHelper;

        public Pit11ScanService(IPit11Checker checker, ITaxpayerDataHelper taxpayerDataHelper)
        {
            _checker = checker;
            _taxpayerDataHelper = taxpayerDataHelper;
        }

        public Pit11ScanResult Scan(
            IReadOnlyList<Pit11PayoutRow> payouts,
            DateTime? taxpayerBirthDate,
            string taxpayerGender)
        {
            var result = new Pit11ScanResult();

            // An empty list returns a result with every flag false.
            if (payouts.Count == 0)
            {
                return result;
            }

            var standardAdvanceTax = false;
            var under26AdvanceTax = false;
            var retirementAdvanceTax = false;
            var standardTaxNonZero = false;
            var otherTaxesNonZero = false;
            var hasInsuranceTitle = false;
            var isBenefit = false;

            foreach (var payout in payouts)
            {
                // This check comes before any filter, so trade-union fee rows and rows for other
                // positions still count toward HasInsuranceTitle.
                if (!hasInsuranceTitle && payout.InsuranceTitleCode > 0)
                {
                    hasInsuranceTitle = true;
                }

                if (payout.TradeUnionMembershipFee)
                {
                    continue;
                }

                if (payout.PositionOnPit11 != 1)
                {
                    continue;
                }

                // Benefit rows set IsBenefit and skip age classification, so they never add to the
                // standard, under-26 or retirement flags.
                if (_checker.IsSocialTaxCodeForBenefits(payout.SocialTaxCode))
                {
                    isBenefit = true;
                    continue;
                }

                // Rows dated before August 2019 are ignored; e.g. July 2019 is skipped while
                // August 2019 is classified.
                if (payout.Year < 2019 || (payout.Year == 2019 && payout.Month < 8))
                {
                    continue;
                }

                var currentDate = new DateTime(payout.Year, payout.Month, payout.Day, 0, 0, 0, DateTimeKind.Utc);
                var isUnder26 = _taxpayerDataHelper.CheckIsUnder26Age(currentDate, taxpayerBirthDate);
                // Under-26 takes precedence: the retirement check runs only when the taxpayer is
                // not under 26 on the payout date.
                var isRetiree = !isUnder26 && _taxpayerDataHelper.CheckIsRetirementAge(currentDate, taxpayerBirthDate, taxpayerGender);

                var hasAdvanceExemption = isUnder26 || isRetiree;
                // An age-qualified row counts as under-26 or retirement only when its exemption is
                // None or ExemptionLimitExceeded. A row with any other exemption value is counted
                // as standard, as is every row without an age exemption.
                var exemptionRuleOk = payout.AdvanceTaxExempted == TaxAdvanceExemptionType.None ||
                                      payout.AdvanceTaxExempted == TaxAdvanceExemptionType.ExemptionLimitExceeded;

                if (hasAdvanceExemption && exemptionRuleOk)
                {
                    if (isUnder26)
                    {
                        under26AdvanceTax = true;
                    }
                    else
                    {
                        retirementAdvanceTax = true;
                    }

                    if (payout.AdvanceTax > 0 && !otherTaxesNonZero)
                    {
                        otherTaxesNonZero = true;
                    }
                }
                else
                {
                    standardAdvanceTax = true;

                    if (payout.AdvanceTax > 0 && !standardTaxNonZero)
                    {
                        standardTaxNonZero = true;
                    }
                }
            }

            result.StandardAdvanceTax = standardAdvanceTax;
            result.Under26AdvanceTax = under26AdvanceTax;
            result.RetirementAdvanceTax = retirementAdvanceTax;
            result.IsStandardTaxNotZero = standardTaxNonZero;
            result.IsOtherTaxesNotZero = otherTaxesNonZero;
            result.HasInsuranceTitle = hasInsuranceTitle;
            result.IsBenefit = isBenefit;

            return result;
        }
    }
}
