/*
 * Header part with an integer purpose-of-filing code and the tax office code.
 */
namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel
{
    public interface ITaxOfficeDeclarationDataHeader : IDeclarationDataHeader
    {
        int PurposeOfFilling { get; set; }
        string TaxOfficeCode { get; set; }
    }
}
