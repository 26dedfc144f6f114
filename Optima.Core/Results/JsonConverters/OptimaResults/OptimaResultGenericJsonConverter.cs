/*
 * Converts OptimaResult<TValue> to and from a JSON object with IsSuccess, Value and Messages
 * properties, whose names are passed through the serializer's naming policy. Write emits Value
 * only for a success. Read accepts the properties in any order and skips unknown ones.
 * ValidateData then checks that the collected fields fit together before the result is rebuilt
 * with Ok or Fail.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using Optima.Results.JsonConverters.Extensions;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.JsonConverters.OptimaResults
{
    internal class OptimaResultGenericJsonConverter<TValue> : JsonConverter<OptimaResult<TValue>>
    {
        /// <summary>
        /// IsSuccess comes first and Messages is always written, so a failure still carries its
        /// messages.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, OptimaResult<TValue> value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            writer.WritePropertyNameWithCasing(nameof(OptimaResult.IsSuccess), options);
            JsonSerializer.Serialize(writer, value.IsSuccess, options);
            
            if (value.IsSuccess) {
                writer.WritePropertyNameWithCasing(nameof(OptimaResult<TValue>.Value), options);
                JsonSerializer.Serialize(writer, value.Value, options);
            }

            writer.WritePropertyNameWithCasing(nameof(OptimaResult.Messages), options);
            JsonSerializer.Serialize(writer, value.Messages, options);
            
            writer.WriteEndObject();
        }

        /// <summary>
        /// The reader starts on the object's StartObject token. Each matched property is
        /// deserialized in place, which leaves the reader on the last token of that value, so the
        /// next Read lands on the following property name or the closing EndObject.
        /// </summary>
        public override OptimaResult<TValue> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            IOptimaResultMessage[]? messages = null;
            bool? isSuccess = null;
            // Held as object rather than TValue so that "no Value property seen" stays null even
            // when TValue is a value type, which ValidateData relies on.
            object? value = null;
            
            // Names are compared by exact string equality, so they must match the naming policy:
            // with JsonNamingPolicy.CamelCase the key sought is "isSuccess", and a key of
            // "IsSuccess" would be skipped as unknown.
            var propertyNameIsSuccess = options.PropertyNamingPolicy?.ConvertName(nameof(OptimaResult.IsSuccess)) ?? nameof(OptimaResult.IsSuccess);
            var propertyNameValue = options.PropertyNamingPolicy?.ConvertName(nameof(OptimaResult<TValue>.Value)) ?? nameof(OptimaResult<TValue>.Value);
            var propertyNameMessages = options.PropertyNamingPolicy?.ConvertName(nameof(OptimaResult.Messages)) ?? nameof(OptimaResult.Messages);
            
            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    break;
                }
                
                if (reader.TokenType != JsonTokenType.PropertyName)
                {
                    continue;
                }

                var propertyName = reader.GetString();
                if (propertyName == propertyNameIsSuccess)
                {
                    isSuccess = JsonSerializer.Deserialize<bool>(ref reader, options);
                }
                else if (propertyName == propertyNameValue)
                {
                    value = JsonSerializer.Deserialize<TValue>(ref reader, options);
                }
                else if (propertyName == propertyNameMessages)
                {
                    messages = JsonSerializer.Deserialize<IOptimaResultMessage[]>(ref reader, options);
                }
                else
                {
                    // Skip on a property name steps over that property's whole value, nested
                    // objects and arrays included.
                    reader.Skip();
                }
            }

            ValidateData(isSuccess, value, messages);

            // Null-forgiving operators are backed by ValidateData, which has already thrown if
            // isSuccess or messages is missing. The cast unboxes the stored value back to TValue.
            return isSuccess!.Value 
                ? OptimaResult<TValue>.Ok((TValue) value!, messages!) 
                : OptimaResult<TValue>.Fail(messages!);
        }
        
        /// <summary>
        /// Rejects input that lacks IsSuccess or Messages, a JSON null for Messages, a success
        /// whose Value is absent or null, and a failure that carries a Value. A success with a null
        /// Value is allowed only for Nullable&lt;T&gt;. For example,
        /// {"isSuccess":true,"messages":[]} passes for TValue = int? and yields Ok(null), but
        /// throws for TValue = string, because Nullable.GetUnderlyingType returns null for
        /// reference types.
        /// </summary>
        private void ValidateData(bool? isSuccess, object? value, [CanBeNull] IOptimaResultMessage[]? messages)
        {
            if (isSuccess.HasValue == false 
                || messages == null 
                || isSuccess == true && value == null && Nullable.GetUnderlyingType(typeof(TValue)) == null
                || isSuccess == false && value != null)
            {
                throw new SerializationException($"Error while deserializing optima result. One of parameters is missing. " +
                                                 $"IsSuccess = {isSuccess} Value = {value} Messages = {messages}");
            }
        }
    }
}
