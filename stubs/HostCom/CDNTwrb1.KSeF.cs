// Stand-in for the accounting host's COM automation API, library CDNTwrb1: the code and value of a
// document attribute, as the e-invoice (KSeF) export reads them.
namespace CDNTwrb1
{
    public partial interface IDokAtrybut
    {
        string Kod { get; set; }
        string Wartosc { get; set; }
    }

    public partial class DokAtrybut
    {
        public string Kod { get; set; }
        public string Wartosc { get; set; }
    }
}
