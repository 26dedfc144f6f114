/*
 * Splits one payout row's amount into the Revenue, ExemptIncome, Costs, RevenueKup50 and
 * CostsKup50 totals of an income section that is passed in, and the checker is the class's only
 * state. Pit11PayoutCalculator calls ApplyKup50Exemption for basic salary rows and
 * CalculateRevenueAndCosts for other rows that are neither the basis of taxable social
 * contribution nor the basis of tax. It passes either payout.Value or the value returned by
 * CalculateContribution as changedValue. Both methods add to the section, so totals build up over
 * the employee's rows; the exception is Costs, which is overwritten whenever useOptionalCosts is
 * set. Branches are chosen by costs type, tax type, proportional method flag, a B in the PIT code,
 * and the payroll-abroad flag.
 */
using CDNPlcfg;
using DeclarationDetailsModels;
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using Pit11.Kup50Income;

namespace RevenueCostAllocation
{
    /// <summary>
    /// Allocates one payout row's value into the given income section, separating ordinary revenue
    /// and costs from the 50% creative-work amounts.
    /// </summary>
    internal class Kup50Calculator : IKup50IncomeApplier
    {
        /// <summary>
        /// Used only for the PIT code B test and the overtime and additional or temporary leave
        /// standard type tests.
        /// </summary>
        private readonly IPit11Checker _pit11Checker;

        public Kup50Calculator(
            IPit11Checker pit11Checker)
        {
            _pit11Checker = pit11Checker;
        }

        /// <summary>
        /// changedValue is used in place of the row's Value, so an adjusted value passed in by the
        /// caller flows into the revenue totals without the row being changed.
        /// </summary>
        public void CalculateRevenueAndCosts(
            Pit11PayoutRow pit11PayoutRow,
            Kup50WithBaseAndExemptIncome retirementIncome,
            decimal changedValue,
            bool useOptionalCosts,
            decimal theoreticalCosts)
        {
            // Costs type 3 adds the 50% costs whatever the tax type; tax type 1 puts the whole
            // value into revenue or exempt income by the proportional method flag.
            if (pit11PayoutRow.CostsType == 3)
            {
                // Added before the tax type is checked, so the 50% costs are counted even when the
                // whole value goes to revenue or exempt income.
                retirementIncome.CostsKup50 += pit11PayoutRow.Costs50DeductibleExpenses;

                if (pit11PayoutRow.TaxType == 1)
                {
                    if (pit11PayoutRow.PropotionalMethod == true)
                    {
                        retirementIncome.Revenue += changedValue;
                    }
                    else
                    {
                        retirementIncome.ExemptIncome += changedValue;
                    }
                }
                else
                {
                    // Example: value 5000 with Revenue50DeductibleExpenses 2000 gives RevenueKup50
                    // +2000 and Revenue +3000, so the row's value is counted once across both
                    // totals.
                    retirementIncome.RevenueKup50 += pit11PayoutRow.Revenue50DeductibleExpenses;
                    retirementIncome.Revenue += (changedValue - pit11PayoutRow.Revenue50DeductibleExpenses);
                }

                // With optional costs the total is overwritten with theoreticalCosts rather than
                // added to, so earlier rows' costs are replaced on each such call.
                if (useOptionalCosts == true)
                {
                    retirementIncome.Costs = theoreticalCosts;
                }
                else
                {
                    retirementIncome.Costs += (pit11PayoutRow.Costs - pit11PayoutRow.Costs50DeductibleExpenses);
                }
            }
            else
            {
                // For rows whose PIT code contains B with tax type other than 1, the whole value
                // counts as creative-work revenue and all costs as 50% costs.
                if (_pit11Checker.CheckPitCodeContainsB(pit11PayoutRow.PositionPitCode) == true)
                {
                    // This branch never touches Costs, and with tax type 1 it adds no costs of any
                    // kind, so useOptionalCosts has no effect here.
                    if (pit11PayoutRow.TaxType == 1)
                    {
                        if (pit11PayoutRow.PropotionalMethod == true)
                        {
                            retirementIncome.Revenue += changedValue;
                        }
                        else
                        {
                            retirementIncome.ExemptIncome += changedValue;
                        }
                    }
                    else
                    {
                        retirementIncome.RevenueKup50 += changedValue;
                        // All of the row's costs go to the 50% bucket, not only
                        // Costs50DeductibleExpenses.
                        retirementIncome.CostsKup50 += pit11PayoutRow.Costs;
                    }
                }
                else
                {
                    // Gross50DeductibleExpenses is removed first and added back further down for
                    // tax type 1, so the full value ends in one bucket. Example: value 4000, gross
                    // 1000 gives 3000 then 1000.
                    if (pit11PayoutRow.TaxType == 1)
                    {
                        if (pit11PayoutRow.PropotionalMethod == true)
                        {
                            retirementIncome.Revenue += (changedValue - pit11PayoutRow.Gross50DeductibleExpenses);
                        }
                        else
                        {
                            retirementIncome.ExemptIncome += (changedValue - pit11PayoutRow.Gross50DeductibleExpenses);
                        }
                    }
                    else if (pit11PayoutRow.PayrollForAbroad == true)
                    {
                        // Overtime and additional or temporary leave rows paid abroad add no
                        // revenue at all, but their costs and 50% costs are still added below.
                        if (_pit11Checker.IsStandardTypeForOvertime((StandardowyTypSkladnikaEnum)pit11PayoutRow.StandardType) == false &&
                            _pit11Checker.IsStandardTypeForAdditionalOrTemporaryLeave((StandardowyTypSkladnikaEnum)pit11PayoutRow.StandardType) == false)
                        {
                            retirementIncome.Revenue += (changedValue - pit11PayoutRow.Gross50DeductibleExpenses);
                        }
                    }
                    else
                    {
                        // Same split as the non-tax-type-1 case under costs type 3.
                        retirementIncome.Revenue += (changedValue - pit11PayoutRow.Revenue50DeductibleExpenses);
                        retirementIncome.RevenueKup50 += pit11PayoutRow.Revenue50DeductibleExpenses;
                    }

                    // Reached for every tax type in this branch, including the abroad rows that
                    // added no revenue.
                    if (useOptionalCosts == true)
                    {
                        retirementIncome.Costs = theoreticalCosts;
                    }
                    else
                    {
                        retirementIncome.Costs += (pit11PayoutRow.Costs - pit11PayoutRow.Costs50DeductibleExpenses);
                    }

                    // Only tax type 1 removed Gross50DeductibleExpenses above, so only tax type 1
                    // adds it back; the other types took out Revenue50DeductibleExpenses or
                    // nothing.
                    if (pit11PayoutRow.TaxType == 1)
                    {
                        if (pit11PayoutRow.PropotionalMethod == true)
                        {
                            retirementIncome.Revenue += pit11PayoutRow.Gross50DeductibleExpenses;
                        }
                        else
                        {
                            retirementIncome.ExemptIncome += pit11PayoutRow.Gross50DeductibleExpenses;
                        }
                    }

                    // Added for every row that reaches this branch, whatever its tax type or
                    // payroll-abroad flag.
                    retirementIncome.CostsKup50 += pit11PayoutRow.Costs50DeductibleExpenses;
                }
            }
        }

