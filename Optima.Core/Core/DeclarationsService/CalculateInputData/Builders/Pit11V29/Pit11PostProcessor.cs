/*
 * Finishes a PIT-11 input once payouts have been accumulated: it derives each income category's
 * Income from its summed revenue and costs, caps membership fees by year, copies revenue straight
 * into income for categories without costs, and blanks signature fields on request. Every method
 * changes the passed inputData in place and returns nothing.
 */
using System;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal sealed class Pit11PostProcessor : IPit11PostProcessor
    {
        public void CalculateIncome(Pit11TaxReturnInputData inputData)
        {
            var income = inputData.TaxpayerIncome;

            CalculateStandardIncome(income.EmploymentIncome);
            CalculateStandardIncome(income.EmploymentIncome26Under);
            CalculateStandardIncome(income.RetirementIncome);
            CalculateBasicIncome(income.PersonalActivityIncome);
            CalculateBasicIncome(income.ContractIncome);
            CalculateBasicIncome(income.ContractIncome26Under);
            CalculateBasicIncome(income.ContractIncomeRetirementAge);
            CalculateCopyrightIncome(income.CopyrightIncome);
            CalculateBasicIncome(income.OtherSourcesIncome);
        }

        /// <summary>
        /// Caps the fee at 840 for year 2023 or later and at 500 before that; e.g. 900 for 2022
        /// becomes 500, while 600 for 2023 stays unchanged. A null inputData or TaxpayerIncome
        /// returns without changes.
        /// </summary>
        public void SetLimitForMembershipFees(Pit11TaxReturnInputData inputData, int year)
        {
            if (inputData?.TaxpayerIncome == null)
            {
                return;
            }

            var fees = inputData.TaxpayerIncome.ExemptRevenue.MembershipFees;

            if (year >= 2023)
            {
                if (fees > 840m)
                {
                    inputData.TaxpayerIncome.ExemptRevenue.MembershipFees = 840m;
                }
            }
            else if (fees > 500m)
            {
                inputData.TaxpayerIncome.ExemptRevenue.MembershipFees = 500m;
            }
        }

        /// <summary>
        /// These five categories carry no costs here, so Income equals Revenue even when Revenue is
        /// negative, unlike the categories clamped at zero above.
        /// </summary>
        public void SetRevenueToIncome(Pit11TaxReturnInputData inputData)
        {
            var income = inputData.TaxpayerIncome;

            income.MaternityBenefitIncome.Income = income.MaternityBenefitIncome.Revenue;
            income.MaternityBenefitIncome26Under.Income = income.MaternityBenefitIncome26Under.Revenue;
            income.MaternityBenefitIncomeRetirementAge.Income = income.MaternityBenefitIncomeRetirementAge.Revenue;
            income.ForeignPensionIncome.Income = income.ForeignPensionIncome.Revenue;
            income.InternshipIncome26Under.Income = income.InternshipIncome26Under.Revenue;
        }

        /// <summary>
        /// A true flag sets the signature to an empty string; a false flag leaves whatever value
        /// was already there.
        /// </summary>
        public void SetSignatures(Pit11TaxReturnInputData inputData, bool addSignature, bool addAuthorizedPersonSignature)
        {
            if (inputData == null)
            {
                return;
            }

            if (addSignature)
            {
                inputData.TaxpayerSignature = string.Empty;
            }

            if (addAuthorizedPersonSignature)
            {
                inputData.AuthorizedPersonSignature = string.Empty;
            }
        }

        /// <summary>
        /// Example: Revenue 10000, Costs 3000, RevenueKup50 2000 and CostsKup50 1000 give 7000 +
        /// 1000 = 8000; a negative total is clamped to 0.
        /// </summary>
        private static void CalculateStandardIncome(Kup50WithBaseAndExemptIncome income)
        {
            var calculatedIncome =
                (income.Revenue - income.Costs) +
                (income.RevenueKup50 - income.CostsKup50);

            income.Income = Math.Max(0, calculatedIncome);
        }

        private static void CalculateBasicIncome(CostsWithBase income)
        {
            var calculatedIncome = income.Revenue - income.Costs;
            income.Income = Math.Max(0, calculatedIncome);
        }

        /// <summary>
        /// Only CostsKup50 is subtracted here, not Costs; e.g. Revenue 4000, RevenueKup50 6000 and
        /// CostsKup50 3000 give 7000.
        /// </summary>
        private static void CalculateCopyrightIncome(Kup50BaseWithoutCost income)
        {
            var calculatedIncome =
                income.Revenue +
                income.RevenueKup50 -
                income.CostsKup50;

            income.Income = Math.Max(0, calculatedIncome);
        }
    }
}
