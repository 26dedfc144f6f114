/*
 * Input data contracts for a declaration form. IInputData holds the filled declaration, the id,
 * several flags, the printer name and untyped details, and IInputData<T> adds typed details and an
 * IDeclarationData<T> wrapper. InputDataHash is read-only and marked JsonIgnore, so
 * Newtonsoft.Json leaves it out when serializing.
 */
using Newtonsoft.Json;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels
{
    public interface IInputData
    {
        string FilledDeclaration { get; set; }
        IDeclarationDetails DeclarationDetails { get; set; }
        int DeclarationId { get; set; }
        bool ReadOnlyDeclaration { get; set; }
        int System { get; set; }
        string PrinterName { get; set; }
        bool InstantSubmit { get; set; }
        bool DocumentChanged { get; set; }
        int NavigationButtons { get; set; }
        [JsonIgnore]
        string InputDataHash { get; }
        string ToJson();
    }

    public interface IInputData<T> : IInputData where T : IDeclarationDetails
    {
        IDeclarationData<T> DeclarationData { get; set; }
        /// <summary>
        /// Hides the untyped DeclarationDetails with a T-typed one, so implementations must supply
        /// both properties.
        /// </summary>
        new T DeclarationDetails { get; set; }
    }
}
