/*
 * Adds the PIT-R attachment to the return and carries its costs and tax advance into personal
 * activity income. Data is fetched only when the payouts processor has set PitRStatus to 1;
 * otherwise an empty PitRDto is attached, so this must run after payout processing to see the
 * flag.
 */
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.PitRAttachment;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;

internal sealed class Pit11PitRAttachmentService : IPit11PitRAttachmentService
{
    private readonly IPitRAttachment _pitRAttachment;

    public Pit11PitRAttachmentService(IPitRAttachment pitRAttachment)
    {
        _pitRAttachment = pitRAttachment;
    }
    public async Task AddPitRAttachmentAsync(Pit11TaxReturnInputData inputData, int taxpayerId, int year)
    {
        PitRDto pitrInput;
        if (inputData.TaxpayerIncome.ExemptRevenue.PitRStatus == 1)
        {
            pitrInput = await _pitRAttachment.GetPitRInputData(taxpayerId, year);
        }
        else 
        {
            pitrInput = new PitRDto();
        }
        // The attachment is always added and its Costs and TaxAdvance are always added to the
        // totals, so calling this twice adds them twice.
        inputData.Attachments.Add(pitrInput);
        
        inputData.TaxpayerIncome.PersonalActivityIncome.Costs += pitrInput.Costs;
        inputData.TaxpayerIncome.PersonalActivityIncome.Tax += pitrInput.TaxAdvance;
    }
}
