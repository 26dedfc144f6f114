// Stand-in for the accounting host's COM automation API, library CDNKPRR: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNKPRR
{
    public partial interface ISerwisKPR
    {
    }

    [ProgId("CDN.SerwisKPR")]
    public partial class SerwisKPR : HostObject, ISerwisKPR
    {
    }

    public partial interface ISerwisRyc
    {
    }

    [ProgId("CDN.SerwisRyc")]
    public partial class SerwisRyc : HostObject, ISerwisRyc
    {
    }
}
