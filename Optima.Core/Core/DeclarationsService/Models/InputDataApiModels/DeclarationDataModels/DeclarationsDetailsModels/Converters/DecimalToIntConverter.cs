using Newtonsoft.Json;
using System;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.Converters
{
    /// <summary>
    /// Converter for Newtonsoft.Json that converts decimal values to integers without decimal points.
    /// For example: 5449.00 becomes 5449, 8475.80 is written as a decimal
    /// </summary>
    internal sealed class DecimalToIntConverter : JsonConverter
    {
        /// <summary>
        /// Determines whether this converter can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>True if the type is decimal; otherwise, false.</returns>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(decimal);
        }

        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer">The JsonWriter to write to.</param>
        /// <param name="value">The decimal value to write.</param>
        /// <param name="serializer">The calling serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is decimal decimalValue)
            {
                // Check if the decimal has no fractional part (e.g., 5449.00)
                if (decimal.Truncate(decimalValue) == decimalValue)
                {
                    // Write as integer
                    writer.WriteValue((int)decimalValue);
                }
                else
                {
                    // Write as decimal with decimal point (e.g., 8475.80)
                    writer.WriteValue(decimalValue);
                }
            }
            else
            {
                // Only decimals reach this method, because CanConvert accepts nothing else.
                throw new JsonSerializationException($"Unexpected value type: {value?.GetType()}");
            }
        }

        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The JsonReader to read from.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of the object being read.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>The decimal value.</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Integer || reader.TokenType == JsonToken.Float)
            {
                if (objectType == typeof(decimal))
                {
                    return Convert.ToDecimal(reader.Value);
                }

                // This double branch can only run when the converter is applied directly to a
                // double property, since CanConvert admits only decimal.
                if (objectType == typeof(double))
                {
                    return Convert.ToDouble(reader.Value);
                }
            }

            // Null tokens land here as well, so a nullable decimal field holding null fails to
            // deserialize through this converter.
            throw new JsonSerializationException($"Unexpected token {reader.TokenType} when parsing {objectType}");
        }
    }
}
