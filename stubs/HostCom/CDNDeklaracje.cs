// Stand-in for the accounting host's COM automation API, library CDNDeklaracje: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNDeklaracje
{
    public partial interface IKedu
    {
    }

    [ProgId("CDNDeklaracje.KeduKolekcja")]
    public partial class Kedu : HostObject, IKedu
    {
    }

    public partial interface IDeklaracja2
    {
    }
}
