using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal interface IPit11PitRAttachmentService
    {
        /// <summary>
        /// Returns a bare Task, so callers must await it before reading the attachment from
        /// inputData.
        /// </summary>
        Task AddPitRAttachmentAsync(Pit11TaxReturnInputData inputData, int taxpayerId, int year);
    }
}
