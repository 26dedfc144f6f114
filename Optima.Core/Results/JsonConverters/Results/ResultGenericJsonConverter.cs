/*
 * Converts Result<TValue> to and from a JSON object with Errors and Value properties, named
 * through the serializer's naming policy. No success flag is stored. Write leaves out Value for a
 * failure, and Read decides success or failure solely by whether any errors were read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Optima.Results.JsonConverters.Extensions;
using Optima.Results.Messages;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.JsonConverters.Results
{
    internal class ResultGenericJsonConverter<TValue> : JsonConverter<Result<TValue>>
    {
        /// <summary>
        /// True when a Result&lt;TValue&gt; can be assigned to the requested type, which covers
        /// Result&lt;TValue&gt; itself and the types it derives from or implements.
        /// </summary>
        public override bool CanConvert(System.Type typeToConvert)
        {
            return typeToConvert.IsAssignableFrom(typeof(Result<TValue>));
        }
        
        public override Result<TValue> Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
        {
            // Starts as an empty list, so JSON without an Errors property reads as a success.
            var errors = new List<ErrorDto>();
            // If Value is absent, this default is what a success is built with.
            TValue? value = default;

            var propertyNameErrors = options.PropertyNamingPolicy?.ConvertName(nameof(Result.Errors)) ?? nameof(Result.Errors);
            var propertyNameValue = options.PropertyNamingPolicy?.ConvertName(nameof(Result<TValue>.Value)) ?? nameof(Result<TValue>.Value);
            
            while (reader.Read())
            {
                if (reader.TokenType == JsonTokenType.EndObject)
                {
                    break;
                }
                
                if (reader.TokenType == JsonTokenType.PropertyName)
                {
                    // The value of a property that is unrecognized is skipped whole.
                    var propertyName = reader.GetString();
                    if (propertyName == propertyNameErrors)
                    {
                        errors = JsonSerializer.Deserialize<List<ErrorDto>>(ref reader, options);
                    }
                    else if (propertyName == propertyNameValue)
                    {
                        value = JsonSerializer.Deserialize<TValue>(ref reader, options);
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
            }
            
            // For example, {"errors":[]} with TValue = int gives Ok(0), because the missing Value
            // leaves the default. {"value":5,"errors":[{…}]} gives a failure, and its Value is
            // dropped.
            if (errors.Any() == false)           
            {
                return Result.Ok(value!);
            }
            
            return Result<TValue>.Fail(errors);
        }

        /// <summary>
        /// Value is written only when IsSuccess. Errors is always written, so Read can tell success
        /// from failure by that list alone.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, Result<TValue> value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            
            if (value.IsSuccess)
            {
                writer.WritePropertyNameWithCasing(nameof(Result<TValue>.Value), options);
                JsonSerializer.Serialize(writer, value.Value!, options);
            }
            
            writer.WritePropertyNameWithCasing(nameof(Result.Errors), options);
            JsonSerializer.Serialize(writer, value.Errors, options);
            
            writer.WriteEndObject();
        }
    }
}
