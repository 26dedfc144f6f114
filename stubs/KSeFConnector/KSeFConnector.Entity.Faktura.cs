// Stand-in for the e-invoicing SDK (KSeFConnector.*), namespaces KSeFConnector.Entity.Faktura.*: the
// invoice of the public schemas FA(3) and FA(2) as entity classes, serialised to and from XML by
// XmlSerializer. One model serves sending and downloading.
using System;
using System.Xml.Serialization;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;

namespace KSeFConnector.Entity.Faktura
{
    /// <summary>An invoice entity of one of the schemas.</summary>
    public interface IFaktura
    {
        Naglowek Naglowek { get; set; }
        PodmiotPodatnik Podmiot1 { get; set; }
        PodmiotNabywca Podmiot2 { get; set; }
        Podmiot3[] Podmiot3 { get; set; }
        Stopka Stopka { get; set; }
    }
}

namespace KSeFConnector.Entity.Faktura.FA3
{
    [XmlRoot("Faktura", Namespace = Namespace)]
    public class Faktura : IFaktura
    {
        public const string Namespace = "http://crd.gov.pl/wzor/2025/06/25/13775/";

        public Naglowek Naglowek { get; set; }
        public PodmiotPodatnik Podmiot1 { get; set; }
        public PodmiotNabywca Podmiot2 { get; set; }
        [XmlElement("Podmiot3")]
        public Podmiot3[] Podmiot3 { get; set; }
        public FA Fa { get; set; }
        public Stopka Stopka { get; set; }
    }

    public class FA
    {
        public TKodWaluty KodWaluty { get; set; }
        [XmlElement("P_1", DataType = "date")]
        public DateTime DataWystawienia { get; set; }
        [XmlElement("P_2")]
        public string NumerFaktury { get; set; }
        [XmlElement("WZ")]
        public string[] NumerWZ { get; set; }
        [XmlElement("P_6")]
        public DateTime? DataDostawy { get; set; }
        public FAOkresFa OkresFa { get; set; }
        [XmlElement("P_13_1")]
        public decimal? SumaNettoStawkaPodstawowa { get; set; }
        [XmlElement("P_14_1")]
        public decimal? SumaVATStawkaPodstawowa { get; set; }
        [XmlElement("P_14_1W")]
        public decimal? SumaVATStawkaPodstawowaPLN { get; set; }
        [XmlElement("P_13_2")]
        public decimal? SumaNettoStawkaObnizona { get; set; }
        [XmlElement("P_14_2")]
        public decimal? SumaVATStawkaObnizona { get; set; }
        [XmlElement("P_14_2W")]
        public decimal? SumaVATStawkaObnizonaPLN { get; set; }
        [XmlElement("P_13_3")]
        public decimal? SumaNettoStawkaObnizonaDruga { get; set; }
        [XmlElement("P_14_3")]
        public decimal? SumaVATStawkaObnizonaDruga { get; set; }
        [XmlElement("P_14_3W")]
        public decimal? SumaVATStawkaObnizonaDrugaPLN { get; set; }
        [XmlElement("P_13_4")]
        public decimal? SumaNettoStawkaObnizonaTrzecia { get; set; }
        [XmlElement("P_14_4")]
        public decimal? SumaVATStawkaObnizonaTrzecia { get; set; }
        [XmlElement("P_14_4W")]
        public decimal? SumaVATStawkaObnizonaTrzeciaPLN { get; set; }
        [XmlElement("P_13_5")]
        public decimal? SumaNettoStawkiExportowe { get; set; }
        [XmlElement("P_14_5")]
        public decimal? SumaVATOSS { get; set; }
        [XmlElement("P_13_6_1")]
        public decimal? SumaNetto0_NoWDT_NoExport { get; set; }
        [XmlElement("P_13_6_2")]
        public decimal? SumaNetto0_WDT { get; set; }
        [XmlElement("P_13_6_3")]
        public decimal? SumaNetto0_Export { get; set; }
        [XmlElement("P_13_7")]
        public decimal? SumaNettoZW { get; set; }
        [XmlElement("P_13_8")]
        public decimal? SumaNettoInna { get; set; }
        [XmlElement("P_13_9")]
        public decimal? SumaNettoOOKraj { get; set; }
        [XmlElement("P_13_10")]
        public decimal? SumaNettoRS { get; set; }
        [XmlElement("P_13_11")]
        public decimal? SumaNettoMarza { get; set; }
        [XmlElement("P_15")]
        public decimal SumaBrutto { get; set; }
        public decimal? KursWalutyZ { get; set; }
        public FAAdnotacje Adnotacje { get; set; }
        public TRodzajFaktury RodzajFaktury { get; set; }
        public string PrzyczynaKorekty { get; set; }
        [XmlElement("DaneFaKorygowanej")]
        public FADaneFaKorygowanej[] DaneFaKorygowanej { get; set; }
        public string OkresFaKorygowanej { get; set; }
        [XmlElement("P_15ZK")]
        public decimal? FaKorygowanaKwotaZaplatyPrzedKorekta { get; set; }
        public decimal? KursWalutyZK { get; set; }
        [XmlElement("ZaliczkaCzesciowa")]
        public ZaliczkaCzesciowa[] ZaliczkaCzesciowa { get; set; }
        [XmlElement("FP")]
        public sbyte? FakturaDoParagonu { get; set; }
        [XmlElement("TP")]
        public sbyte? FakturaPowiazanyNabywca { get; set; }
        [XmlElement("DodatkowyOpis")]
        public KluczWartosc[] DodatkowyOpis { get; set; }
        [XmlElement("FakturaZaliczkowa")]
        public FakturaZaliczkowa[] FakturaZaliczkowa { get; set; }
        public FAFaWiersze FaWiersze { get; set; }
        public FAPlatnosc Platnosc { get; set; }
        public FAWarunkiTransakcji WarunkiTransakcji { get; set; }
        public FAZamowienie Zamowienie { get; set; }
    }

