/*
 * Contract for loading PIT-R attachment data as a PitRDto for one taxpayer and one year.
 */
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.PitRAttachment;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    public interface IPitRAttachment
    {
        Task<PitRDto> GetPitRInputData(int taxpayerId, int year);
    }
}
