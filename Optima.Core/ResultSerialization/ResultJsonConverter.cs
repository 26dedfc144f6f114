/*
 * Writes a Result<TValue> as a JSON object with its value, present only on success, and its
 * errors, and reads it back with the status inferred from the errors. Property names follow the
 * options' naming policy on both sides, and unknown properties are skipped whole. If any error was
 * read, the result is Result<TValue>.Fail and any value read is dropped; otherwise it is Result.Ok
 * with the value read, or default(TValue) when no Value property appeared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Priteno.Results;
using Priteno.Results.JsonConverters.Extensions;
using Priteno.Results.Messages;
using Priteno.Results.Messages.Abstraction;

namespace ResultSerialization;

/// <summary>
/// Serialize/Deserialize <see cref="Result{TValue}" /> object. <see cref="Result{TValue}.Errors" />
/// is only stored errors while deserialize all messages are convert on error such as depend on result status.
/// </summary>
/// <typeparam name="TValue">Result value type</typeparam>
internal class ResultJsonConverter<TValue> : JsonConverter<Result<TValue>>
{
    public override bool CanConvert(Type typeToConvert)
    {
        // True for Result<TValue> itself and for any of its base types or interfaces, since the
        // check runs from the requested type toward Result<TValue>.
        return typeToConvert.IsAssignableFrom(typeof(Result<TValue>));
    }

    public override Result<TValue> Read(
        ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var errors = new List<ErrorDto>();
        // Stays default(TValue), for example 0 for int or null for a reference type, when the JSON
        // has no Value property.
        TValue value = default;

        var errorsPropertyName = options.PropertyNamingPolicy?.ConvertName(nameof(Result.Errors))
                                 ?? nameof(Result.Errors);
        var valuePropertyName = options.PropertyNamingPolicy?.ConvertName(nameof(Result<TValue>.Value))
                                ?? nameof(Result<TValue>.Value);


        while (reader.Read())
        {
            // ReSharper disable once SwitchStatementMissingSomeEnumCasesNoDefault
            switch (reader.TokenType)
            {
                case JsonTokenType.EndObject:
                    goto CreateObject;
                case JsonTokenType.PropertyName:
                {
                    var propertyName = reader.GetString();
                    // ReSharper disable once ConditionIsAlwaysTrueOrFalseAccordingToNullableAPIContract
                    if (propertyName == errorsPropertyName)
                        errors = JsonSerializer.Deserialize<List<ErrorDto>>(ref reader, options);
                    // ReSharper disable once ConditionIsAlwaysTrueOrFalseAccordingToNullableAPIContract
                    else if (propertyName == valuePropertyName)
                        value = JsonSerializer.Deserialize<TValue>(ref reader, options);
                    else
                        reader.Skip();
                    break;
                }
            }
        }

        // Example: an object with Value 3 and an empty Errors array reads as Ok(3); the same
        // object with one error in Errors reads as a failure holding that error, and the 3 is
        // dropped.
        CreateObject:
        if (!errors.Any()) return Result.Ok(value);
        return Result<TValue>.Fail(errors);
    }


    public override void Write(Utf8JsonWriter writer, Result<TValue> value,
        JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        // No IsSuccess property is written; a reader tells a success only by the Errors array
        // being empty.
        if (value.IsSuccess)
        {
            writer.WritePropertyNameWithCasing(nameof(Result<TValue>.Value), options);
            JsonSerializer.Serialize(writer, value.Value, options);
        }

        writer.WritePropertyNameWithCasing(nameof(Result.Errors), options);
        JsonSerializer.Serialize(writer, value.Errors, options);

        writer.WriteEndObject();
    }
}
