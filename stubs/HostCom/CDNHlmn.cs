// Stand-in for the accounting host's COM automation API, library CDNHlmn: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNHlmn
{
    public interface IDokumentHaMag
    {
    }

    [ProgId("CDN.DokumentyHaMag")]
    public class DokumentHaMag : HostObject, IDokumentHaMag
    {
    }

    public interface IElementHaMag
    {
    }

    [ProgId("CDN.ElementHaMag")]
    public class ElementHaMag : HostObject, IElementHaMag
    {
    }
}
