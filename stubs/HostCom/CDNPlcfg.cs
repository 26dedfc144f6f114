// Stand-in for the accounting host's COM automation API, library CDNPlcfg: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNPlcfg
{
    public partial interface IPracSerwis
    {
    }

    [ProgId("CDNPlCfg.PracSerwis")]
    public partial class PracSerwis : HostObject, IPracSerwis
    {
    }
}
