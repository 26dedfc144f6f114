/*
 * Picks a System.Text.Json converter for result objects: CanConvert accepts exactly PritenoResult
 * or a closed PritenoResult<T>, and CreateConverter returns the non-generic converter or builds a
 * generic one closed over the value type.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using PritenoResultSerialization;
using Priteno.Results;
using PritenoResultConverters;

namespace PritenoResultConverterFactories;

/// <summary>
/// Creates converters for <see cref="PritenoResult" /> and <see cref="PritenoResult{TValue}" /> objects.
/// </summary>
internal class PritenoResultJsonConverterFactory : JsonConverterFactory
{
    /// <summary>
    /// Matches PritenoResult and every closed PritenoResult&lt;T&gt;, not their subclasses.
    /// </summary>
    public override bool CanConvert(Type typeToConvert)
    {
        return typeToConvert == typeof(PritenoResult) ||
               typeToConvert.IsGenericType && typeToConvert.GetGenericTypeDefinition() == typeof(PritenoResult<>);
    }

    public override JsonConverter CreateConverter(Type type, JsonSerializerOptions options)
    {
        if (type == typeof(PritenoResult))
        {
            return new NonGenericPritenoResultJsonConverter();
        }

        // For PritenoResult<int> this is int, so the converter built below is
        // PritenoResultJsonConverter<int>.
        var valueType = type.GetGenericArguments()[0];
        var converterType = typeof(PritenoResultJsonConverter<>).MakeGenericType(valueType);

        // Reflection is needed because the value type is only known at run time; Activator calls
        // the converter's implicit parameterless constructor.
        return (JsonConverter) Activator.CreateInstance(converterType)!;
    }
}
