/*
 * Models the PIT-R attachment. Its monthly paid and tax-free amounts reach the JSON through a
 * custom converter, while costs and tax advance are held in memory only and never serialized.
 */
using System.Collections.Generic;
using System.Linq;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.Converters;
using Newtonsoft.Json;
namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.PitRAttachment;

public sealed class PitRDto
{
    [JsonConverter(typeof(PitRMonthlyAmountsConverter))]
    [JsonProperty("Kwoty_wyplacone_podatnikowi")]
    public List<PitRMonthlyAmounts> PaidAmountsToTaxpayer { get; set; } = new();

    /// <summary>
    /// Newtonsoft calls this method by naming convention before writing the list. An empty list is
    /// therefore left out of the JSON entirely instead of appearing as an empty array.
    /// </summary>
    public bool ShouldSerializePaidAmountsToTaxpayer() => PaidAmountsToTaxpayer.Any();

    [JsonIgnore]
    public decimal Costs { get; set; }

    [JsonIgnore]
    public decimal TaxAdvance { get; set; }
}

public class PitRMonthlyAmounts
{
    [JsonProperty("Kwota_wyplacona")]
    public decimal AmountPaid { get; set; }

    [JsonProperty("Kwota_wolna_pkt16")]
    public decimal TaxfreeAmountPt16 { get; set; }

    [JsonProperty("Kwota_wolna_pkt17")]
    public decimal TaxfreeAmountPt17 { get; set; }
}
