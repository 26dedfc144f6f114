/*
 * Writes a PritenoResult<TValue> as a JSON object with its success flag, its value only on
 * success, and its messages, and reads such an object back. Property names follow the options'
 * naming policy on both sides. Reading collects whichever of the three properties appear, then
 * validates them as a set: status and messages must be present, a success must carry a value
 * unless TValue is a Nullable<T>, and a failure must carry none. Only after that check is
 * PritenoResult<TValue>.Ok or Fail called.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using Priteno.Results;
using Priteno.Results.JsonConverters.Extensions;
using Priteno.Results.Messages.Abstraction;

namespace PritenoResultSerialization;

/// <summary>
/// Serialize/Deserialize <see cref="PritenoResult{TValue}" /> object. <see cref="PritenoResult{T}.Messages" />
/// keeps all messages. While deserializing, an exception is thrown if a property is missing
/// or the value does not match the result status.
/// </summary>
/// <typeparam name="TValue">Result value type</typeparam>
internal class PritenoResultJsonConverter<TValue> : JsonConverter<PritenoResult<TValue>>
{
    public override void Write(
        Utf8JsonWriter writer, PritenoResult<TValue> value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        writer.WritePropertyNameWithCasing(nameof(PritenoResult.IsSuccess), options);
        JsonSerializer.Serialize(writer, value.IsSuccess, options);

        // A failed result gets no Value property, which matches the read-side rule that a failure
        // carries no value.
        if (value.IsSuccess)
        {
            writer.WritePropertyNameWithCasing(nameof(PritenoResult<TValue>.Value), options);
            JsonSerializer.Serialize(writer, value.Value, options);
        }

        writer.WritePropertyNameWithCasing(nameof(PritenoResult.Messages), options);
        JsonSerializer.Serialize(writer, value.Messages, options);

        writer.WriteEndObject();
    }

    public override PritenoResult<TValue> Read(ref Utf8JsonReader reader, Type typeToConvert,
        JsonSerializerOptions options)
    {
        IPritenoResultMessage[]? messages = null;
        bool? isSuccess = null;
        // Held as object so the validator can test for a missing or null value without knowing
        // TValue.
        object? value = null;

        var isSuccessPropertyName = options.PropertyNamingPolicy?.ConvertName(nameof(PritenoResult.IsSuccess))
                                    ?? nameof(PritenoResult.IsSuccess);
        var valuePropertyName = options.PropertyNamingPolicy?.ConvertName(nameof(PritenoResult<TValue>.Value))
                                ?? nameof(PritenoResult<TValue>.Value);
        var messagesPropertyName = options.PropertyNamingPolicy?.ConvertName(nameof(PritenoResult.Messages))
                                   ?? nameof(PritenoResult.Messages);


        // Loops until the first EndObject, then jumps to the validation and construction steps at
        // CreateObject.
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
                    if (propertyName == isSuccessPropertyName)
                        isSuccess = JsonSerializer.Deserialize<bool>(ref reader, options);

                    // ReSharper disable once ConditionIsAlwaysTrueOrFalseAccordingToNullableAPIContract
                    else if (propertyName == valuePropertyName)
                        value = JsonSerializer.Deserialize<TValue>(ref reader, options);
                    // ReSharper disable once ConditionIsAlwaysTrueOrFalseAccordingToNullableAPIContract
                    else if (propertyName == messagesPropertyName)
                        messages = JsonSerializer.Deserialize<IPritenoResultMessage[]>(ref reader, options);
                    break;
                }
            }
        }

        CreateObject:
        ValidateDeserializedValues(isSuccess, value, messages);

        // The cast turns a null read for a Nullable<T> TValue into a null TValue; on failure the
        // value is not passed at all.
        return isSuccess!.Value
            ? PritenoResult<TValue>.Ok((TValue) value!, messages)
            : PritenoResult<TValue>.Fail(messages!);
    }


    /// <summary>
    /// Examples: isSuccess true with no value throws for TValue string but passes for int?, because
    /// Nullable.GetUnderlyingType(typeof(int?)) is int; isSuccess false with a value of 5 throws;
    /// any case with isSuccess or messages absent throws.
    /// </summary>
    private void ValidateDeserializedValues(bool? isSuccess, object? value,
        [CanBeNull] IPritenoResultMessage[]? messages)
    {
        if (isSuccess == null || messages == null ||
            isSuccess == true && value == null && Nullable.GetUnderlyingType(typeof(TValue)) == null ||
            isSuccess == false && value != null)
#pragma warning disable CA2229
            throw new
                    SerializationException($"Error while deserializing priteno result. One of parameters is missing. IsSuccess = {isSuccess} Value = {value} Messages = {messages}");
#pragma warning restore CA2229
    }
}
