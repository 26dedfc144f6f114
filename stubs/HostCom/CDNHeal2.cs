// Stand-in for the accounting host's COM automation API, library CDNHeal2: the VAT rates of the
// host's configuration ("CDN.CfgStawki"), each with its name and percent.
using System.Runtime.InteropServices;

namespace CDNHeal2
{
    public partial interface ICfgStawka
    {
        int ID { get; }
        string Nazwa { get; set; }
        decimal Stawka { get; set; }
    }

    [ProgId("CDN.CfgStawki")]
    public partial class CfgStawka : HostObject, ICfgStawka
    {
        public string Nazwa { get; set; } = string.Empty;
        public decimal Stawka { get; set; }
    }
}
