/*
 * Attaches PIT-R data to a declaration and adds its costs and tax advance to the personal-activity
 * income totals.
 */
using System.Threading.Tasks;
using DeclarationDetailsModels;
using DeclarationSaving;
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.PitRAttachment;

namespace PitRAttachments;

internal sealed class PitRAttachmentLoader : IDeclarationSaver
{
    private readonly IPitRAttachment _pitRAttachment;

    public PitRAttachmentLoader(IPitRAttachment pitRAttachment)
    {
        _pitRAttachment = pitRAttachment;
    }

    public async Task SaveDeclarationAsync(DeclarationDetailsAdapter inputData,
        int taxpayerId, int year)
    {
        PitRDto result;

        // Loads stored PIT-R data only when the payout pass set PitRStatus to 1. Otherwise an
        // empty PitRDto is still attached, so Attachments gains one entry on every call and the
        // totals take whatever the new DTO's Costs and TaxAdvance hold.
        if (inputData.GetTaxData().ExemptRevenue.PitRStatus == 1)
        {
            result = await _pitRAttachment.GetPitRInputData(taxpayerId, year);
        }
        else
        {
            result = new PitRDto();
        }

        inputData.Attachments.Add(result);
        inputData.GetTaxData().PersonalActivityIncome.Costs += result.Costs;
        inputData.GetTaxData().PersonalActivityIncome.Tax += result.TaxAdvance;
    }
}
