// Stand-in for the accounting host's COM automation API, library CDNRVAT: the VAT register entry and
// its VAT rows as the desktop program's connector sets and reads them. Objects keep what is set on
// them; the rows and JPK codes are saved with their entry.
using System;
using CDNHeal;
using CDNHeal2;

namespace CDNRVAT
{
    public partial interface IVAT
    {
        int ID { get; }
        /// <summary>1: a purchase entry, 2: a sales one.</summary>
        int Typ { get; set; }
        string Rejestr { get; set; }
        string Dokument { get; set; }
        IPodmiot Podmiot { get; set; }
        DateTime DataZap { get; set; }
        DateTime DataWys { get; set; }
        DateTime DataOpe { get; set; }
        DateTime Termin { get; set; }
        Kategoria Kategoria { get; set; }
        string KategoriaOpis { get; set; }
        IFormaPlatnosci FormaPlatnosci { get; set; }
        IWaluta WalutaDoVAT { get; set; }
        DateTime DataKurDoVAT { get; set; }
        int CzyZaplacono { get; set; }
        int MetodaKasowa { get; set; }
        int RozliczacVAT { get; set; }
        int Korekta { get; set; }
        string KorektaDo { get; set; }
        string Opis { get; set; }
        CDNBase.ICollection Elementy { get; }
        CDNBase.ICollection KodyJPKV7 { get; }
    }

    public partial class VAT
    {
        public int Typ { get; set; }
        public string Rejestr { get; set; } = string.Empty;
        public string Dokument { get; set; } = string.Empty;
        public IPodmiot Podmiot { get; set; }
        public DateTime DataZap { get; set; }
        public DateTime DataWys { get; set; }
        public DateTime DataOpe { get; set; }
        public DateTime Termin { get; set; }
        public Kategoria Kategoria { get; set; }
        public string KategoriaOpis { get; set; } = string.Empty;
        public IFormaPlatnosci FormaPlatnosci { get; set; }
        public IWaluta WalutaDoVAT { get; set; }
        public DateTime DataKurDoVAT { get; set; }
        public int CzyZaplacono { get; set; }
        public int MetodaKasowa { get; set; }
        public int RozliczacVAT { get; set; }
        public int Korekta { get; set; }
        public string KorektaDo { get; set; } = string.Empty;
        public string Opis { get; set; } = string.Empty;
        public CDNBase.ICollection Elementy { get; } = new HostItems<VATElement>();
        public CDNBase.ICollection KodyJPKV7 { get; } = new HostItems<CDNHeal.DokKodyJPKV7>();
    }

    public partial interface IVATElement
    {
        Kategoria Kategoria { get; set; }
        string KatOpis { get; set; }
        decimal Netto { get; set; }
        decimal VAT { get; set; }
        CfgStawka StawkaObj { get; set; }
        int RodzajZakupu { get; set; }
        int Odliczenia { get; set; }
        int KolumnaKPR { get; set; }
    }

    public partial class VATElement
    {
        public Kategoria Kategoria { get; set; }
        public string KatOpis { get; set; } = string.Empty;
        public decimal Netto { get; set; }
        public decimal VAT { get; set; }
        public CfgStawka StawkaObj { get; set; }
        public int RodzajZakupu { get; set; }
        public int Odliczenia { get; set; }
        public int KolumnaKPR { get; set; } = -1;
    }
}

namespace CDNHeal
{
    /// <summary>A JPK_V7 code (GTU_01, TP, MPP, ...) marked on a register entry.</summary>
    public partial interface IDokKodyJPKV7
    {
        string Kod { get; set; }
    }

    public partial class DokKodyJPKV7
    {
        public string Kod { get; set; } = string.Empty;
    }
}
