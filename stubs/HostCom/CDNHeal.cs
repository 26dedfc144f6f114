// Stand-in for the accounting host's COM automation API, library CDNHeal: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNHeal
{
    public partial interface IKontrahent
    {
    }

    [ProgId("CDN.Kontrahenci")]
    public partial class Kontrahent : HostObject, IKontrahent
    {
    }

    public partial interface IBank
    {
    }

    [ProgId("CDN.Banki")]
    public partial class Bank : HostObject, IBank
    {
    }

    public partial interface IUrzad
    {
    }

    [ProgId("CDN.Urzedy")]
    public partial class Urzad : HostObject, IUrzad
    {
    }

    public partial interface IOperator
    {
    }

    [ProgId("CDN.Operatorzy")]
    public partial class Operator : HostObject, IOperator
    {
    }

    public partial interface IKategoria
    {
    }

    [ProgId("CDN.Kategorie")]
    public partial class Kategoria : HostObject, IKategoria
    {
    }

    public partial interface IWaluta
    {
    }

    [ProgId("CDN.Waluty")]
    public partial class Waluta : HostObject, IWaluta
    {
    }

    public partial interface ITypKursuWaluty
    {
    }

    [ProgId("CDN.TypyKursowWalut")]
    public partial class TypKursuWaluty : HostObject, ITypKursuWaluty
    {
    }

    public partial interface IDokKodyJPKV7
    {
    }

    [ProgId("CDN.PlikiJPK")]
    public partial class DokKodyJPKV7 : HostObject, IDokKodyJPKV7
    {
    }

    public partial interface IDefinicjaDokumentu
    {
    }

    [ProgId("CDN.DefinicjeDokumentow")]
    public partial class DefinicjaDokumentu : HostObject, IDefinicjaDokumentu
    {
    }

    public partial interface IRachunek
    {
    }

    [ProgId("CDN.Rachunki")]
    public partial class Rachunek : HostObject, IRachunek
    {
    }

    public partial interface IFormaPlatnosci
    {
    }

    [ProgId("CDN.FormyPlatnosci")]
    public partial class FormaPlatnosci : HostObject, IFormaPlatnosci
    {
    }

    public partial interface IKartaKr
    {
    }

    [ProgId("CDN.KartyKr")]
    public partial class KartaKr : HostObject, IKartaKr
    {
    }

    public partial interface IDefAtrybut
    {
    }

    [ProgId("CDN.DefAtrybuty")]
    public partial class DefAtrybut : HostObject, IDefAtrybut
    {
    }

    public partial interface IStrefa
    {
    }

    [ProgId("CDN.Strefy")]
    public partial class Strefa : HostObject, IStrefa
    {
    }

    public partial interface IOpisDzienWolny
    {
    }

    [ProgId("CDN.OpisyDzienWolny")]
    public partial class OpisDzienWolny : HostObject, IOpisDzienWolny
    {
    }
}
