/*
 * Distributes the payouts loaded by LoadOthersPayoutAsync into fixed fields of the return and
 * reports which signatures the form needs. Positions 74 and 82 fill single fields. Payouts at
 * position 75 or with PIT-8C position 1 fill numbered revenue slots in order of arrival. The work
 * is synchronous and the Task only wraps the result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;

/// <summary>
/// Both flags default to false, which is also the result for an empty list.
/// </summary>
internal sealed class OthersPayoutProcessingResult
{
    public bool AddSignature { get; set; }
    public bool AddAuthorizedPersonSignature { get; set; }
}

internal sealed class Pit11OthersPayoutProcessor : IPit11OthersPayoutProcessor
{
    public Task<OthersPayoutProcessingResult> ProcessAsync(IReadOnlyList<Pit11OthersPayoutRow> payouts, Pit11TaxReturnInputData inputData)
    {
        if (payouts.Count == 0)
        {
            return Task.FromResult(new OthersPayoutProcessingResult());
        }

        int positionCount = 0;
        bool addSignature = false;
        bool addAuthorizedPersonSignature = false;

        foreach (var payout in payouts)
        {
            // Health contributions of every row except position 74 are added, including rows that
            // match none of the cases below.
            if (payout.PositionOnPit11 != 74)
            {
                inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
            }

            if (payout.PositionOnPit11 == 74 ||
                payout.PositionOnPit11 == 75 ||
                payout.PositionOnPit11 == 82 ||
                payout.PositionOnPit8c == 1)
            {
                // Harvest revenue and scholarship are assigned rather than added, so with two rows
                // at the same position the later one wins.
                if (payout.PositionOnPit11 == 74)
                {
                    inputData.TaxpayerIncome.Article20Revenue.HarvestRevenue.Revenue = payout.Value;
                    addAuthorizedPersonSignature = true;
                }
                else if (payout.PositionOnPit11 == 82)
                {
                    inputData.TaxpayerIncome.ExemptRevenue.Scholarship = payout.Value;
                    addSignature = true;
                }
                else
                {
                    // Only rows reaching this branch are counted, so rows at 74 or 82 do not use
                    // up a slot.
                    positionCount++;
                    SetArticle20Revenue(inputData, positionCount, payout);
                    addAuthorizedPersonSignature = true;
                }
            }
        }

        return Task.FromResult(new OthersPayoutProcessingResult
        {
            AddSignature = addSignature,
            AddAuthorizedPersonSignature = addAuthorizedPersonSignature
        });
    }

    /// <summary>
    /// Rows 1 and 2 overwrite slots 2 and 3; from the third on, values are summed into slot 4. E.g.
    /// with five rows, slot 4 holds rows 3, 4 and 5 together, and its type name, set from row 3, is
    /// replaced by the fixed label when rows 4 and 5 arrive.
    /// </summary>
    private static void SetArticle20Revenue(Pit11TaxReturnInputData inputData, int positionCount, Pit11OthersPayoutRow payout)
    {
        if (positionCount == 1)
        {
            inputData.TaxpayerIncome.Article20Revenue.Revenue2.RevenueType = payout.NameForPit8c;
            inputData.TaxpayerIncome.Article20Revenue.Revenue2.Revenue = payout.Value;
        }
        else if (positionCount == 2)
        {
            inputData.TaxpayerIncome.Article20Revenue.Revenue3.RevenueType = payout.NameForPit8c;
            inputData.TaxpayerIncome.Article20Revenue.Revenue3.Revenue = payout.Value;
        }
        else
        {
            inputData.TaxpayerIncome.Article20Revenue.Revenue4.RevenueType = positionCount == 3 ? payout.NameForPit8c : "Pozostałe wypłaty";
            inputData.TaxpayerIncome.Article20Revenue.Revenue4.Revenue += payout.Value;
        }
    }
}
