using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels
{
    /// <summary>
    /// Extension methods for declaration details serialization
    /// </summary>
    internal static class DeclarationDetailsExtensions
    {
        /// <summary>
        /// Serializes a declaration details object to JSON.
        /// The JSON property name is determined by the type-to-name mapping; for unmapped types the TypeName is used.
        /// </summary>
        /// <param name="details">The declaration details to serialize</param>
        /// <returns>JSON string representation</returns>
        public static string ToJson(this IDeclarationDetails details)
        {
            // A details type missing from the mapping still serializes, under its CLR class name,
            // so a new declaration type never fails here but may end up with an unexpected root
            // key.
            var declarationTypeName = DeclarationsNameMapping.DeclarationNameForJsonDictionary.GetValueOrDefault(details.GetType(), details.GetType().Name);

            // The result is always a single-key object wrapping the details, for example
            // {"SomeName": {...}}.
            return JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { declarationTypeName, details }
            });
        }
    }
}
