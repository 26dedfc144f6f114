// Stand-in for the accounting host's COM automation API, library OP_KASBOLib: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace OP_KASBOLib
{
    public interface IRaportKB
    {
    }

    [ProgId("CDN.RaportyKB")]
    public class RaportKB : HostObject, IRaportKB
    {
    }

    public interface IRenumeracjaRaportowKBCOM
    {
    }

    [ProgId("CDN.RenumeracjaRaportowKBCOM")]
    public class RenumeracjaRaportowKBCOM : HostObject, IRenumeracjaRaportowKBCOM
    {
    }

    public interface IZdarzenieKB
    {
    }

    [ProgId("CDN.ZdarzeniaKB")]
    public class ZdarzenieKB : HostObject, IZdarzenieKB
    {
    }

    public interface IZapisKB
    {
    }

    [ProgId("CDN.ZapisyKB")]
    public class ZapisKB : HostObject, IZapisKB
    {
    }

    public interface IZaliczka
    {
    }

    [ProgId("CDN.Zaliczki")]
    public class Zaliczka : HostObject, IZaliczka
    {
    }
}
