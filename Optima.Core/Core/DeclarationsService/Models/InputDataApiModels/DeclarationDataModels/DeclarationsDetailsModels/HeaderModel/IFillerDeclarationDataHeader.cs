/*
 * Header part describing who files the declaration, as a filler type code plus FillerData.
 */
namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel
{
    public interface IFillerDeclarationDataHeader : IDeclarationDataHeader
    {
        // Typ składającego
        int TaxReturnFillerType { get; set; }
        FillerData FillerData { get; set; }
    }
}
