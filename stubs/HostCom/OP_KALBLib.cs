// Stand-in for the accounting host's COM automation API, library OP_KALBLib: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace OP_KALBLib
{
    public partial interface IKalendarzObj
    {
    }
}
