/*
 * Routes the non-generic Result to ResultJsonConverter and each closed Result<T> to a
 * ResultGenericJsonConverter<T> built through reflection. Other types, including unrelated generic
 * types, are refused by CanConvert.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Optima.Results.JsonConverters.Results
{
    internal class ResultJsonConverterFactory: JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert)
        {
            return typeToConvert == typeof(Result) || 
                   typeToConvert.IsGenericType && typeToConvert.GetGenericTypeDefinition() == typeof(Result<>);
        }

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
        {
            if (typeToConvert == typeof(Result))
            {
                return new ResultJsonConverter();
            }
            
            // For Result<int>, the argument is int and the instance created is
            // ResultGenericJsonConverter<int>, through its parameterless constructor.
            var genericType = typeToConvert.GetGenericArguments()[0];
            return (JsonConverter)Activator.CreateInstance(
                typeof(ResultGenericJsonConverter<>).MakeGenericType(genericType))!;
        }
    }
}
