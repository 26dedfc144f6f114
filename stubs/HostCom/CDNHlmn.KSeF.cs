// Stand-in for the accounting host's COM automation API, library CDNHlmn: the members of the trade
// document (DokumentHaMag) and its parts that the e-invoice (KSeF) export reads. Objects keep what
// is set on them (text members start empty, as the host gives them); collections hold their items.
using System;
using System.Collections.Generic;
using CDNBase;
using CDNHeal;

namespace CDNHlmn
{
    public partial interface IDokumentHaMag
    {
        int TypDokumentu { get; set; }
        int Rodzaj { get; set; }
        int Korekta { get; set; }
        int Bufor { get; set; }
        string NumerPelny { get; set; }
        DateTime DataWys { get; set; }
        DateTime DataSprzedazy { get; set; }
        DateTime Termin { get; set; }
        int Export { get; set; }
        int Finalny { get; set; }
        int TypNB { get; set; }
        int FVMarza { get; set; }
        int FVMarzaRodzaj { get; set; }
        int MetodaKasowa { get; set; }
        int SplitPay { get; set; }
        string Opis { get; set; }
        string Uwagi { get; set; }
        string KorektaZTytulu { get; set; }
        object Waluta { get; set; }
        string WalutaSymbol { get; set; }
        decimal KursL { get; set; }
        decimal KursM { get; set; }
        decimal RazemBruttoWal { get; set; }
        decimal KwotaCalkowita { get; set; }
        int ZwrID { get; set; }
        int PodID { get; set; }
        IKontrahent Podmiot { get; set; }
        IKontrahent Platnik { get; set; }
        IKontrahent Odbiorca { get; set; }
        string PodNazwa1 { get; set; }
        string PodNazwa2 { get; set; }
        string PodNazwa3 { get; set; }
        string PodNipE { get; set; }
        string PodNipKraj { get; set; }
        NumerNIP PodNumerNIP { get; set; }
        IAdres PodAdres { get; set; }
        string OdbNazwa1 { get; set; }
        string OdbNazwa2 { get; set; }
        string OdbNazwa3 { get; set; }
        string OdbNipE { get; set; }
        string OdbNipKraj { get; set; }
        NumerNIP OdbNumerNIP { get; set; }
        Adres OdbAdres { get; set; }
        string OdbEmail { get; set; }
        string OdbTelefon { get; set; }
        string PlatnikRachunekNr { get; set; }
        object PlatnoscDokumentu { get; set; }
        CDNBase.ICollection Elementy { get; }
        CDNBase.ICollection VatElementy { get; }
        CDNBase.ICollection Atrybuty { get; }
        CDNBase.ICollection Zaliczki { get; }
        CDNBase.ICollection FakturyZaliczkowe { get; }
        CDNBase.ICollection Relacje { get; }
        CDNBase.ICollection KSeFPodmioty3 { get; }
        DokumentHaMagKSeF DokumentHaMagKSeF { get; set; }
        string KSeFWartosci { get; set; }
        int KSeFFPLId { get; set; }
        int KSeFStatusId { get; set; }
        int KSeFTrybAwaryjny { get; set; }
        int NieWysylajDokumentuDoKSeF { get; set; }
        int DalnerixEDIKSeF { get; set; }
    }

    public partial class DokumentHaMag
    {
        public int TypDokumentu { get; set; }
        public int Rodzaj { get; set; }
        public int Korekta { get; set; }
        public int Bufor { get; set; }
        public string NumerPelny { get; set; } = string.Empty;
        public DateTime DataWys { get; set; }
        public DateTime DataSprzedazy { get; set; }
        public DateTime Termin { get; set; }
        public int Export { get; set; }
        public int Finalny { get; set; }
        public int TypNB { get; set; }
        public int FVMarza { get; set; }
        public int FVMarzaRodzaj { get; set; }
        public int MetodaKasowa { get; set; }
        public int SplitPay { get; set; }
        public string Opis { get; set; } = string.Empty;
        public string Uwagi { get; set; } = string.Empty;
        public string KorektaZTytulu { get; set; } = string.Empty;
        public object Waluta { get; set; }
        public string WalutaSymbol { get; set; } = string.Empty;
        public decimal KursL { get; set; } = 1;
        public decimal KursM { get; set; } = 1;
        public decimal RazemBruttoWal { get; set; }
        public decimal KwotaCalkowita { get; set; }
        public int ZwrID { get; set; }
        public int PodID { get; set; }
        public IKontrahent Podmiot { get; set; }
        public IKontrahent Platnik { get; set; }
        public IKontrahent Odbiorca { get; set; }
        public string PodNazwa1 { get; set; } = string.Empty;
        public string PodNazwa2 { get; set; } = string.Empty;
        public string PodNazwa3 { get; set; } = string.Empty;
        public string PodNipE { get; set; } = string.Empty;
        public string PodNipKraj { get; set; } = string.Empty;
        public NumerNIP PodNumerNIP { get; set; } = new NumerNIP();
        public IAdres PodAdres { get; set; }
        public string OdbNazwa1 { get; set; } = string.Empty;
        public string OdbNazwa2 { get; set; } = string.Empty;
        public string OdbNazwa3 { get; set; } = string.Empty;
        public string OdbNipE { get; set; } = string.Empty;
        public string OdbNipKraj { get; set; } = string.Empty;
        public NumerNIP OdbNumerNIP { get; set; } = new NumerNIP();
        public Adres OdbAdres { get; set; }
        public string OdbEmail { get; set; } = string.Empty;
        public string OdbTelefon { get; set; } = string.Empty;
        public string PlatnikRachunekNr { get; set; } = string.Empty;
        public object PlatnoscDokumentu { get; set; }
        public CDNBase.ICollection Elementy { get; } = new HostItems<ElementHaMag>();
        public CDNBase.ICollection VatElementy { get; } = new ItemCollection();
        public CDNBase.ICollection Atrybuty { get; } = new ItemCollection();
        public CDNBase.ICollection Zaliczki { get; } = new ItemCollection();
        public CDNBase.ICollection FakturyZaliczkowe { get; } = new ItemCollection();
        public CDNBase.ICollection Relacje { get; } = new ItemCollection();
        public CDNBase.ICollection KSeFPodmioty3 { get; } = new ItemCollection();
        public DokumentHaMagKSeF DokumentHaMagKSeF { get; set; } = new DokumentHaMagKSeF();
        public string KSeFWartosci { get; set; } = string.Empty;
        public int KSeFFPLId { get; set; }
        public int KSeFStatusId { get; set; }
        public int KSeFTrybAwaryjny { get; set; }
        public int NieWysylajDokumentuDoKSeF { get; set; }
        public int DalnerixEDIKSeF { get; set; }
    }

