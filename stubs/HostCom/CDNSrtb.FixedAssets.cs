// Stand-in for the accounting host's COM automation API, library CDNSrtb: the fixed asset, its rate
// history and the fixed-asset document, with the members the service library's depreciation calls.
// Round rounds to the given precision (0.01: to grosze), half away from zero.
using System;
using System.Collections.Generic;

namespace CDNSrtb
{
    public partial interface ISrodekTrwaly
    {
        int ID { get; }
        int Typ { get; set; }
        string Grupa { get; set; }
        int Lp { get; set; }
        string Nazwa1 { get; set; }
        string NrInwent { get; set; }
        string KRST { get; set; }
        string FullDisplayIdent { get; set; }
        string Kategoria { get; set; }
        Zaklad Zaklad { get; set; }
        int Metoda { get; set; }
        int MetodaBil { get; set; }
        decimal Stawka { get; set; }
        decimal StawkaBil { get; set; }
        decimal Wspolczynnik { get; set; }
        decimal WspolczynnikBil { get; set; }
        DateTime DataPrz { get; set; }
        DateTime DataAmo { get; set; }
        DateTime DataUmo { get; set; }
        DateTime DataLikw { get; set; }
        decimal WartoscKoszt { get; set; }
        decimal WartoscBilan { get; set; }
        int Sezonowy { get; set; }
        int SezonowyBil { get; set; }
        int ZawieszenieAmoKst { get; set; }
        int ZawieszenieAmoBil { get; set; }
        int Bilansowa { get; set; }
        int Stan { get; set; }
        int WBudowie { get; set; }
        decimal UlgaInwestyc { get; set; }
        int UwzglKsgBadRozw { get; set; }
        List<SrodekTrwalyZapisHist> ZapisyHist { get; }
        decimal Round(decimal amount, decimal precision);
    }

    public partial class SrodekTrwaly
    {
        public int Typ { get; set; }
        public string Grupa { get; set; }
        public int Lp { get; set; }
        public string Nazwa1 { get; set; }
        public string NrInwent { get; set; }
        public string KRST { get; set; }
        public string FullDisplayIdent { get; set; }
        public string Kategoria { get; set; }
        public Zaklad Zaklad { get; set; }
        public int Metoda { get; set; }
        public int MetodaBil { get; set; }
        public decimal Stawka { get; set; }
        public decimal StawkaBil { get; set; }
        public decimal Wspolczynnik { get; set; }
        public decimal WspolczynnikBil { get; set; }
        public DateTime DataPrz { get; set; }
        public DateTime DataAmo { get; set; }
        public DateTime DataUmo { get; set; }
        public DateTime DataLikw { get; set; }
        public decimal WartoscKoszt { get; set; }
        public decimal WartoscBilan { get; set; }
        public int Sezonowy { get; set; }
        public int SezonowyBil { get; set; }
        public int ZawieszenieAmoKst { get; set; }
        public int ZawieszenieAmoBil { get; set; }
        public int Bilansowa { get; set; }
        public int Stan { get; set; }
        public int WBudowie { get; set; }
        public decimal UlgaInwestyc { get; set; }
        public int UwzglKsgBadRozw { get; set; }
        public List<SrodekTrwalyZapisHist> ZapisyHist { get; } = new List<SrodekTrwalyZapisHist>();

        public decimal Round(decimal amount, decimal precision) =>
            precision == 0 ? amount : Math.Round(amount / precision, MidpointRounding.AwayFromZero) * precision;
    }

    public partial interface ISrodekTrwalyZapisHist
    {
        DateTime DataOd { get; set; }
        DateTime DataDo { get; set; }
        decimal Stawka { get; set; }
        decimal StawkaBil { get; set; }
    }

    /// <summary>A rate record of the asset's history, in force from DataOd to DataDo.</summary>
    public partial class SrodekTrwalyZapisHist : ISrodekTrwalyZapisHist
    {
        public DateTime DataOd { get; set; }
        public DateTime DataDo { get; set; }
        public decimal Stawka { get; set; }
        public decimal StawkaBil { get; set; }
    }

    public partial interface IDokumentST
    {
        int ID { get; }
        SrodekTrwaly SrodekTrwaly { get; set; }
        int Typ { get; set; }
        string Grupa { get; set; }
        int TypDokumentu { get; set; }
        DateTime DataOpe { get; set; }
        decimal KwotaBilan { get; set; }
        decimal KwotaKoszt { get; set; }
        string Numer { get; set; }
        string Kategoria { get; set; }
        string KategoriaOpis { get; set; }
        int Metoda { get; set; }
        int MetodaBil { get; set; }
        decimal Stawka { get; set; }
        decimal StawkaBil { get; set; }
        decimal Wspolczynnik { get; set; }
        decimal WspolczynnikBil { get; set; }
        decimal KwotaAm { get; set; }
        decimal KwotaUm { get; set; }
        int UwzglKsgBadRozw { get; set; }
        Zaklad Zaklad { get; set; }
    }

    public partial class DokumentST
    {
        public SrodekTrwaly SrodekTrwaly { get; set; }
        public int Typ { get; set; }
        public string Grupa { get; set; }
        public int TypDokumentu { get; set; }
        public DateTime DataOpe { get; set; }
        public decimal KwotaBilan { get; set; }
        public decimal KwotaKoszt { get; set; }
        public string Numer { get; set; }
        public string Kategoria { get; set; }
        public string KategoriaOpis { get; set; }
        public int Metoda { get; set; }
        public int MetodaBil { get; set; }
        public decimal Stawka { get; set; }
        public decimal StawkaBil { get; set; }
        public decimal Wspolczynnik { get; set; }
        public decimal WspolczynnikBil { get; set; }
        public decimal KwotaAm { get; set; }
        public decimal KwotaUm { get; set; }
        public int UwzglKsgBadRozw { get; set; }
        public Zaklad Zaklad { get; set; }
    }
}
