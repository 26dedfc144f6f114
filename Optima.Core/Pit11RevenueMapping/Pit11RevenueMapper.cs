/*
 * Walks the other-payout rows once, writing their amounts into the PIT-8C part of the declaration
 * details. It reports whether a scholarship or other revenue was found. PIT-11 position 74 goes to
 * harvest revenue and 82 to scholarship, while 75 or PIT-8C position 1 go to numbered revenue
 * slots.
 */
namespace Pit11RevenueMapping;

using System.Collections.Generic;
using System.Threading.Tasks;
using DeclarationDetailsModels;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Pit11.OthersValidation;
using Pit11.OthersValidationResults;

internal sealed class Pit11RevenueMapper : IOthersPayoutValidator
{
    public Task<OthersPayoutCheckResult> ValidateOthersPayouts(
        IReadOnlyList<Pit11OthersPayoutRow> othersPayoutRows, 
        DeclarationDetailsAdapter details)
    {
        // An empty list returns a default result without touching the details.
        if (othersPayoutRows.Count == 0)
        {
            return Task.FromResult(new OthersPayoutCheckResult());
        }

        var index = 0;
        var hasScholarship = false;
        var hasOtherInPayroll = false;

        foreach (var postion in othersPayoutRows)
        {
            // Health contributions are added, not assigned, for each row except position 74,
            // including rows the next check skips.
            if (postion.PositionOnPit11 != 74)
            {
                details.GetPit8C().ExemptRevenue.HealthContributions += postion.HealthInsuranceContribution;
            }

            if ((postion.PositionOnPit11 != 74
                 && postion.PositionOnPit11 != 75
                 && postion.PositionOnPit11 != 82
                 && postion.PositionOnPit8c != 1))
            {
                continue;
            }

            if (postion.PositionOnPit11 == 74)
            {
                // This is assigned rather than added, so with several rows at position 74 the last
                // one wins.
                details.GetPit8C().Article20Revenue.HarvestRevenue.Revenue = postion.Value;
                hasOtherInPayroll = true;
            }
            else if (postion.PositionOnPit11 == 82)
            {
                details.GetPit8C().ExemptRevenue.Scholarship = postion.Value;
                hasScholarship = true;
            }
            else
            {
                // Rows reaching here have position 75 or PIT-8C position 1, and the counter
                // numbers them in list order to choose a slot.
                index++;
                AssignOtherRevenue(details, index, postion);
                hasOtherInPayroll = true;
            }
        }

        var result = new OthersPayoutCheckResult();
        result.SetHasScholarship(hasScholarship);
        result.SetHasOtherRevenue(hasOtherInPayroll);

        return Task.FromResult(result);
    }

    /// <summary>
    /// For values 100, 200, 300, 400 and 500, Revenue2 gets 100 and Revenue3 gets 200, while
    /// Revenue4 gains 300 + 400 + 500 = 1200. Revenue4 keeps the third row's name only while it is
    /// the sole entry and switches to the fixed label from the fourth.
    /// </summary>
    private static void AssignOtherRevenue(DeclarationDetailsAdapter details, int index, Pit11OthersPayoutRow postion)
    {
        if (index == 1)
        {
            details.GetPit8C().Article20Revenue.Revenue2.RevenueType = postion.NameForPit8c;
            details.GetPit8C().Article20Revenue.Revenue2.Revenue = postion.Value;
            return;
        }

        if (index == 2)
        {
            details.GetPit8C().Article20Revenue.Revenue3.RevenueType = postion.NameForPit8c;
            details.GetPit8C().Article20Revenue.Revenue3.Revenue = postion.Value;
            return;
        }

        details.GetPit8C().Article20Revenue.Revenue4.RevenueType = index == 3
            ? postion.NameForPit8c
            : "Pozostałe wypłaty";

        details.GetPit8C().Article20Revenue.Revenue4.Revenue += postion.Value;
    }
}
