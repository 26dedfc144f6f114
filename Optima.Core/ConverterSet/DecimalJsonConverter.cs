/*
 * Serializes decimal values for Json.NET so that whole numbers are written without a fractional
 * part, and reads numeric tokens back as decimal or double. WriteJson chooses between long,
 * BigInteger and decimal output. ReadJson accepts only Integer and Float tokens.
 */
using System;
using System.Numerics;
using Newtonsoft.Json;

namespace ConverterSet;

internal sealed class DecimalJsonConverter : JsonConverter
{
    public override bool CanConvert(Type objectType) => objectType == typeof(decimal);

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        if (value is decimal decimalValue)
        {
            // Decimal equality ignores scale, so 5.00m passes this test and is written as 5, while
            // 2.5m goes to the decimal branch and keeps its fraction.
            if (Decimal.Truncate(decimalValue) == decimalValue)
            {
                // Whole values outside the Int64 range, such as 1e20m, are written as a BigInteger.
                if (decimalValue >= long.MinValue && decimalValue <= long.MaxValue)
                {
                    writer.WriteValue((long)decimalValue);
                }
                else
                {
                    writer.WriteValue(new BigInteger(decimalValue));
                }
            }
            else
            {
                writer.WriteValue(decimalValue);
            }
        }
        else
        {
            throw new JsonSerializationException($"Unexpected value type: {value?.GetType()}");
        }
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        // Any other token, including Null or String, falls through to the exception below, as does
        // an objectType other than decimal or double.
        if (reader.TokenType == JsonToken.Integer || reader.TokenType == JsonToken.Float)
        {
            if (objectType == typeof(decimal))
            {
                return Convert.ToDecimal(reader.Value);
            }
            else if (objectType == typeof(double))
            {
                return Convert.ToDouble(reader.Value);
            }
        }
        throw new JsonSerializationException($"Unexpected token {reader.TokenType} when parsing {objectType}");
    }
}
