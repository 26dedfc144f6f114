/*
 * Condenses a list of PIT-11 payout rows into one Pit11Flags object of yes/no answers that
 * Pit11PayoutCalculator later reads to route tax amounts. A row is examined in depth only when it
 * is not a trade union fee and sits at PIT-11 position 1. Rows with a social benefit tax code only
 * raise the benefit flag. Other rows paid in or after August 2019 are classified by the taxpayer's
 * age on the payout date and by the row's advance-tax exemption type. Every flag only ever moves
 * from false to true, so row order has no effect.
 */
using System;
using System.Collections.Generic;
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Pit11Calculation;
using Pit11Results;

namespace Pit11Analysis
{
    internal sealed class Pit11PayoutAnalyzer : IPit11Calculator
    {
        private readonly IPit11Checker _pit11Checker;
        private readonly ITaxpayerDataHelper _taxpayerDataHelper;

        public Pit11PayoutAnalyzer(
            IPit11Checker pit11Checker,
            ITaxpayerDataHelper taxpayerDataHelper)
        {
            _pit11Checker = pit11Checker;
            _taxpayerDataHelper = taxpayerDataHelper;
        }

        /// <summary>
        /// The birthDate and gender are handed unchanged to the taxpayer helper for each qualifying
        /// row, so a null birthDate reaches those checks as null.
        /// </summary>
        public Pit11Flags CalculatePit11(IReadOnlyList<Pit11PayoutRow> payouts, DateTime? birthDate, string gender)
        {
            var result = new Pit11Flags();

            // An empty list returns a Pit11Flags whose flags all keep their default false.
            if (payouts.Count == 0)
            {
                return result;
            }

            bool uopExists = false, under26AgeExists = false, above65AgeExists = false, advanceTaxExemptedExists = false, payrollExemptionOrExemptedFromPayExists = false, atLeastOneElementHasValueInInsuranceTitleCode = false;
            bool hasSocialTaxCodeForBenefits = false;

            foreach (var pitPayout in payouts)
            {
                // This runs before the trade union and position filters, so any row with a
                // positive insurance title code sets the flag.
                if (atLeastOneElementHasValueInInsuranceTitleCode == false && pitPayout.InsuranceTitleCode > 0)
                {
                    atLeastOneElementHasValueInInsuranceTitleCode = true;
                }

                if (pitPayout.TradeUnionMembershipFee == false)
                {
                    bool generalTaxExemptionStatus = true;

                    if (pitPayout.PositionOnPit11 == 1)
                    {
                        if (_pit11Checker.IsSocialTaxCodeForBenefits(pitPayout.SocialTaxCode) == true)
                        {
                            hasSocialTaxCodeForBenefits = true;
                        }
                        else
                        {
                            // Rows dated July 2019 or earlier are skipped; for example, 2019/7 is
                            // skipped, while 2019/8 and any 2020 row pass.
                            if (pitPayout.Year > 2019 || (pitPayout.Year == 2019 && pitPayout.Month >= 8))
                            {
                                // The Year, Month and Day must form a real calendar date, or the
                                // DateTime constructor throws ArgumentOutOfRangeException.
                                var payoutDate = new DateTime(pitPayout.Year, pitPayout.Month, pitPayout.Day, 0, 0, 0, DateTimeKind.Utc);

                                bool is26YearOld = _taxpayerDataHelper.CheckIsUnder26Age(payoutDate, birthDate);
                                // The retirement check runs only when the under-26 check fails, so
                                // a row can raise at most one of the two age flags.
                                bool isRetireeCriteriaFulfilled = is26YearOld == false && _taxpayerDataHelper.CheckIsRetirementAge(payoutDate, birthDate, gender);

                                if (is26YearOld || isRetireeCriteriaFulfilled)
                                {
                                    // An age case counts as not exempted only for NoExemption or
                                    // ExemptionLimitExceeded; any other exemption type leaves the
                                    // row generally exempt.
                                    if (pitPayout.AdvanceTaxExempted == TaxAdvanceExemptionType.NoExemption
                                        || pitPayout.AdvanceTaxExempted == TaxAdvanceExemptionType.ExemptionLimitExceeded)
                                    {
                                        generalTaxExemptionStatus = false;

                                        if (is26YearOld)
                                        {
                                            under26AgeExists = true;
                                        }
                                        else
                                        {
                                            above65AgeExists = true;
                                        }
                                    }
                                }

                                // Rows with no age case, or with an age case under another
                                // exemption type, count as counted payouts, and positive advance
                                // tax on them sets the advance-tax-counted flag.
                                if (generalTaxExemptionStatus)
                                {
                                    if (pitPayout.AdvanceTax > 0 && payrollExemptionOrExemptedFromPayExists == false)
                                    {
                                        payrollExemptionOrExemptedFromPayExists = true;
                                    }

                                    uopExists = true;
                                }
                                else if (pitPayout.AdvanceTax > 0 && advanceTaxExemptedExists == false)
                                {
                                    advanceTaxExemptedExists = true;
                                }
                            }
                        }
                    }
                }
            }

            // Local names differ from the setters: payrollExemptionOrExemptedFromPayExists feeds
            // HasAdvanceTaxCounted, and advanceTaxExemptedExists feeds HasUnexemptedAdvanceTax;
            // HasAdditionalFlag is not set here.
            result.SetHasCountedPayouts(uopExists);
            result.SetHasUnder26Exemption(under26AgeExists);
            result.SetHasRetirementAgeExemption(above65AgeExists);
            result.SetHasAdvanceTaxCounted(payrollExemptionOrExemptedFromPayExists);
            result.SetHasUnexemptedAdvanceTax(advanceTaxExemptedExists);
            result.SetHasInsuranceTitle(atLeastOneElementHasValueInInsuranceTitleCode);
            result.SetHasSocialBenefitCode(hasSocialTaxCodeForBenefits);

            return result;
        }
    }
}
