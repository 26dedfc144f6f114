using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Linq;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.Converters
{
    /// <summary>
    /// Write-only converter for Newtonsoft.Json that flattens the structure by moving
    /// properties from DeclarationDetails to the root level.
    /// Does not modify property JSON keys - uses standard serialization for properties.
    /// </summary>
    /// <typeparam name="T">Type of the declaration details (must implement IDeclarationDetails)</typeparam>
    internal sealed class DeclarationDataConverter<T> : JsonConverter<IDeclarationData<T>>
        where T : class, IDeclarationDetails
    {
        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The JsonReader to read from.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of the object being read.</param>
        /// <param name="hasExistingValue">Indicates whether there is an existing value.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>The deserialized object (not supported).</returns>
        public override IDeclarationData<T> ReadJson(JsonReader reader, Type objectType, IDeclarationData<T> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes the JSON representation of the object with flattened structure.
        /// </summary>
        /// <param name="writer">The JsonWriter to write to.</param>
        /// <param name="value">The value to write.</param>
        /// <param name="serializer">The calling serializer.</param>
        public override void WriteJson(JsonWriter writer, IDeclarationData<T> value, JsonSerializer serializer)
        {
            writer.WriteStartObject();

            // The start token is already written, so a null value comes out as an object holding a
            // bare null with no property name before it, not as a JSON null.
            if (value is null)
            {
                writer.WriteNull();
                writer.WriteEndObject();
                return;
            }

            // The cast assumes the runtime type resolves to an object contract; a type with a
            // custom or array contract would throw InvalidCastException here.
            var contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(value.GetType());

            // Write the declaration-details (flattened properties from DeclarationDetails)
            if (value.DeclarationDetails != null)
            {
                // The key comes from the same mapping ToJson uses, falling back to the class name,
                // so both output paths name the details identically.
                var propertyKey = DeclarationsNameMapping.DeclarationNameForJsonDictionary.TryGetValue(value.DeclarationDetails.GetType(), out var mappedName)
                    ? mappedName
                    : value.DeclarationDetails.GetType().Name;
                writer.WritePropertyName(propertyKey);
                serializer.Serialize(writer, value.DeclarationDetails);
            }
            else
            {
                writer.WritePropertyName("DeclarationDetails");
                writer.WriteNull();
            }

            // Write all other properties (excluding DeclarationDetails which is handled above)
            foreach (var property in contract.Properties)
            {
                // Skipping DeclarationDetails by name prevents it being written twice, once under
                // its mapped key and once under its own name.
                if (property.PropertyName == nameof(IDeclarationData<T>.DeclarationDetails) || property.Ignored || !property.Readable)
                {
                    continue;
                }

                // GetValue is skipped when there is no value provider, and a null is then
                // serialized for that property.
                var propertyValue = property.ValueProvider?.GetValue(value);

                // Write property name and value
                writer.WritePropertyName(property.PropertyName!);
                // Values go through the serializer, so registered converters such as
                // DecimalToIntConverter still apply to the flattened properties.
                serializer.Serialize(writer, propertyValue);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Gets whether the object can be read (deserialized) from JSON. Always returns false.
        /// </summary>
        public override bool CanRead => false;
    }
}
