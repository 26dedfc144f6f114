// Stand-in for the accounting host's COM automation API, library CDNHeal: its object types, which
// the host creates by ProgId (see HostRegistry); their members join as the code calls them.
using System.Runtime.InteropServices;

namespace CDNHeal
{
    public interface IKontrahent
    {
    }

    [ProgId("CDN.Kontrahenci")]
    public class Kontrahent : HostObject, IKontrahent
    {
    }

    public interface IBank
    {
    }

    [ProgId("CDN.Banki")]
    public class Bank : HostObject, IBank
    {
    }

    public interface IUrzad
    {
    }

    [ProgId("CDN.Urzedy")]
    public class Urzad : HostObject, IUrzad
    {
    }

    public interface IOperator
    {
    }

    [ProgId("CDN.Operatorzy")]
    public class Operator : HostObject, IOperator
    {
    }

    public interface IKategoria
    {
    }

    [ProgId("CDN.Kategorie")]
    public class Kategoria : HostObject, IKategoria
    {
    }

    public interface IWaluta
    {
    }

    [ProgId("CDN.Waluty")]
    public class Waluta : HostObject, IWaluta
    {
    }

    public interface ITypKursuWaluty
    {
    }

    [ProgId("CDN.TypyKursowWalut")]
    public class TypKursuWaluty : HostObject, ITypKursuWaluty
    {
    }

    public interface IDokKodyJPKV7
    {
    }

    [ProgId("CDN.PlikiJPK")]
    public class DokKodyJPKV7 : HostObject, IDokKodyJPKV7
    {
    }

    public interface IDefinicjaDokumentu
    {
    }

    [ProgId("CDN.DefinicjeDokumentow")]
    public class DefinicjaDokumentu : HostObject, IDefinicjaDokumentu
    {
    }

    public interface IRachunek
    {
    }

    [ProgId("CDN.Rachunki")]
    public class Rachunek : HostObject, IRachunek
    {
    }

    public interface IFormaPlatnosci
    {
    }

    [ProgId("CDN.FormyPlatnosci")]
    public class FormaPlatnosci : HostObject, IFormaPlatnosci
    {
    }

    public interface IKartaKr
    {
    }

    [ProgId("CDN.KartyKr")]
    public class KartaKr : HostObject, IKartaKr
    {
    }

    public interface IDefAtrybut
    {
    }

    [ProgId("CDN.DefAtrybuty")]
    public class DefAtrybut : HostObject, IDefAtrybut
    {
    }

    public interface IStrefa
    {
    }

    [ProgId("CDN.Strefy")]
    public class Strefa : HostObject, IStrefa
    {
    }

    public interface IOpisDzienWolny
    {
    }

    [ProgId("CDN.OpisyDzienWolny")]
    public class OpisDzienWolny : HostObject, IOpisDzienWolny
    {
    }
}