    public class FAPlatnosc
    {
        [XmlElement("Zaplacono")]
        public sbyte? PlZaplacono { get; set; }
        [XmlElement("DataZaplaty")]
        public DateTime? PlDataZaplaty { get; set; }
        [XmlElement("PlatnosciCzesciowe")]
        public FAPlatnoscPlatnosciCzesciowe[] PlatnosciCzesciowe { get; set; }
        [XmlElement("TerminPlatnosci")]
        public FAPlatnoscTerminyPlatnosci[] TerminyPlatnosci { get; set; }
        public TFormaPlatnosci? FormaPlatnosci { get; set; }
        public sbyte? PlatnoscInna { get; set; }
        public string OpisPlatnosci { get; set; }
        [XmlElement("RachunekBankowy")]
        public RachunekBankowy[] RachunekBankowy { get; set; }
    }

    public class FAPlatnoscTerminyPlatnosci
    {
        [XmlElement("Termin")]
        public DateTime? TerminPlatnosci { get; set; }
        public string TerminPlatnosciOpis { get; set; }
    }

    public class FAPlatnoscPlatnosciCzesciowe
    {
        public decimal KwotaZaplatyCzesciowej { get; set; }
        public DateTime DataZaplatyCzesciowej { get; set; }
        public TFormaPlatnosci? FormaPlatnosci { get; set; }
        public PlatnoscInna PlatnoscInna { get; set; }
    }

    public class PlatnoscInna
    {
        public string OpisPlatnosci { get; set; }
    }



}

namespace KSeFConnector.Entity.Faktura.FA2
{
    [XmlRoot("Faktura", Namespace = Namespace)]
    public class Faktura : IFaktura
    {
        public const string Namespace = "http://crd.gov.pl/wzor/2023/06/29/12648/";

        public Naglowek Naglowek { get; set; }
        public PodmiotPodatnik Podmiot1 { get; set; }
        public PodmiotNabywca Podmiot2 { get; set; }
        [XmlElement("Podmiot3")]
        public Podmiot3[] Podmiot3 { get; set; }
        public FA3.FA Fa { get; set; }
        public Stopka Stopka { get; set; }
    }
}
