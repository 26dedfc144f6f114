using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Priteno.Results;
using ResultBaseSerialization;
using ResultSerialization;

namespace ResultConverterFactories;

/// <summary>
/// Serialize/Deserialize <see cref="Result{TValue}" /> object. <see cref="Result{TValue}.Errors" />
/// is only stored errors while deserialize all messages are convert on error such as depend on result status.
/// </summary>
internal class ResultJsonConverterFactory : JsonConverterFactory
{
    /// <summary>
    /// Accepts Result and any closed Result&lt;T&gt;; other types are left to other converters.
    /// </summary>
    public override bool CanConvert(Type typeToConvert)
    {
        return typeToConvert == typeof(Result) ||
               typeToConvert.IsGenericType && typeToConvert.GetGenericTypeDefinition() == typeof(Result<>);
    }

    /// <summary>
    /// The non-generic type gets a fixed converter; for Result&lt;T&gt; one is built by reflection
    /// for that T.
    /// </summary>
    public override JsonConverter CreateConverter(Type type, JsonSerializerOptions options)
    {
        if (type == typeof(Result))
        {
            return new NonGenericResultJsonConverter();
        }

        var valueType = type.GetGenericArguments()[0];
        var converterType = typeof(ResultJsonConverter<>).MakeGenericType(valueType);

        // Activator needs the converter's parameterless constructor.
        return (JsonConverter) Activator.CreateInstance(converterType)!;
    }
}
