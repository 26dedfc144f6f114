/*
 * Converts any ResultBase to and from a JSON object that holds only its errors list. Writing emits
 * just the Errors property; reading skips every other property and decides the status from the
 * errors alone, returning Result.Ok() when none were read and Result.Fail with the errors
 * otherwise. Because the status is not written, it is inferred again on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using Priteno.Results;
using Priteno.Results.Abstraction;
using Priteno.Results.JsonConverters.Extensions;
using Priteno.Results.Messages;
using Priteno.Results.Messages.Abstraction;

namespace ResultBaseSerialization;

/// <summary>
/// Serialize/Deserialize <see cref="ResultBase" /> or <see cref="Result{TValue}" /> object. <see cref="ResultBase.Errors" />
/// is only stored errors while deserialize all messages are convert on error such as depend on result status.
/// </summary>
internal class NonGenericResultJsonConverter : JsonConverter<ResultBase>
{
    /// <summary>
    /// True for ResultBase and every type derived from it, not only for exact matches.
    /// </summary>
    public override bool CanConvert(Type typeToConvert)
    {
        return typeof(ResultBase).IsAssignableFrom(typeToConvert);
    }

    public override ResultBase Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Starts empty so that an object with no errors property reads back as a success.
        var errors = new List<ErrorDto>();
        var errorsPropertyName = options.PropertyNamingPolicy?.ConvertName(nameof(Result.Errors))
                                 ?? nameof(Result.Errors);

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
                        errors = JsonSerializer.Deserialize<List<ErrorDto>>(ref reader, options)!;
                    else
                        reader.Skip();
                    break;
                }
            }
        }

        CreateObject:
        if (!errors.Any()) return Result.Ok();

        return Result.Fail(errors);
    }

    public override void Write(Utf8JsonWriter writer, ResultBase value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        writer.WritePropertyNameWithCasing(nameof(Result<object>.Errors), options);
        JsonSerializer.Serialize(writer, value.Errors, options);

        writer.WriteEndObject();
    }
}
