using Meltalix.Data.Items;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// The status of each declaration of a company in the accounting program; DeklaracjaCore
    /// holds them.
    /// </summary>
    public interface IDekalracjeFK
    {
        DeklStatus Vat7 { get; set; }
        DeklStatus Pit4 { get; set; }
        DeklStatus Pit5 { get; set; }
        DeklStatus Vat27 { get; set; }
        DeklStatus Pit5L { get; set; }
        DeklStatus VatUE { get; set; }
        DeklStatus Jpk { get; set; }
        DeklStatus JpkV7 { get; set; }
        DeklStatus Vat9M { get; set; }
        DeklStatus ZusDRA { get; set; }
        DeklStatus PPK { get; set; }
        DeklStatus VIU_DO { get; set; }
        DeklStatus VAT8 { get; set; }
    }
}
