// Stand-in for the accounting host's COM automation API, library OP_KASBOLib: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace OP_KASBOLib
{
    public partial interface IRaportKB
    {
    }

    [ProgId("CDN.RaportyKB")]
    public partial class RaportKB : HostObject, IRaportKB
    {
    }

    public partial interface IRenumeracjaRaportowKBCOM
    {
    }

    [ProgId("CDN.RenumeracjaRaportowKBCOM")]
    public partial class RenumeracjaRaportowKBCOM : HostObject, IRenumeracjaRaportowKBCOM
    {
    }

    public partial interface IZdarzenieKB
    {
    }

    [ProgId("CDN.ZdarzeniaKB")]
    public partial class ZdarzenieKB : HostObject, IZdarzenieKB
    {
    }

    public partial interface IZapisKB
    {
    }

    [ProgId("CDN.ZapisyKB")]
    public partial class ZapisKB : HostObject, IZapisKB
    {
    }

    public partial interface IZaliczka
    {
    }

    [ProgId("CDN.Zaliczki")]
    public partial class Zaliczka : HostObject, IZaliczka
    {
    }
}
