// Stand-in for the accounting host's COM automation API, library CDNTwrb1: the product ("CDN.Towary")
// with the members the service library's product code and EAN call.
using System.Runtime.InteropServices;

namespace CDNTwrb1
{
    public partial interface ITowar
    {
        int ID { get; }
        string EAN { get; set; }
        string Kod { get; set; }
        string AutoKodSeria { get; set; }
        int AutoKodNumer { get; set; }
        string AutoKodWartosc { get; set; }
        string AutoKodWartoscKodSkrot { get; set; }
    }

    [ProgId("CDN.Towary")]
    public partial class Towar : HostObject, ITowar
    {
        public string EAN { get; set; }
        public string Kod { get; set; }
        public string AutoKodSeria { get; set; }
        public int AutoKodNumer { get; set; }
        public string AutoKodWartosc { get; set; }
        public string AutoKodWartoscKodSkrot { get; set; }
    }
}
