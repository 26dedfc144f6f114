// Stand-in for the accounting host's COM automation API, library CDNSrtb: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNSrtb
{
    public partial interface IDokumentST
    {
    }

    [ProgId("CDN.DokumentyST")]
    public partial class DokumentST : HostObject, IDokumentST
    {
    }

    public partial interface ISrodekTrwaly
    {
    }

    [ProgId("CDN.SrodkiTrwale")]
    public partial class SrodekTrwaly : HostObject, ISrodekTrwaly
    {
    }

    public partial interface IZaklad
    {
    }

    [ProgId("CDN.Zaklady")]
    public partial class Zaklad : HostObject, IZaklad
    {
    }
}
