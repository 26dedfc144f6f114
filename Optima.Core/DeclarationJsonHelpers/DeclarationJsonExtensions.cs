/*
 * Serializes declaration details as a JSON object with a single property, keyed by the mapped
 * declaration name; InputData hashes this text.
 */
using Newtonsoft.Json;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace DeclarationJsonHelpers
{
    internal static class DeclarationJsonExtensions
    {
        public static string ToNamedJson(this IDeclarationDetails freshDeclaration)
        {
            // An unmapped type is keyed by its class name, while a PitRDto yields {"PIT_R":
            // {...}}. Default serializer settings are used here, without the converters that
            // ToJson applies.
            string attachmentKindOfName = (DeclarationsNameMapping.DeclarationNameForJsonDictionary
                .GetValueOrDefault(
                    freshDeclaration.GetType(), freshDeclaration.GetType().Name));
            var json = JsonConvert.SerializeObject(new Dictionary<string, object> { { attachmentKindOfName, freshDeclaration } });
            return (json);
        }
    }
}