        /// <summary>
        /// A positive taxpayer deductible costs percentage takes precedence over the PIT code
        /// check; a null taxpayer falls through to the other branches.
        /// </summary>
        public void ApplyKup50Exemption(
            DeclarationDetailsAdapter declarationInputData,
            Pit11PayoutRow pit11PayoutRow,
            Kup50WithBaseAndExemptIncome retirementIncome,
            decimal changedValue,
            bool useOptionalCosts,
            decimal theoreticalCosts)
        {
            // The taxpayer comes from the same adapter the caller accumulates into, so the
            // percentage test applies to every basic salary row of that taxpayer alike.
            var taxpayer = declarationInputData.GetTaxpayer();

            if (taxpayer?.TaxDeductibleCostsPercentage > 0)
            {
                // With a positive percentage, tax type and proportional method are ignored:
                // nothing goes to ExemptIncome. Example: value 6000 with
                // Revenue50DeductibleExpenses 2400 gives Revenue +3600 and RevenueKup50 +2400.
                retirementIncome.CostsKup50 += pit11PayoutRow.Costs50DeductibleExpenses;
                retirementIncome.RevenueKup50 += pit11PayoutRow.Revenue50DeductibleExpenses;
                retirementIncome.Revenue += (changedValue - pit11PayoutRow.Revenue50DeductibleExpenses);

                if (useOptionalCosts == true)
                {
                    retirementIncome.Costs = theoreticalCosts;
                }
                else
                {
                    retirementIncome.Costs += (pit11PayoutRow.Costs - pit11PayoutRow.Costs50DeductibleExpenses);
                }
            }
            else if (_pit11Checker.CheckPitCodeContainsB(pit11PayoutRow.PositionPitCode) == true)
            {
                // Tax type 1 puts the whole value into Revenue or ExemptIncome by the proportional
                // method flag, as in CalculateRevenueAndCosts.
                if (pit11PayoutRow.TaxType == 1)
                {
                    if (pit11PayoutRow.PropotionalMethod == true)
                    {
                        retirementIncome.Revenue += changedValue;
                    }
                    else
                    {
                        retirementIncome.ExemptIncome += changedValue;
                    }
                }
                else
                {
                    retirementIncome.RevenueKup50 += changedValue;
                }

                // Unlike the B-code case in CalculateRevenueAndCosts, the full Costs go to
                // CostsKup50 for every tax type, and Costs itself is left unchanged.
                retirementIncome.CostsKup50 += pit11PayoutRow.Costs;
            }
            else
            {
                // Only types other than 1 split the value here; tax type 1 is handled after the
                // costs step.
                if (pit11PayoutRow.TaxType != 1)
                {
                    retirementIncome.RevenueKup50 += pit11PayoutRow.Revenue50DeductibleExpenses;
                    retirementIncome.Revenue += (changedValue - pit11PayoutRow.Revenue50DeductibleExpenses);
                }

                // The same overwrite rule as in the other branches: a later call replaces Costs
                // instead of adding to it.
                if (useOptionalCosts == true)
                {
                    retirementIncome.Costs = theoreticalCosts;
                }
                else
                {
                    retirementIncome.Costs += (pit11PayoutRow.Costs - pit11PayoutRow.Costs50DeductibleExpenses);
                }

                // For tax type 1 the full value is added here in place of the split above,
                // so it reaches the totals once.
                if (pit11PayoutRow.TaxType == 1)
                {
                    if (pit11PayoutRow.PropotionalMethod == true)
                    {
                        retirementIncome.Revenue += changedValue;
                    }
                    else
                    {
                        retirementIncome.ExemptIncome += changedValue;
                    }
                }

                // Counted for every tax type, so tax type 1 rows still add 50% costs even though
                // their value is not split.
                retirementIncome.CostsKup50 += pit11PayoutRow.Costs50DeductibleExpenses;
            }
        }
    }
}
