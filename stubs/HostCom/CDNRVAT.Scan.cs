// Stand-in for the accounting host's COM automation API, library CDNRVAT: what the document window's
// posting controls set and read on a VAT register entry (dates, flags, payer, declaration period,
// attributes, links) and the internal sales and purchase documents a reverse-charge purchase makes.
using System;
using CDNHeal;

namespace CDNRVAT
{
    public partial interface IVAT
    {
        DateTime DataObowiazkuPodatkowego { get; set; }
        DateTime DataPrawaOdliczenia { get; set; }
        int JPK_FA { get; set; }
        int Export { get; set; }
        int TrybNettoVAT { get; set; }
        int DeklRokVAT { get; }
        int DeklMiesiacVAT { get; }
        string NumerPelny { get; }
        IWaluta Waluta { get; }
        int KprID { get; set; }
        CDNBase.ICollection Atrybuty { get; }
        CDNBase.ICollection AtrybutyJPKVAT { get; }
        CDNBase.ICollection AtrybutyJPKFA { get; }
    }

    public partial class VAT
    {
        public DateTime DataObowiazkuPodatkowego { get; set; }
        public DateTime DataPrawaOdliczenia { get; set; }
        public int JPK_FA { get; set; }
        /// <summary>1: an internal document (FSW, FZW).</summary>
        public int Wewnetrzna { get; set; }
        public int RozliczacVATUE { get; set; }
        public int SplitPay { get; set; }
        public IPodmiot Platnik { get; set; }
        public string PlatnikRachunekNr { get; set; } = string.Empty;
        /// <summary>The id of the entry this one was made from.</summary>
        public int VanOrgID { get; set; }
        /// <summary>The kind of transaction.</summary>
        public int Export { get; set; }
        public string KodKrajuOSS { get; set; } = string.Empty;
        public int TrybNettoVAT { get; set; }
        /// <summary>The VAT return's year and month (yyyyMM); 0 takes the entry's month.</summary>
        public int DeklRokMies { get; set; }
        public int DeklRokVAT => DeklRokMies > 0 ? DeklRokMies / 100 : DataZap.Year;
        public int DeklMiesiacVAT => DeklRokMies > 0 ? DeklRokMies % 100 : DataZap.Month;
        public string NumerPelny => Dokument;
        public IWaluta Waluta => WalutaDoVAT;
        /// <summary>The id of the revenue and expense book record the entry is posted to; 0 when none.</summary>
        public int KprID { get; set; }
        public CDNBase.ICollection Atrybuty { get; } = new HostItems<AtrybutVAT>();
        public CDNBase.ICollection AtrybutyJPKVAT { get; } = new HostItems<AtrybutVAT>();
        public CDNBase.ICollection AtrybutyJPKFA { get; } = new HostItems<AtrybutVAT>();

        /// <summary>Makes this entry the internal sales document (FSW) of a reverse-charge purchase.</summary>
        public void GenerujFSW(VAT zrodlo, string rejestr, string numer, int opcje)
        {
            Generuj(zrodlo, rejestr, numer, 2);
        }

        /// <summary>Makes this entry the internal purchase document (FZW) of an internal sales one.</summary>
        public void GenerujFZW(VAT zrodlo, string rejestr, string numer)
        {
            Generuj(zrodlo, rejestr, numer, 1);
        }

        private void Generuj(VAT zrodlo, string rejestr, string numer, int typ)
        {
            Typ = typ;
            Wewnetrzna = 1;
            Rejestr = rejestr;
            Dokument = numer;
            VanOrgID = zrodlo.ID;
            Podmiot = zrodlo.Podmiot;
        }
    }

    public partial class VATElement
    {
        public Kategoria Kategoria2 { get; set; }
        public string Kat2Opis { get; set; } = string.Empty;
        /// <summary>The net in the system currency.</summary>
        public decimal NettoSys => Netto;
    }

    public partial interface IVATElement
    {
        decimal NettoSys { get; }
    }

    /// <summary>An attribute of a register entry.</summary>
    public class AtrybutVAT : CDNTwrb1.DokAtrybut
    {
    }

    /// <summary>A register entry made by the program itself, not created by the host.</summary>
    public class VATClass : VAT
    {
    }
}

namespace CDNTwrb1
{
    public partial interface IDokAtrybut
    {
        /// <summary>The id of the attribute's definition.</summary>
        int DeAID { get; set; }
        /// <summary>1: a JPK_VAT attribute, 2: a JPK_FA one.</summary>
        int TypJPK { get; set; }
    }

    public partial class DokAtrybut
    {
        public int DeAID { get; set; }
        public int TypJPK { get; set; }
    }
}

namespace CDNHeal
{
    public partial class Kategoria
    {
        /// <summary>1: the category's lines are split between deductible and not.</summary>
        public int PodzielOdliczenia { get; set; }
        public decimal PodzielOdliczeniaProcent { get; set; }
    }

    public partial class Kontrahent
    {
        public Kategoria KategoriaZakupu { get; set; }
        public Kategoria KategoriaSprzedazy { get; set; }
        public string RachunekNr { get; set; } = string.Empty;
        public int SplitPay { get; set; }
        /// <summary>The kind of transaction.</summary>
        public int Export { get; set; }
        /// <summary>0: not a VAT payer.</summary>
        public int PodatekVAT { get; set; } = 1;
    }
}
