// Stand-in for the accounting host's COM automation API, library CDNPrac: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNPrac
{
    public partial interface IPracownik
    {
    }

    [ProgId("CDN.Pracownicy")]
    public partial class Pracownik : HostObject, IPracownik
    {
    }
}
