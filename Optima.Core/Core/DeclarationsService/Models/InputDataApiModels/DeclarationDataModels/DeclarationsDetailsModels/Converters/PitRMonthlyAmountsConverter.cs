/*
 * Json.NET converter that stores the monthly list of PitRMonthlyAmounts as a JSON object keyed by
 * the twelve short names in monthNames, with list position i matching key i. Writing walks the
 * list by index. Reading looks up each key in array order and rebuilds a list that always has
 * twelve entries.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels;
using CC = Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.PitRAttachment.PitRMonthlyAmounts;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.Converters;

public class PitRMonthlyAmountsConverter : JsonConverter
{
    private static readonly string[] monthNames = new[]
    {
        "sty", "lut", "mar", "kwi", "maj", "cze", "lip", "sie", "wrz", "paz", "lis", "gru"
    };

    // Serializowanie
    // List<PitRMonthlyAmounts> → <string, PitRMonthlyAmounts>
    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        if (value is List<CC> list)
        {
            writer.WriteStartObject();
            for (int i = 0; i < list.Count; i++)
            {
                // Items past the twelfth are dropped without error, so a list of 14 yields an
                // object with 12 properties.
                if (i < monthNames.Length)
                {
                    writer.WritePropertyName(monthNames[i]);
                    serializer.Serialize(writer, list[i]);
                }
            }
            writer.WriteEndObject();
        }
        else
        {
            throw new JsonSerializationException("Expected a List<PitRMonthlyAmounts>.");
        }
    }

    // Deserializowanie
    // <string, PitRMonthlyAmounts> → List<PitRMonthlyAmounts>
    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        // The reader must be on the object's opening token, so a JSON null here throws instead of
        // giving a null list.
        if (reader.TokenType != JsonToken.StartObject)
        {
            throw new JsonSerializationException("Expected a JSON object.");
        }

        var dict = serializer.Deserialize<Dictionary<string, CC>>(reader);
        var list = new List<CC>();

        // Keys not in monthNames are ignored, and each missing key becomes a new empty entry, so
        // {"mar": x} reads back as twelve items with x at index 2.
        for (int i = 0; i < monthNames.Length; i++)
        {
            if (dict != null && dict.TryGetValue(monthNames[i], out var item))
            {
                list.Add(item);
            }
            else
            {
                list.Add(new CC());
            }
        }

        return list;
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(List<CC>);
    }
}
