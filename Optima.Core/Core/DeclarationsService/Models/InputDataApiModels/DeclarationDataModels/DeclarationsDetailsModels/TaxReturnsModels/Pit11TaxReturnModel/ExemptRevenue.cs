/*
 * Holds the exempt-revenue part of a PIT-11 return as plain data objects that Newtonsoft.Json
 * serializes under Polish-named keys, which are set by JsonProperty attributes. ExemptRevenue is
 * the root and owns three nested objects. Each nested object is created with the parent, so a
 * freshly built instance writes them as empty objects rather than null.
 */
using Newtonsoft.Json;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

public class ExemptRevenue
{
    [JsonProperty("Skladki_czlonkowskie")]
    public decimal MembershipFees { get; set; }

    [JsonProperty("Skladki_zdrowotne")]
    public decimal HealthContributions { get; set; }

    /// <summary>
    /// Starts at 2 rather than 0, so an instance whose JSON lacks this key still carries 2 when it
    /// is serialized.
    /// </summary>
    [JsonProperty("PIT_11_PITR")]
    public int PitRStatus { get; set; } = 2;

    [JsonProperty("Stypendium")]
    public decimal Scholarship { get; set; }

    [JsonProperty("Zagraniczne")]
    public decimal ForeignIncome { get; set; }

    [JsonProperty("Bezzwrotna_pomoc")]
    public decimal NonRefundableAid { get; set; }

    /// <summary>
    /// Initialized here so callers can set nested amounts without a null check, unless incoming
    /// JSON explicitly sets the key to null.
    /// </summary>
    [JsonProperty("Art21_ust1_pkt148")]
    public Art21Pt148 Art21Pt148 { get; set; } = new();

    [JsonProperty("Art21_ust1_pkt152_154")]
    public Art21Pts152To154 Art21Pts152To154 { get; set; } = new();

    [JsonProperty("Rodzaj_przychodu_zwolnionego")]
    public ExemptRevenueType ExemptRevenueType { get; set; } = new();
}

/// <summary>
/// Uses the same JSON keys as Art21Pts152To154, but only this class has the Praktyki_staze amount,
/// so the two shapes are not interchangeable.
/// </summary>
public class Art21Pt148
{
    [JsonProperty("Stosunek_pracy_i_pokrewne")]
    public decimal EmploymentAndRelated { get; set; }

    [JsonProperty("Umowy_zlecenia")]
    public decimal ContractAgreements { get; set; }

    [JsonProperty("Praktyki_staze")]
    public decimal InternshipsAndApprenticeships { get; set; }

    [JsonProperty("Zasilki_macierzynskie")]
    public decimal MaternityBenefits { get; set; }
}

public class Art21Pts152To154
{
    [JsonProperty("Stosunek_pracy_i_pokrewne")]
    public decimal EmploymentAndRelated { get; set; }

    [JsonProperty("Umowy_zlecenia")]
    public decimal ContractAgreements { get; set; }

    [JsonProperty("Zasilki_macierzynskie")]
    public decimal MaternityBenefits { get; set; }
}

/// <summary>
/// Splits amounts by section number, separately from the breakdown by contract kind in
/// Art21Pts152To154.
/// </summary>
public class ExemptRevenueType
{
    [JsonProperty("pkt_152_ustawy")]
    public decimal Section152 { get; set; }

    [JsonProperty("pkt_153_ustawy")]
    public decimal Section153 { get; set; }

    [JsonProperty("pkt_154_ustawy")]
    public decimal Section154 { get; set; }
}
