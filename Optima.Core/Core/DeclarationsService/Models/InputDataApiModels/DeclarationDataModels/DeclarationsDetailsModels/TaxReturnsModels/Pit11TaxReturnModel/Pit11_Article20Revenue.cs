/*
 * Data shapes for PIT-11 revenue figures and social contributions, serialized under the fixed JSON
 * names given in the attributes.
 */
using Newtonsoft.Json;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

/// <summary>
/// Each nested revenue object is created on construction, so all four are present and written out
/// even when no amounts were set.
/// </summary>
public class Article20Revenue
{
    [JsonProperty("Przychod2")]
    public RevenueTypeWithBase Revenue2 { get; set; } = new();

    [JsonProperty("Przychod3")]
    public RevenueTypeWithBase Revenue3 { get; set; } = new();

    [JsonProperty("Przychod4")]
    public RevenueTypeWithBase Revenue4 { get; set; } = new();

    [JsonProperty("Wynagrodzenie_zbiory")]
    public RevenueBase HarvestRevenue { get; set; } = new();
}

public class RevenueDetail
{
    [JsonProperty("Rodzaj_przychodu")]
    public string RevenueType { get; set; } = string.Empty;

    [JsonProperty("Przychod")]
    public decimal Revenue { get; set; }
}

/// <summary>
/// Decimal members default to zero, so contributions that are never set still appear in the JSON
/// with a value of 0 rather than being left out.
/// </summary>
public class Contributions
{
    [JsonProperty("Spoleczne_art26_odl")]
    public decimal SocialContributionsOdl { get; set; }

    [JsonProperty("Spoleczne_art26")]
    public decimal SocialContributions { get; set; }

    [JsonProperty("Spoleczne_zwPIT")]
    public decimal SocialContributionsExemptPIT { get; set; }
}
