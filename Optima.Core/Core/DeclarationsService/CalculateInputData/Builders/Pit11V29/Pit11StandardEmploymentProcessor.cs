/*
 * Adds one payout's value, revenue and costs to a single income bucket, deciding how much goes to
 * taxable Revenue, to ExemptIncome, or to the Kup50 revenue and cost pair. Both methods first
 * branch on a cost rule (cost type 3, or a positive taxpayer cost percentage), then on a PIT code
 * containing B, and then take a default path. Inside each branch, TaxType 1 and the proportional
 * method decide the target. The value passed in can differ from payout.Value, since the retirement
 * processor hands over an exempt-adjusted amount.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal class Pit11StandardEmploymentProcessor : IPit11StandardEmploymentProcessor
    {
        private readonly IPit11Checker _checker;

        public Pit11StandardEmploymentProcessor(IPit11Checker checker)
        {
            _checker = checker;
        }

        /// <summary>
        /// When useOptionalCosts is true, Costs is overwritten with the period's theoretical total
        /// rather than accumulated, so after any number of payouts it equals that total.
        /// </summary>
        public void ApplyStandardRevenueCostHandling(Pit11PayoutRow payout, Kup50WithBaseAndExemptIncome income, decimal value, bool useOptionalCosts, decimal theoreticalCosts)
        {
            if (payout.CostsType == 3)
            {
                income.CostsKup50 += payout.Costs50DeductibleExpenses;
                // With tax type 1, the whole value goes to Revenue under the proportional method
                // or to ExemptIncome otherwise, and no Kup50 revenue is split out. Any other tax
                // type splits it: a value of 5000 with 2000 Kup50 revenue adds 2000 to
                // RevenueKup50 and 3000 to Revenue.
                if (payout.TaxType == 1)
                {
                    if (payout.PropotionalMethod)
                        income.Revenue += value;
                    else
                        income.ExemptIncome += value;
                }
                else
                {
                    income.RevenueKup50 += payout.Revenue50DeductibleExpenses;
                    income.Revenue += value - payout.Revenue50DeductibleExpenses;
                }
                if (useOptionalCosts)
                {
                    income.Costs = theoreticalCosts;
                }
                else
                {
                    income.Costs += payout.Costs - payout.Costs50DeductibleExpenses;
                }
            }
            else if (_checker.CheckPitCodeContainsB(payout.PositionPitCode))
            {
                // This path adds no ordinary Costs. For tax types other than 1, the whole value
                // and all payout costs go to the Kup50 pair; tax type 1 adds no costs at all.
                if (payout.TaxType == 1)
                {
                    if (payout.PropotionalMethod)
                        income.Revenue += value;
                    else
                        income.ExemptIncome += value;
                }
                else
                {
                    income.RevenueKup50 += value;
                    income.CostsKup50 += payout.Costs;
                }
            }
            else
            {
                // For tax type 1 the value is added in two steps, value minus
                // Gross50DeductibleExpenses here and Gross50DeductibleExpenses further down, so
                // the field receives the full value.
                if (payout.TaxType == 1)
                {
                    if (payout.PropotionalMethod)
                        income.Revenue += value - payout.Gross50DeductibleExpenses;
                    else
                        income.ExemptIncome += value - payout.Gross50DeductibleExpenses;
                }
                else if (payout.PayrollForAbroad)
                {
                    // Abroad payouts of overtime or additional or temporary leave types add no
                    // revenue, though their costs are still added below.
                    if (!_checker.IsStandardTypeForOvertime(payout.StandardType) &&
                        !_checker.IsStandardTypeForAdditionalOrTemporaryLeave(payout.StandardType))
                    {
                        income.Revenue += value - payout.Gross50DeductibleExpenses;
                    }
                }
                else
                {
                    income.Revenue += value - payout.Revenue50DeductibleExpenses;
                    income.RevenueKup50 += payout.Revenue50DeductibleExpenses;
                }

                if (useOptionalCosts)
                {
                    income.Costs = theoreticalCosts;
                }
                else
                {
                    income.Costs += payout.Costs - payout.Costs50DeductibleExpenses;
                }
                if (payout.TaxType == 1)
                {
                    if (payout.PropotionalMethod)
                        income.Revenue += payout.Gross50DeductibleExpenses;
                    else
                        income.ExemptIncome += payout.Gross50DeductibleExpenses;
                }
                income.CostsKup50 += payout.Costs50DeductibleExpenses;
            }
        }

        public void ProcessStandardEmployment(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout,
            Kup50WithBaseAndExemptIncome income, decimal value, bool useOptionalCosts, decimal theoreticalCosts)
        {
            // A null Taxpayer makes the lifted comparison false, so the payout falls through to
            // the B-code or default path. This branch ignores TaxType and always splits out the
            // Kup50 revenue.
            if (inputData.Taxpayer?.TaxDeductibleCostsPercentage > 0)
            {
                income.CostsKup50 += payout.Costs50DeductibleExpenses;
                income.RevenueKup50 += payout.Revenue50DeductibleExpenses;
                income.Revenue += value - payout.Revenue50DeductibleExpenses;

                if (useOptionalCosts)
                {
                    income.Costs = theoreticalCosts;
                }
                else
                {
                    income.Costs += payout.Costs - payout.Costs50DeductibleExpenses;
                }
            }
            else if (_checker.CheckPitCodeContainsB(payout.PositionPitCode))
            {
                if (payout.TaxType == 1)
                {
                    if (payout.PropotionalMethod)
                        income.Revenue += value;
                    else
                        income.ExemptIncome += value;
                }
                else
                {
                    income.RevenueKup50 += value;
                }
                // Unlike ApplyStandardRevenueCostHandling, this path puts all payout costs in
                // CostsKup50 whatever the tax type.
                income.CostsKup50 += payout.Costs;
            }
            else
            {
                // For tax types other than 1, the value is split between Revenue and RevenueKup50
                // by Revenue50DeductibleExpenses; tax type 1 gets no RevenueKup50 part.
                if (payout.TaxType != 1)
                {
                    income.RevenueKup50 += payout.Revenue50DeductibleExpenses;
                    income.Revenue += value - payout.Revenue50DeductibleExpenses;
                }
                if (useOptionalCosts)
                {
                    income.Costs = theoreticalCosts;
                }
                else
                {
                    income.Costs += payout.Costs - payout.Costs50DeductibleExpenses;
                }
                // For tax type 1, the full value goes to revenue or to exempt income.
                if (payout.TaxType == 1)
                {
                    if (payout.PropotionalMethod)
                        income.Revenue += value;
                    else
                        income.ExemptIncome += value;
                }
                income.CostsKup50 += payout.Costs50DeductibleExpenses;
            }
        }
    }
}
