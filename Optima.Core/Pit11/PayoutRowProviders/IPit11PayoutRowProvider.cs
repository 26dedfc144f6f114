/*
 * Caps exempt revenue at a revenue limit read from configuration for the declaration period's
 * start date. There are two variants: the under-26 variant works on four Art21Pt148 categories,
 * and the relief variant works on three Art21Pts152To154 categories. Each variant first moves the
 * overflow of a lone nonzero category into the matching taxable revenue and writes the values
 * back. If the categories together still exceed the limit, it trims them in a fixed order and
 * writes them back again. The boolean result reports whether any exempt amount remains positive.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.Abstractions;
using System;
using DeclarationDetailsModels;
using Pit11.Eligibility;

namespace Pit11.PayoutRowProviders
{
   internal sealed class IPit11PayoutRowProvider : IEligibilityChecker
   {
      private readonly IOptimaConfiguration configuration;

      public IPit11PayoutRowProvider(IOptimaConfiguration optimaConfiguration) => configuration = optimaConfiguration;

      public bool IsEligibleForPayout(DeclarationDetailsAdapter details)
      {
         // The configured value is a double and is converted to decimal before any comparison.
         decimal limit = (decimal)GetRevenueLimit(details.GetDeclarationPeriod().DateFrom);
         var exemptRevenue = details.GetTaxpayerIncome().ExemptRevenue.Art21Pt148;
         decimal employment = exemptRevenue.EmploymentAndRelated;
         decimal contract = exemptRevenue.ContractAgreements;
         decimal internship = exemptRevenue.InternshipsAndApprenticeships;
         decimal maternity = exemptRevenue.MaternityBenefits;
         // Each call requires the other three categories to be zero, so at most one category is
         // capped here. Example: with a limit of 80000 and employment 100000 alone, employment
         // becomes 80000 and 20000 is added to EmploymentIncome26Under.Revenue.
         MoveExcessOverLimit(ref employment, limit, contract, internship, maternity, excess => details.GetTaxpayerIncome().EmploymentIncome26Under.Revenue += excess);
         MoveExcessOverLimit(ref contract, limit, employment, internship, maternity, excess => details.GetTaxpayerIncome().ContractIncome26Under.Revenue += excess);
         MoveExcessOverLimit(ref internship, limit, employment, contract, maternity, excess => details.GetTaxpayerIncome().InternshipIncome.Revenue += excess);
         MoveExcessOverLimit(ref maternity, limit, employment, contract, internship, excess => details.GetTaxpayerIncome().MaternityBenefitIncome26Under.Revenue += excess);
         // This writes back the values after the move even when nothing changed.
         SetUnder26ExemptRevenue(details, employment, contract, internship, maternity);
         // When several categories together exceed the limit, the excess is taken from employment
         // first, then contract, internship and maternity. The trimmed part is not added to any
         // taxable revenue here. Example: employment 50000, contract 40000, limit 80000 gives
         // employment 40000 and contract 40000.
         if (ReduceToLimit(ref employment, ref contract, ref internship, ref maternity, limit))
            SetUnder26ExemptRevenue(details, employment, contract, internship, maternity);
         return employment > decimal.Zero || contract > decimal.Zero || internship > decimal.Zero || maternity > decimal.Zero;
      }

      public bool CanProcessPayout(DeclarationDetailsAdapter details, bool isRetirementAge)
      {
         decimal limit = (decimal)GetRevenueLimit(details.GetDeclarationPeriod().DateFrom);
         var exemptRevenue = details.GetTaxpayerIncome().ExemptRevenue.Art21Pts152To154;
         decimal employment = exemptRevenue.EmploymentAndRelated;
         decimal contract = exemptRevenue.ContractAgreements;
         decimal maternity = exemptRevenue.MaternityBenefits;
         // isRetirementAge chooses the revenue bucket that receives the excess. The third "other"
         // is zero because this variant has only three categories.
         MoveExcessOverLimit(ref employment, limit, contract, maternity, decimal.Zero, excess => { if (!isRetirementAge) details.GetTaxpayerIncome().EmploymentIncome.Revenue += excess; else details.GetTaxpayerIncome().RetirementIncome.Revenue += excess; });
         MoveExcessOverLimit(ref contract, limit, employment, maternity, decimal.Zero, excess => { if (!isRetirementAge) details.GetTaxpayerIncome().ContractIncome.Revenue += excess; else details.GetTaxpayerIncome().ContractIncomeRetirementAge.Revenue += excess; });
         MoveExcessOverLimit(ref maternity, limit, employment, contract, decimal.Zero, excess => { if (!isRetirementAge) details.GetTaxpayerIncome().MaternityBenefitIncome.Revenue += excess; else details.GetTaxpayerIncome().MaternityBenefitIncomeRetirementAge.Revenue += excess; });
         SetReliefExemptRevenue(details, employment, contract, maternity);
         // The zero fourth slot lets the four-slot ReduceToLimit work on three categories, because
         // a zero adds nothing to the total and absorbs no excess.
         decimal unused = decimal.Zero;
         if (ReduceToLimit(ref employment, ref contract, ref maternity, ref unused, limit))
            SetReliefExemptRevenue(details, employment, contract, maternity);
         return employment > decimal.Zero || contract > decimal.Zero || maternity > decimal.Zero;
      }

      private void SetUnder26ExemptRevenue( DeclarationDetailsAdapter details,
         decimal employment, decimal contract, decimal internship, decimal maternity)
      {
         details.GetTaxpayerIncome().ExemptRevenue.Art21Pt148.EmploymentAndRelated = employment;
         details.GetTaxpayerIncome().ExemptRevenue.Art21Pt148.ContractAgreements = contract;
         details.GetTaxpayerIncome().ExemptRevenue.Art21Pt148.InternshipsAndApprenticeships = internship;
         details.GetTaxpayerIncome().ExemptRevenue.Art21Pt148.MaternityBenefits = maternity;
      }

      private void SetReliefExemptRevenue( DeclarationDetailsAdapter details,
         decimal employment, decimal contract, decimal maternity)
      {
         details.GetTaxpayerIncome().ExemptRevenue.Art21Pts152To154.EmploymentAndRelated = employment;
         details.GetTaxpayerIncome().ExemptRevenue.Art21Pts152To154.ContractAgreements = contract;
         details.GetTaxpayerIncome().ExemptRevenue.Art21Pts152To154.MaternityBenefits = maternity;
      }

      private void MoveExcessOverLimit( ref decimal amount, decimal limit, decimal firstOther, decimal secondOther,
         decimal thirdOther, Action<decimal> addExcess)
      {
         // This acts only when the amount is positive, strictly above the limit, and the others
         // are all zero. An amount equal to the limit stays as it is.
         if (amount > decimal.Zero && firstOther == decimal.Zero && secondOther == decimal.Zero && thirdOther == decimal.Zero && amount > limit)
         {
            decimal excess = amount - limit;
            amount = limit;
            addExcess(excess);
         }
      }

      private bool ReduceToLimit(
         ref decimal first,
         ref decimal second,
         ref decimal third,
         ref decimal fourth,
         decimal limit)
      {
         // At or under the limit it returns false and leaves every value untouched. Otherwise it
         // consumes the excess through the arguments in order, so later slots are reduced only
         // after earlier ones reach zero.
         decimal total = first + second + third + fourth;
         if (total <= limit)
            return false;
         decimal excess = total - limit;
         Subtract(ref first, ref excess);
         Subtract(ref second, ref excess);
         Subtract(ref third, ref excess);
         Subtract(ref fourth, ref excess);
         return true;
      }

      private void Subtract(ref decimal amount, ref decimal remaining)
      {
         // This removes the smaller of the two values from both. Example: amount 30 and remaining
         // 50 give amount 0 and remaining 20; amount 50 and remaining 30 give 20 and 0.
         if (amount > remaining)
         {
            amount = amount - remaining;
            remaining = 0M;
         }
         else
         {
            remaining = remaining - amount;
            amount = 0M;
         }
      }

      private double GetRevenueLimit(DateTime date) => configuration.GetValueOrDefault<double>("/Program/Płace/Wskaźniki/LimitPrzychodow", date);
   }
}
