/*
 * Write-only Json.NET converter for IDeclarationData that renames the details property. The
 * details object is written first, under a name from DeclarationsNameMapping or else its runtime
 * type name. Every other readable, non-ignored property from the resolved contract then follows
 * under its usual name. Reading is turned off through CanRead, and ReadJson throws.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;

namespace DeclarationDataJsonConverters;

internal sealed class DeclarationDataJsonConverter<TDetails> : JsonConverter<IDeclarationData<TDetails>> where TDetails : class, IDeclarationDetails
{
    public override IDeclarationData<TDetails> ReadJson(JsonReader reader, Type objectType, IDeclarationData<TDetails>? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }

    public override void WriteJson(JsonWriter writer, IDeclarationData<TDetails>? value, JsonSerializer serializer)
    {
        writer.WriteStartObject();

        if (value == null)
        {
            // Write `null` if the object itself is null
            writer.WriteNull();
            writer.WriteEndObject();
            return;
        }

        // The cast requires the runtime type to resolve to an object contract, and any other
        // contract kind throws InvalidCastException here.
        var contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(value.GetType());

        // Null details keep the plain name DeclarationDetails instead of a mapped one.
        if (value.DeclarationDetails == null)
        {
            writer.WritePropertyName("DeclarationDetails");
            writer.WriteNull();
        }
        else
        {
            string declarationPropertyName = DeclarationsNameMapping.DeclarationNameForJsonDictionary.TryGetValue(value.DeclarationDetails.GetType(), out var name)
                ? name
                : value.DeclarationDetails.GetType().Name;

            writer.WritePropertyName(declarationPropertyName);
            serializer.Serialize(writer, value.DeclarationDetails);
        }


        foreach (var property in contract.Properties)
        {
            // Skips the details property by name because it was already written above under its
            // mapped name, and without this check it would appear twice.
            if (property.PropertyName == nameof(IDeclarationData<TDetails>.DeclarationDetails)) continue;
            if (property.Ignored || !property.Readable) continue;

            var propertyValue = property.ValueProvider?.GetValue(value);
            writer.WritePropertyName(property.PropertyName);
            serializer.Serialize(writer, propertyValue);
        }

        writer.WriteEndObject();
    }

    public override bool CanRead => false;
}
