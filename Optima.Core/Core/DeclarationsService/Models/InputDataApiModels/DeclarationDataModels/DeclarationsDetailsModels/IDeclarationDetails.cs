namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels
{
    /// <summary>
    /// Marks the details model of one declaration form.
    /// </summary>
    public interface IDeclarationDetails
    {
    }
}
