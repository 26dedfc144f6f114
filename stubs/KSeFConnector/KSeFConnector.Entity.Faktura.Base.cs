// Stand-in for the e-invoicing SDK (KSeFConnector.*), namespace KSeFConnector.Entity.Faktura.Base:
// the parts of an invoice the schemas share (header, parties, address, lines, payment, orders,
// transaction terms, footer). Members are those the code reads and writes.
using System;
using System.Xml.Serialization;
using KSeFConnector.Entity.Enums;

namespace KSeFConnector.Entity.Faktura.Base
{
    public class Naglowek
    {
        public NaglowekKodFormularza KodFormularza { get; set; }
        public byte WariantFormularza { get; set; }
        public DateTime DataWytworzeniaFa { get; set; }
        public string NazwaSystemuERP { get; set; }
    }

    public class NaglowekKodFormularza
    {
        [XmlAttribute("kodSystemowy")]
        public string KodSystemowy { get; set; }
        [XmlAttribute("wersjaSchemy")]
        public string WersjaSchemy { get; set; }
        [XmlText]
        public string Value { get; set; } = "FA";
    }

    public class Stopka
    {
        [XmlElement("Informacje")]
        public StopkaInformacje[] Informacje { get; set; }
        [XmlElement("Rejestry")]
        public StopkaRejestry[] Rejestry { get; set; }
    }

    public class StopkaInformacje
    {
        public string StopkaFaktury { get; set; }
    }

    public class StopkaRejestry
    {
        public string StopkaKRS { get; set; }
        public string StopkaREGON { get; set; }
        public string StopkaBDO { get; set; }
    }

    /// <summary>What every party of an invoice has besides its identification.</summary>
    public abstract class PodmiotBase
    {
        public string EORI { get; set; }
        public Adres Adres { get; set; }
        public string Email { get; set; }
        public string[] Telefon { get; set; }
        [XmlElement("DaneKontaktowe")]
        public DaneKontaktowe[] DaneKontaktowe { get; set; }
    }

    public class PodmiotPodatnik : PodmiotBase
    {
        public TKodyKrajowUE? PodatnikPrefiksNIP { get; set; }
        public DaneIdentyfikacyjnePodatnik DaneIdentyfikacyjne { get; set; }
    }

    public class PodmiotNabywca : PodmiotBase
    {
        public DaneIdentyfikacyjneNabywca DaneIdentyfikacyjne { get; set; }
        public bool JST { get; set; }
        public bool GV { get; set; }
    }

    public class Podmiot3 : PodmiotBase
    {
        public DaneIdentyfikacyjnePodmiot3 DaneIdentyfikacyjne { get; set; }
        public TRolaPodmiotu3? Podmiot3Rola { get; set; }
        public int? Podmiot3RolaInna { get; set; }
        public string Podmiot3OpisRoli { get; set; }
        public decimal? Podmiot3Udzial { get; set; }
        public string Podmiot3Numerklienta { get; set; }
    }

    public class DaneIdentyfikacyjnePodatnik
    {
        public string NIP { get; set; }
        public string Nazwa { get; set; }
    }

    /// <summary>The identification of a party that may be domestic, from the EU or from abroad.</summary>
    public abstract class DaneIdentyfikacyjneBase
    {
        public string NIP { get; set; }
        public TKodyKrajowUE? KodUE { get; set; }
        public string NrVatUE { get; set; }
        public TKodKraju? KodKraju { get; set; }
        public string NrID { get; set; }
        public bool BrakId { get; set; }
        public string Nazwa { get; set; }
    }

    public class DaneIdentyfikacyjneNabywca : DaneIdentyfikacyjneBase
    {
        public string ImiePierwsze { get; set; }
        public string Nazwisko { get; set; }
    }

    public class DaneIdentyfikacyjnePodmiot3 : DaneIdentyfikacyjneBase
    {
        public string IDWew { get; set; }
    }

    public class DaneIdentyfikacyjnePrzewoznik : DaneIdentyfikacyjneBase
    {
    }

    public class Adres
    {
        public TKodKraju KodKraju { get; set; }
        public string PelnyAdres { get; set; }
        public string Wojewodztwo { get; set; }
        public string Powiat { get; set; }
        public string Gmina { get; set; }
        public string Ulica { get; set; }
        public string NrDomu { get; set; }
        public string NrLokalu { get; set; }
        public string Miejscowosc { get; set; }
        public string KodPocztowy { get; set; }
        public string Poczta { get; set; }
        public string GLN { get; set; }
    }

