/*
 * Turns a non-generic OptimaResult into a JSON object with two properties and back again. Write
 * emits the names through WritePropertyNameWithCasing, and Read rebuilds the same names from the
 * options' naming policy so the two sides match. Read collects IsSuccess and Messages in one pass
 * over the object, hands them to ValidateData, and only then calls Ok or Fail.
 */
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;
using JetBrains.Annotations;
using Optima.Results.JsonConverters.Extensions;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.JsonConverters.OptimaResults
{
    /// <summary>
    /// Non-generic outcome: only IsSuccess and Messages are written and both are required on read.
    /// </summary>
    internal class OptimaResultJsonConverter : JsonConverter<OptimaResult>
    {
        public override void Write(Utf8JsonWriter writer, OptimaResult value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            // IsSuccess is written first, but Read accepts the two properties in any order.
            writer.WritePropertyNameWithCasing(nameof(OptimaResult.IsSuccess), options);
            JsonSerializer.Serialize(writer, value.IsSuccess, options);

            writer.WritePropertyNameWithCasing(nameof(OptimaResult.Messages), options);
            JsonSerializer.Serialize(writer, value.Messages, options);

            writer.WriteEndObject();
        }

        public override OptimaResult Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
        {
            IOptimaResultMessage[]? messages = null;
            bool? isSuccess = null;

            // With a camel-case policy these become "isSuccess" and "messages"; with no policy the
            // C# names are used unchanged.
            var propertyNameIsSuccess = options.PropertyNamingPolicy?.ConvertName(nameof(OptimaResult.IsSuccess)) ?? nameof(OptimaResult.IsSuccess);
            var propertyNameMessages = options.PropertyNamingPolicy?.ConvertName(nameof(OptimaResult.Messages)) ?? nameof(OptimaResult.Messages);
            
            // Deserialize and Skip each consume a whole property value, so the first EndObject met
            // here closes this object, not a nested one.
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
                // Comparison is exact and case-sensitive against the policy-converted name.
                if (propertyName == propertyNameIsSuccess)
                {
                    // If a property appears twice, the later value overwrites the earlier one.
                    isSuccess = JsonSerializer.Deserialize<bool>(ref reader, options);
                }
                else if (propertyName == propertyNameMessages)
                {
                    messages = JsonSerializer.Deserialize<IOptimaResultMessage[]>(ref reader, options);
                }
                else
                {
                    // Skip consumes the value of an unknown property, including any nested object
                    // or array.
                    reader.Skip();
                }
            }

            // Both properties are required; an empty Messages array is allowed but a missing or
            // null one is not.
            ValidateData(isSuccess, messages);

            // Reaching this line implies isSuccess has a value and messages is non-null, as
            // ValidateData throws otherwise.
            return isSuccess!.Value
                ? OptimaResult.Ok(messages)
                : OptimaResult.Fail(messages!);
        }

        /// <summary>
        /// Example: {"isSuccess":true} with no messages, or with "messages":null, throws.
        /// </summary>
        private void ValidateData(bool? isSuccess, [CanBeNull] IOptimaResultMessage[]? messages)
        {
            if (isSuccess.HasValue == false || messages == null)
            {
                throw new SerializationException($"Error while deserializing optima result. One of parameters is missing. " +
                                                 $"IsSuccess = {isSuccess} Messages = {messages}");
            }
        }
    }
}
