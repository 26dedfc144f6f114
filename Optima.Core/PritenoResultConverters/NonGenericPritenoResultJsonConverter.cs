/*
 * Writes a PritenoResult as a JSON object holding its success flag and its messages, and reads
 * such an object back into PritenoResult.Ok or PritenoResult.Fail. Property names on both sides go
 * through the options' naming policy, so a result written with one set of options reads back with
 * the same options. Reading throws a SerializationException when either property is absent.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using Priteno.Results;
using Priteno.Results.JsonConverters.Extensions;
using Priteno.Results.Messages.Abstraction;

namespace PritenoResultConverters;

/// <summary>
/// Serialize/Deserialize <see cref="PritenoResult" /> object. While deserializing, an exception is thrown
/// if the status or the messages are missing.
/// </summary>
internal class NonGenericPritenoResultJsonConverter : JsonConverter<PritenoResult>
{
    public override void Write(
        Utf8JsonWriter writer, PritenoResult value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        // With a camel-case naming policy these two names come out as "isSuccess" and "messages".
        writer.WritePropertyNameWithCasing(nameof(PritenoResult.IsSuccess), options);
        JsonSerializer.Serialize(writer, value.IsSuccess, options);

        writer.WritePropertyNameWithCasing(nameof(PritenoResult.Messages), options);
        JsonSerializer.Serialize(writer, value.Messages, options);

        writer.WriteEndObject();
    }

    public override PritenoResult Read(ref Utf8JsonReader reader, Type typeToConvert,
        JsonSerializerOptions options)
    {
        IPritenoResultMessage[]? messages = null;
        bool? isSuccess = null;

        // Names are converted here the same way the writer converts them, so the lookups below
        // match what Write produced; the comparison is exact, case-sensitive string equality.
        var isSuccessPropertyName = options.PropertyNamingPolicy?.ConvertName(nameof(PritenoResult.IsSuccess))
                                    ?? nameof(PritenoResult.IsSuccess);
        var messagesPropertyName = options.PropertyNamingPolicy?.ConvertName(nameof(PritenoResult.Messages))
                                   ?? nameof(PritenoResult.Messages);

        // The reader starts on the object's StartObject token, and the loop stops at the first
        // EndObject it meets.
        while (reader.Read() && reader.TokenType != JsonTokenType.EndObject)
        {
            if (reader.TokenType != JsonTokenType.PropertyName)
                continue;

            var propertyName = reader.GetString();
            // Deserialize moves the reader from the property name onto its value and consumes that
            // value.
            if (propertyName == isSuccessPropertyName)
                isSuccess = JsonSerializer.Deserialize<bool>(ref reader, options);
            else if (propertyName == messagesPropertyName)
                messages = JsonSerializer.Deserialize<IPritenoResultMessage[]>(ref reader, options);
        }

        // Runs before the null-forgiving dereferences below, so they only ever see assigned
        // values.
        ValidateDeserializedValues(isSuccess, messages);

        return isSuccess!.Value
            ? PritenoResult.Ok(messages!)
            : PritenoResult.Fail(messages!);
    }

    /// <summary>
    /// Throws when isSuccess or messages was never assigned; an empty messages array still passes.
    /// </summary>
    private void ValidateDeserializedValues(bool? isSuccess,
        [CanBeNull] IPritenoResultMessage[]? messages)
    {
        if (isSuccess == null || messages == null)
#pragma warning disable CA2229
            throw new
                    SerializationException($"Error while deserializing priteno result. One of parameters is missing. IsSuccess = {isSuccess} Messages = {messages}");
#pragma warning restore CA2229
    }
}
