/*
 * Header part carrying a PESEL number for a personal declaration.
 */
namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel
{
    public interface IPersonalDeclarationDataHeader : IDeclarationDataHeader
    {
        string Pesel { get; set; }
    }
}
