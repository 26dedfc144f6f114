// Stand-in for the accounting host's COM automation API, library CDNTwrb1: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNTwrb1
{
    public partial interface ITowar
    {
    }

    public partial interface ICena
    {
    }

    public partial interface IDokAtrybut
    {
    }

    [ProgId("CDN.DokAtrybuty")]
    public partial class DokAtrybut : HostObject, IDokAtrybut
    {
    }
}