    public class DaneKontaktowe
    {
        public string Email { get; set; }
        public string Telefon { get; set; }
    }

    public class FAAdnotacje
    {
        public sbyte MetodaKasowa { get; set; }
        public sbyte Samofakturowanie { get; set; }
        public sbyte OdwrotneObciazenie { get; set; }
        public sbyte PodzielonaPlatnosc { get; set; }
        public sbyte SprzedazZwolniona { get; set; }
        public string SprzedazZWUstawa { get; set; }
        public string SprzedazZWDyrektywa { get; set; }
        public string SprzedazZWPodstawa { get; set; }
        public sbyte NSTWDT { get; set; }
        [XmlElement("NowySrodekTransportu")]
        public FANowySrodekTransportu[] NowySrodekTransportu { get; set; }
        public sbyte FakturaUproszczona { get; set; }
        public sbyte FakturaVATMarza { get; set; }
        public sbyte MarzaBiuraPodrozy { get; set; }
        public sbyte MarzaTowaryUzywane { get; set; }
        public sbyte MarzaDzielaSztuki { get; set; }
        public sbyte MarzaKolekcjonerskieAntyki { get; set; }
    }

    public class FAFaWiersze
    {
        [XmlElement("FaWiersz")]
        public FAFaWierszeFaWiersz[] FaWiersz { get; set; }
    }

    public class FAFaWierszeFaWiersz
    {
        public string ElementLp { get; set; }
        public string ElementNazwa { get; set; }
        public string Indeks { get; set; }
        public string ElementEAN { get; set; }
        public string ElementPKWiU { get; set; }
        public string ElementKodCN { get; set; }
        public string ElementJM { get; set; }
        public decimal? ElementIlosc { get; set; }
        public decimal? ElementCenaNetto { get; set; }
        public decimal? ElementCenaBrutto { get; set; }
        public decimal? ElementWartoscNetto { get; set; }
        public decimal? ElementWartoscBrutto { get; set; }
        public TStawkaPodatku? ElementStawkaVAT { get; set; }
        public decimal? ElementStawkaVATOSS { get; set; }
        public TGTU? ElementGrupaJPK { get; set; }
        public TOznaczenieProcedury? ElementProceduraJPK { get; set; }
        public decimal? ElementKursWaluty { get; set; }
    }

    public class FAZamowienie
    {
        public decimal ZamWartoscBrutto { get; set; }
        public string ZamLiczbaWierszy { get; set; }
        [XmlElement("ZamowienieWiersz")]
        public FAZamowienieZamowienieWiersz[] ZamowienieWiersz { get; set; }
    }

    public class FAZamowienieZamowienieWiersz
    {
        public string ZamElementLp { get; set; }
        public string ZamElementNazwa { get; set; }
        public string IndeksZam { get; set; }
        public string ZamElementEAN { get; set; }
        public string ZamElementKodCN { get; set; }
        public string ZamElementJM { get; set; }
        public decimal? ZamElementIlosc { get; set; }
        public decimal? ZamElementCenaNetto { get; set; }
        public decimal? ZamElementWartoscNetto { get; set; }
        public decimal? ZamElementKwotaVAT { get; set; }
        public TStawkaPodatku? ZamElementStawkaVAT { get; set; }
        public decimal? ZamElementStawkaVATOSS { get; set; }
        public TGTU? ZamElementGrupaJPK { get; set; }
        public TOznaczenieProceduryZ? ZamElementProceduraJPK { get; set; }
        public decimal? ZamElementKursWaluty { get; set; }
        public sbyte? ElementZal15OO { get; set; }
    }

    public class FAWarunkiTransakcji
    {
        [XmlElement("Umowy")]
        public FAWarunkiTransakcjiUmowy[] Umowy { get; set; }
        [XmlElement("Zamowienia")]
        public FAWarunkiTransakcjiZamowienia[] Zamowienia { get; set; }
        [XmlElement("NrPartiiTowaru")]
        public string[] WarunkiTransakcjiNrPartiiTowaru { get; set; }
        public string WarunkiTransakcjiWarunkiDostawy { get; set; }
        public decimal? WarunkiTransakcjiKursUmowny { get; set; }
        public TKodWaluty? WarunkiTransakcjiWalutaUmowna { get; set; }
        [XmlElement("Transport")]
        public FAWarunkiTransakcjiTransport[] Transport { get; set; }
        public sbyte? PodmiotPosredniczacy { get; set; }
    }

