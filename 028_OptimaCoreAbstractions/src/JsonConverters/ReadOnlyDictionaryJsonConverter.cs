using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace JsonConverters;

internal class ReadOnlyDictionaryJsonConverter : JsonConverter<IReadOnlyDictionary<string, object>>
{
    /// <summary>
    /// Any type that a Dictionary&lt;string, object&gt; can be assigned to is accepted, such as
    /// IReadOnlyDictionary or IDictionary.
    /// </summary>
    public override bool CanConvert(Type typeToConvert) =>
        typeToConvert.IsAssignableFrom(typeof(Dictionary<string, object>));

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
    /// Serializes with the runtime type of the value, then writes the text raw without validation
    /// (false).
    /// </summary>
    public override void Write(
        Utf8JsonWriter writer,
        IReadOnlyDictionary<string, object> value,
        JsonSerializerOptions options
    ) =>
        writer.WriteRawValue(JsonSerializer.Serialize(value, options), false);
}
