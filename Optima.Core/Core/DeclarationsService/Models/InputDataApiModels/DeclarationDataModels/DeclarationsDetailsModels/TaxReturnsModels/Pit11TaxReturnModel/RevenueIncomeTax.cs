/*
 * Builds PIT-11 revenue-row shapes by inheritance, each adding JSON fields to a base revenue
 * amount. The JsonProperty Order values are numbered across the whole hierarchy, so inherited and
 * derived fields interleave in the output instead of being grouped by class.
 */
using Newtonsoft.Json;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

public class RevenueBase
{
    [JsonProperty("Przychod", Order = 1)]
    public decimal Revenue { get; set; }
}

public class RevenueTypeWithBase : RevenueBase
{
    /// <summary>
    /// Has no Order, so Newtonsoft writes it ahead of the ordered Przychod key.
    /// </summary>
    [JsonProperty("Rodzaj_przychodu")]
    public string RevenueType { get; set; } = string.Empty;
}

public class RevenueIncomeTax : RevenueBase
{
    [JsonProperty("Dochod", Order = 3)]
    public decimal Income { get; set; }
    [JsonProperty("Podatek", Order = 5)]
    public decimal Tax { get; set; }
}

public class CostsWithBase : RevenueIncomeTax
{
    [JsonProperty("Koszty", Order = 2)]
    public decimal Costs { get; set; }
}

public class ExemptIncomeWithoutCosts : RevenueIncomeTax
{
    [JsonProperty("Dochod_zwolniony", Order = 4)]
    public decimal ExemptIncome { get; set; }
}

public class ExemptIncomeWithBase : CostsWithBase
{
    [JsonProperty("Dochod_zwolniony", Order = 4)]
    public decimal ExemptIncome { get; set; }
}

/// <summary>
/// The kup50 pair is declared again in each of the three Kup50 classes with the same Order values.
/// A change to one declaration needs the same change in the other two.
/// </summary>
public class Kup50WithBase : CostsWithBase
{
    [JsonProperty("Przychod_kup50", Order = 6)]
    public decimal RevenueKup50 { get; set; }
    [JsonProperty("Koszty_kup50", Order = 7)]
    public decimal CostsKup50 { get; set; }
}

public class Kup50BaseWithoutCost : RevenueIncomeTax
{
    [JsonProperty("Przychod_kup50", Order = 6)]
    public decimal RevenueKup50 { get; set; }
    [JsonProperty("Koszty_kup50", Order = 7)]
    public decimal CostsKup50 { get; set; }
}

/// <summary>
/// Serialized key order here is Przychod 1, Koszty 2, Dochod 3, Dochod_zwolniony 4, Podatek 5,
/// Przychod_kup50 6, Koszty_kup50 7, taken from three levels of the hierarchy.
/// </summary>
public class Kup50WithBaseAndExemptIncome : ExemptIncomeWithBase
{
    [JsonProperty("Przychod_kup50", Order = 6)]
    public decimal RevenueKup50 { get; set; }
    [JsonProperty("Koszty_kup50", Order = 7)]
    public decimal CostsKup50 { get; set; }
}