    /// <summary>A collection of a document's parts: Add keeps an item, Count and foreach read them.</summary>
    public class ItemCollection : List<object>, CDNBase.ICollection
    {
        /// <summary>A collection the host only reads out takes no new items.</summary>
        public virtual object AddNew(object Original = null) => throw new System.NotSupportedException("The collection takes no new items.");

        public void Delete(object Item) => Remove(Item);
    }

    /// <summary>A tax number as the document keeps it: plain and with its country prefix.</summary>
    public class NumerNIP
    {
        public string Nip { get; set; }
        public string NipE { get; set; }
    }

    /// <summary>The e-invoice data of a document: the invoiced period.</summary>
    public class DokumentHaMagKSeF
    {
        public DateTime DataPoczatkowaOkresu { get; set; }
        public DateTime DataKoncowaOkresu { get; set; }
    }

    public partial interface IElementHaMag
    {
        int Lp { get; set; }
        string TowarNazwa { get; set; }
        string TowarOpis { get; set; }
        string TowarEAN { get; set; }
        int TowarTyp { get; set; }
        string KodCN { get; set; }
        string JM { get; set; }
        double IloscJM { get; set; }
        double IloscJMKW { get; set; }
        decimal Cena0WD { get; set; }
        decimal CenaWWD { get; set; }
        int CenaZCzteremaMiejscami { get; set; }
        decimal Stawka { get; set; }
        int Flaga { get; set; }
        int TypNB { get; set; }
        decimal WartoscNettoWal { get; set; }
        decimal WartoscBruttoWal { get; set; }
        string SymbolWalutyZNaglowka { get; set; }
        decimal KursLZNaglowka { get; set; }
        decimal KursMZNaglowka { get; set; }
        int Kaucja { get; set; }
        string KSeFWartosci { get; set; }
    }

    public partial class ElementHaMag
    {
        public int Lp { get; set; }
        public string TowarNazwa { get; set; } = string.Empty;
        public string TowarOpis { get; set; } = string.Empty;
        public string TowarEAN { get; set; } = string.Empty;
        public int TowarTyp { get; set; }
        public string KodCN { get; set; } = string.Empty;
        public string JM { get; set; } = string.Empty;
        public double IloscJM { get; set; }
        public double IloscJMKW { get; set; }
        public decimal Cena0WD { get; set; }
        public decimal CenaWWD { get; set; }
        public int CenaZCzteremaMiejscami { get; set; }
        public decimal Stawka { get; set; }
        public int Flaga { get; set; }
        public int TypNB { get; set; }
        public decimal WartoscNettoWal { get; set; }
        public decimal WartoscBruttoWal { get; set; }
        public string SymbolWalutyZNaglowka { get; set; } = string.Empty;
        public decimal KursLZNaglowka { get; set; } = 1;
        public decimal KursMZNaglowka { get; set; } = 1;
        public int Kaucja { get; set; }
        public string KSeFWartosci { get; set; } = string.Empty;
    }

    /// <summary>A VAT row of a document: rate, rate flag, amounts and row type.</summary>
    public interface IElementTraVat
    {
        decimal Stawka { get; set; }
        int Flaga { get; set; }
        decimal NettoWal { get; set; }
        decimal VAT { get; set; }
        decimal VatWal { get; set; }
        int Typ { get; set; }
    }

    public class ElementTraVat : IElementTraVat
    {
        public decimal Stawka { get; set; }
        public int Flaga { get; set; }
        public decimal NettoWal { get; set; }
        public decimal VAT { get; set; }
        public decimal VatWal { get; set; }
        public int Typ { get; set; }
    }

    public partial interface IKSeFPodmiot3
    {
        string Nazwa { get; set; }
        string Nip { get; set; }
        string NipKraj { get; set; }
        int RodzajIdentyfikatora { get; set; }
        int RolaPodmiotu { get; set; }
        string OpisRoli { get; set; }
        string EORI { get; set; }
        string Adres { get; set; }
        decimal Udzial { get; set; }
        string NrKlienta { get; set; }
        int PodmiotId { get; set; }
    }

    /// <summary>An advance invoice settled on the document.</summary>
    public partial interface IElementFakZal
    {
        int ID { get; set; }
        string NumerPelny { get; set; }
        int Uwzgledniac { get; set; }
    }

    /// <summary>A document a correction relates to.</summary>
    public class RelacjaHaMag
    {
        public int FaID { get; set; }
    }
}
