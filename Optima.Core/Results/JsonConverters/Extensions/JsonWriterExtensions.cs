/*
 * Writes a JSON property name after applying the options' naming policy when one is set, matching
 * how the result converters convert names on read, so "IsSuccess" becomes "isSuccess" under a
 * camel-case policy.
 */
using System.Text.Json;

namespace Optima.Results.JsonConverters.Extensions;

public static class JsonWriterExtensions
{
    public static void WritePropertyNameWithCasing(this Utf8JsonWriter writer, string propertyName, JsonSerializerOptions options)
    {
        if (options.PropertyNamingPolicy != null)
        {
            var convertedPropertyName = options.PropertyNamingPolicy.ConvertName(propertyName);
            writer.WritePropertyName(convertedPropertyName);
        }
        else
        {
            writer.WritePropertyName(propertyName);
        }
    }
}
