// Stand-in for the accounting host's COM automation API, library CDNHlmn (and the product of
// CDNTwrb1): what the desktop program's connector uses to issue a sales invoice. A new trade document
// gets its number from the host when first saved.
namespace CDNHlmn
{
    public partial class DokumentHaMag
    {
        internal override void OnFirstSave()
        {
            if (string.IsNullOrEmpty(NumerPelny))
            {
                NumerPelny = $"FA/{ID}/{DataWys:yyyy}";
            }
        }
    }
}

namespace CDNTwrb1
{
    public partial interface ITowar
    {
        string Nazwa { get; set; }
        /// <summary>The product's VAT rate, in percent.</summary>
        decimal Stawka { get; set; }
    }

    public partial class Towar
    {
        public string Nazwa { get; set; } = string.Empty;
        public decimal Stawka { get; set; }
    }
}
