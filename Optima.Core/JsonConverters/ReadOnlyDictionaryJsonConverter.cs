using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace JsonConverters;

internal class ReadOnlyDictionaryJsonConverter : JsonConverter<IReadOnlyDictionary<string, object>>
{
    /// <summary>
    /// Only IReadOnlyDictionary&lt;string, object&gt; is taken: object values and the concrete
    /// Dictionary that Read asks for are left to the serializer's own converters.
    /// </summary>
    public override bool CanConvert(Type typeToConvert) =>
        typeToConvert == typeof(IReadOnlyDictionary<string, object>);

    /// <summary>
    /// Reads into a concrete Dictionary because an interface type cannot be instantiated directly.
    /// </summary>
    public override IReadOnlyDictionary<string, object> Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options
    ) =>
        JsonSerializer.Deserialize<Dictionary<string, object>>(ref reader, options);

    /// <summary>
    /// Writes each entry as a property, serializing each value with its runtime type.
    /// </summary>
    public override void Write(
        Utf8JsonWriter writer,
        IReadOnlyDictionary<string, object> value,
        JsonSerializerOptions options
    )
    {
        writer.WriteStartObject();
        foreach (var pair in value)
        {
            writer.WritePropertyName(options.DictionaryKeyPolicy?.ConvertName(pair.Key) ?? pair.Key);
            JsonSerializer.Serialize(writer, pair.Value, options);
        }
        writer.WriteEndObject();
    }
}
