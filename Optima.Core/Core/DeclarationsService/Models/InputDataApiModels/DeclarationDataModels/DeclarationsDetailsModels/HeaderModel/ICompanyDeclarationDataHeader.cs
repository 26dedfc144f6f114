/*
 * Header part carrying the company tax identification number and company name.
 */
namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel
{
    public interface ICompanyDeclarationDataHeader : IDeclarationDataHeader
    {
        string TaxIdentificationNumber { get; set; }
        string CompanyName { get; set; }
    }
}
