/*
 * Converts the non-generic result to and from JSON that holds only an Errors property, named
 * through the serializer's naming policy. Read rebuilds the result as Result.Ok when no errors
 * were read and as Result.Fail otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Optima.Results.Abstraction;
using Optima.Results.JsonConverters.Extensions;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.JsonConverters.Results
{
    internal class ResultJsonConverter : JsonConverter<ResultBase>
    {
        /// <summary>
        /// Accepts ResultBase and any type derived from it. Read, however, always builds a plain
        /// Result, whatever type was asked for.
        /// </summary>
        public override bool CanConvert(System.Type typeToConvert)
        {
            return typeof(ResultBase).IsAssignableFrom(typeToConvert);
        }

        public override ResultBase Read(ref Utf8JsonReader reader, System.Type typeToConvert,
            JsonSerializerOptions options)
        {
            // Starts empty, so an object with no Errors property, such as {}, reads as
            // Result.Ok().
            var errors = new List<ErrorDto>();

            var propertyName = options.PropertyNamingPolicy?.ConvertName(nameof(Result.Errors)) ??
                               nameof(Result.Errors);

            // Deserialize leaves the reader on the last token of the errors value, so the loop
            // resumes at the next property name or at the end of the object.
            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    break;
                }

                // Only the Errors property is read; any other property's value is skipped whole.
                if (reader.TokenType == JsonTokenType.PropertyName && reader.GetString() == propertyName)
                {
                    errors = JsonSerializer.Deserialize<List<ErrorDto>>(ref reader, options);
                }
                else if (reader.TokenType == JsonTokenType.PropertyName)
                {
                    reader.Skip();
                }
            }

            if (errors.Any() == false)
            {
                return Result.Ok();
            }

            return Result.Fail(errors);
        }

        /// <summary>
        /// Only Errors is written, even for a derived result that has other members, so a Value on
        /// such a result is not serialized here.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, ResultBase value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            writer.WritePropertyNameWithCasing(nameof(Result.Errors), options);

            JsonSerializer.Serialize(writer, value.Errors, options);

            writer.WriteEndObject();
        }
    }
}
