/*
 * Holds one declaration's details together with the e-declaration reference number, status and
 * description, whose JSON names are fixed by the attributes. The new() constraint lets the details
 * start as a fresh instance, so they are not null after construction.
 */
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using Newtonsoft.Json;
namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels;

public class DeclarationData<T> : IDeclarationData<T> where T : IDeclarationDetails, new()
{
    public T DeclarationDetails { get; set; } = new();

    [JsonProperty("EDeklaracja_NumerReferencyjny")]
    public string EDeclarationRerefenceNumber { get; set; } = string.Empty;
    [JsonProperty("EDeklaracja_Status")]
    public int EDeclarationStatus { get; set; }
    [JsonProperty("EDeklaracja_Opis")]
    public string EdeclarationDescription { get; set; } = string.Empty;
}
