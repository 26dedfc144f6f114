// Stand-in for the accounting host's COM automation API, library CDNWypb: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNWypb
{
    public interface IListaPlac
    {
    }

    [ProgId("CDNWyplaty.ListyPlac")]
    public class ListaPlac : HostObject, IListaPlac
    {
    }

    public interface IPoliczSkladniki
    {
    }

    [ProgId("CDNWyplaty.PoliczSkladniki")]
    public class PoliczSkladniki : HostObject, IPoliczSkladniki
    {
    }
}
