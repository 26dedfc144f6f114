// Stand-in for the accounting host's COM automation API, library CDNOBD: a document of the host's
// document flow (OBD) holding a file, linked to a contractor and a VAT register entry. Objects keep
// what is set on them; Save keeps the document with its file.
using System.Runtime.InteropServices;
using CDNHeal;

namespace CDNOBD
{
    public partial interface IDokumentOBD
    {
        int ID { get; }
        string Tytul { get; set; }
        IKontrahent Podmiot { get; set; }
        /// <summary>The VAT register entry (VaN_VaNID) the document belongs to; 0 for none.</summary>
        int VaNID { get; set; }
        string NazwaPliku { get; set; }
        byte[] Plik { get; set; }
    }

    [ProgId("CDN.DokumentyOBD")]
    public partial class DokumentOBD : HostObject, IDokumentOBD
    {
        public string Tytul { get; set; } = string.Empty;
        public IKontrahent Podmiot { get; set; }
        public int VaNID { get; set; }
        public string NazwaPliku { get; set; } = string.Empty;
        public byte[] Plik { get; set; }
    }
}
