/*
 * Maps declaration detail types to the property names used when they are written into JSON, and
 * models the filler's name and birth date for serialization. InputData reads the map when it
 * places attachments, and ToNamedJson reads it when it wraps details; a type not in the map falls
 * back to its class name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Newtonsoft.Json;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.PitRAttachment;
using DeclarationDetailsRuntime;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;

public static class DeclarationsNameMapping
{
    private static readonly string PIT_11 = "Deklaracja_PIT11";
    private static readonly string PIT_R = "PIT_R";
    public static readonly ImmutableDictionary<Type, string> DeclarationNameForJsonDictionary =
        new Dictionary<Type, string>
        {
            { typeof(DeclarationDetailsRecord), PIT_11 },
            { typeof(PitRDto), PIT_R },
        }
            .ToImmutableDictionary();
}

public class FillerData
{
    [JsonIgnore]
    public DateTime? BirthDate { get; set; }

    [JsonProperty("Nazwisko")]
    public string LastName { get; set; } = string.Empty;
    [JsonProperty("Imie")]
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// A null BirthDate serializes as an empty string; otherwise the date is written as
    /// year-month-day, so 5 March 1980 gives 1980-03-05. The raw DateTime is ignored.
    /// </summary>
    [JsonProperty("Data_ur")]
    public string BirthDateString => BirthDate?.ToString("yyyy-MM-dd") ?? string.Empty;
}
