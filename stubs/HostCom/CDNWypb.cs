// Stand-in for the accounting host's COM automation API, library CDNWypb: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNWypb
{
    public partial interface IListaPlac
    {
    }

    [ProgId("CDNWyplaty.ListyPlac")]
    public partial class ListaPlac : HostObject, IListaPlac
    {
    }

    public partial interface IPoliczSkladniki
    {
    }

    [ProgId("CDNWyplaty.PoliczSkladniki")]
    public partial class PoliczSkladniki : HostObject, IPoliczSkladniki
    {
    }
}