    public class FAWarunkiTransakcjiUmowy
    {
        public DateTime? WarunkiTransakcjiDataUmowy { get; set; }
        public string WarunkiTransakcjiNrUmowy { get; set; }
    }

    public class FAWarunkiTransakcjiZamowienia
    {
        public DateTime? WarunkiTransakcjiDataZamowienia { get; set; }
        public string WarunkiTransakcjiNrZamowienia { get; set; }
    }

    public class FAWarunkiTransakcjiTransport
    {
        public TRodzajTransportu? WarunkiTransakcjiRodzajTransportu { get; set; }
        public sbyte? WarunkiTransakcjiTransportInny { get; set; }
        public string WarunkiTransakcjiOpisInnegoTransportu { get; set; }
        public FAWarunkiTransakcjiTransportPrzewoznik Przewoznik { get; set; }
        public string WarunkiTransakcjiNrZleceniaTransportu { get; set; }
        public TLadunek? WarunkiTransakcjiOpisLadunku { get; set; }
        public sbyte? WarunkiTransakcjiLadunekInny { get; set; }
        public string WarunkiTransakcjiOpisInnegoLadunku { get; set; }
        public string WarunkiTransakcjiJednostkaOpakowania { get; set; }
        public DateTime? WarunkiTransakcjiDataGodzRozpTransportu { get; set; }
        public DateTime? WarunkiTransakcjiDataGodzZakTransportu { get; set; }
        public Adres WysylkaZ { get; set; }
        [XmlElement("WysylkaPrzez")]
        public Adres[] WysylkaPrzez { get; set; }
        public Adres WysylkaDo { get; set; }
    }

    public class FAWarunkiTransakcjiTransportPrzewoznik
    {
        public DaneIdentyfikacyjnePrzewoznik DaneIdentyfikacyjne { get; set; }
        public Adres AdresPrzewoznika { get; set; }
    }

    public class FADaneFaKorygowanej
    {
        public DateTime DataWystFaKorygowanej { get; set; }
        public string NrFaKorygowanej { get; set; }
        public string NrKSeFFaKorygowanej { get; set; }
    }

    public class FakturaZaliczkowa
    {
        public string NrKSeFFaZaliczkowej { get; set; }
        public string NrFaZaliczkowej { get; set; }
    }

    public class ZaliczkaCzesciowa
    {
        public DateTime P_6Z { get; set; }
        public decimal P_15Z { get; set; }
        public decimal? KursWalutyZW { get; set; }
    }

    public class FAOkresFa
    {
        public DateTime? DataSprzedazyOd { get; set; }
        public DateTime? DataSprzedazyDo { get; set; }
    }

    public class FANowySrodekTransportu
    {
        public int NrWierszaNST { get; set; }
        public DateTime? NSTDataDopuszczenia { get; set; }
        public string NSTMarka { get; set; }
        public string NSTModel { get; set; }
        public string NSTKolor { get; set; }
        public string NSTNrRej { get; set; }
        public string NSTRokProd { get; set; }
        public string NSTPrzebieg { get; set; }
        public string NSTPowGodzRobocze { get; set; }
        public string NSTPlywGodzRobocze { get; set; }
        public string NSTTyp { get; set; }
        public string NSTNrFabryczny { get; set; }
        public string NSTNrKadluba { get; set; }
        public string NSTNrNadwozia { get; set; }
        public string NSTNrPodwozia { get; set; }
        public string NSTNrRamy { get; set; }
        public string NSTVIN { get; set; }
    }

    public class KluczWartosc
    {
        public string NrWiersza { get; set; }
        public string Klucz { get; set; }
        public string Wartosc { get; set; }
    }

    public class RachunekBankowy
    {
        public string NrRachunkuPL { get; set; }
        public string NrRachunkuZagr { get; set; }
        public string NrRachunkuSWIFT { get; set; }
        public string NazwaBanku { get; set; }
    }
}
