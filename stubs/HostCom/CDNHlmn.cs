// Stand-in for the accounting host's COM automation API, library CDNHlmn: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNHlmn
{
    public partial interface IDokumentHaMag
    {
    }

    [ProgId("CDN.DokumentyHaMag")]
    public partial class DokumentHaMag : HostObject, IDokumentHaMag
    {
    }

    public partial interface IElementHaMag
    {
    }

    [ProgId("CDN.ElementHaMag")]
    public partial class ElementHaMag : HostObject, IElementHaMag
    {
    }
}
