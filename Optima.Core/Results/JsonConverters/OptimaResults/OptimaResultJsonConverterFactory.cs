/*
 * Supplies the serializer with the converter for the non-generic OptimaResult and for every closed
 * OptimaResult<T>. For a generic type it builds the matching OptimaResultGenericJsonConverter
 * through reflection, so one registration covers every T.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Optima.Results.JsonConverters.OptimaResults
{
    internal class OptimaResultJsonConverterFactory : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert)
        {
            return typeToConvert == typeof(OptimaResult) || 
                   typeToConvert.IsGenericType && typeToConvert.GetGenericTypeDefinition() == typeof(OptimaResult<>);
        }

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
        {
            if (typeToConvert == typeof(OptimaResult))
            {
                return new OptimaResultJsonConverter();
            }
            
            // For OptimaResult<string>, the argument is string and the instance created is
            // OptimaResultGenericJsonConverter<string>. Its parameterless constructor is what
            // Activator.CreateInstance calls.
            var genericType = typeToConvert.GetGenericArguments()[0];
            return (JsonConverter)Activator.CreateInstance(
                typeof(OptimaResultGenericJsonConverter<>).MakeGenericType(genericType))!;
        }
    }    
}
