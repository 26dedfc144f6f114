/*
 * Contract for company-side declaration values: the tax identification number, the filler data
 * from GetFillerDataForPit4rCitDraIft, the company name per declaration type, and a tax office
 * code resolved asynchronously.
 */
using System.Threading.Tasks;
using CDNDeklaracje;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;

namespace Optima.Core.DeclarationsService.CalculateInputData.Helpers
{
    public interface ICompanyDataHelper
    {
        string GetCompanyTaxIdentificationNumber();
        FillerData GetFillerDataForPit4rCitDraIft();
        string GetCompanyName(TypDeklarEnum declarationType);
        Task<string> GetTaxOfficeCode(DeclarationHeader declarationHeader);
    }
}
