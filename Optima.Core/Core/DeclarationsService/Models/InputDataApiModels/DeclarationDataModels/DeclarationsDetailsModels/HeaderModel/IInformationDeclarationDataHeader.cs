/*
 * Header part holding an integer information number.
 */
namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel
{
    public interface IInformationDeclarationDataHeader : IDeclarationDataHeader
    {
        int InformationNumber { get; set; }
    }
}
