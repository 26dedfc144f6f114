/*
 * Wraps declaration details of type T with e-declaration fields: a reference number, an integer
 * status and a description.
 */
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels
{
    public interface IDeclarationData<T> where T : IDeclarationDetails
    {
        T DeclarationDetails { get; set; }
        string EDeclarationRerefenceNumber { get; set; }
        int EDeclarationStatus { get; set; }
        string EdeclarationDescription { get; set; }
    }
}
