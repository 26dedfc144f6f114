/*
 * Base for every declaration data header: it carries a year.
 */
namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel
{
    public interface IDeclarationDataHeader
    {
        int Year { get; set; }
    }
}
