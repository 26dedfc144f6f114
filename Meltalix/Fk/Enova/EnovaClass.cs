using Common.Enums;
using Common.FK.Items;
using Common.Functions;
using EnovaApi;
using Fk.Enova.Classes;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fk.Enova
{
    /// <summary>
    /// A connection to enova: an operator signed in to one enova database (a company), its
    /// dictionaries loaded at login, and the look-ups the modules run against it.
    /// </summary>
    public class EnovaClass : ProgramFkBase, IProgramFKClass
    {
        /// <summary>
        /// The signed-in database; null before login and after logout.
        /// </summary>
        public EnovaBaza Baza { get; private set; }
        public FirmaDane Firma { get; private set; }
        public List<StawkaVat> NazwyStawekVat { get; private set; } = new List<StawkaVat>();
        /// <summary>
        /// Payment methods: Nazwa and, as Wartosc, the id in enova.
        /// </summary>
        public List<DaneClass> SposobZaplaty { get; private set; } = new List<DaneClass>();
        /// <summary>
        /// Cash desk and bank account evidences: Nazwa and, as Wartosc, the id in enova.
        /// </summary>
        public List<DaneClass> EwidencjeSP { get; private set; } = new List<DaneClass>();
        /// <summary>
        /// The kinds and statuses of entities and the groups of VAT lines, Wartosc their index in enova.
        /// </summary>
        public List<DaneClass> RodzajPodmiotu { get; private set; } = new List<DaneClass>();
        public List<DaneClass> StatusPodmiotu { get; private set; } = new List<DaneClass>();
        public List<DaneClass> GrupyPoz { get; private set; } = new List<DaneClass>();

        public ProgramFKTyp TypProgramu
        {
            get { return ProgramFKTyp.Enova; }
        }

        /// <summary>
        /// The enova databases, each a company.
        /// </summary>
        protected override List<string> GetFirmyAll()
        {
            return EnovaBaza.Nazwy;
        }

        /// <summary>
        /// Signs the operator (userID) in to the database named by catalog and loads its company
        /// data and dictionaries. A failure is kept in Error and returned as false with its message
        /// in err; the previous database then stays signed in.
        /// </summary>
        public bool Zaloguj(string server, string catalog, string userID, string pass, bool winAuth, object dodatkowe, out string err)
        {
            try
            {
                var baza = EnovaBaza.Zaloguj(catalog, userID, pass);
                Baza = baza;
                LOGIN_FIRM = catalog;
                USER = userID;
                PASS = pass;
                Meltalix.Business.ContextApp.LastLoginUser = userID;
                Firma = new FirmaDane { NazwaProgramFK = catalog, NIP = baza.NIP, Nazwa = baza.NazwaFirmy };
                LoadParameters();
                err = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                Error = ex;
                err = ex.Message;
                return false;
            }
        }

        public void Wyloguj()
        {
            Baza = null;
        }

        /// <summary>
        /// Signs the same operator in to the company's database; false, with Error set, when that
        /// fails.
        /// </summary>
        public bool ZmienFirme(ZmienFirmeParam p)
        {
            return Zaloguj(string.Empty, p.Firma, USER, PASS, false, null, out _);
        }

        public override void LoadParameters()
        {
            KontrahenciList = Baza.Kontrahenci.Select(k => (IKontrahentItem)new KontrahentEnovaItem
            {
                ID = k.ID,
                Akronim = k.Kod,
                Nazwa = k.Nazwa,
                NIP = k.NIP,
                PESEL = k.PESEL,
                Ulica = k.Ulica,
                NrDomu = k.NrDomu,
                NrLokalu = k.NrLokalu,
                KodPocztowy = k.KodPocztowy,
                Miejscowosc = k.Miejscowosc,
                Poczta = k.Poczta,
                Gmina = k.Gmina,
                Powiat = k.Powiat,
                IsoCode = k.Kraj,
                RodzajPodmiotu = k.RodzajPodmiotu,
                RodzajPodmiotuZakup = k.RodzajPodmiotuZakup
            }).ToList();
            NazwyStawekVat = Baza.StawkiVat.Select(s => new StawkaVat { ID = s.ID, Nazwa = s.Kod, Wartosc = s.Procent }).ToList();
            SposobZaplaty = Baza.SposobyZaplaty.Select(s => new DaneClass(s.Nazwa, s.ID)).ToList();
            FormyPlatnosci = Baza.SposobyZaplaty.Select(s => s.Nazwa).ToList();
            EwidencjeSP = Baza.EwidencjeSP.Select(e => new DaneClass(e.Nazwa, e.ID)).ToList();
            RodzajPodmiotu = EnovaBaza.RodzajePodmiotu.Select((n, i) => new DaneClass(n, i)).ToList();
            StatusPodmiotu = EnovaBaza.StatusyPodmiotu.Select((n, i) => new DaneClass(n, i)).ToList();
            GrupyPoz = EnovaBaza.GrupyPozycji.Select((n, i) => new DaneClass(n, i)).ToList();
            ParamsLoaded = true;
        }

        public KontrahentEnovaItem GetKontrahentByAkronim(string akronim)
        {
            return GetKontrahentItemByAkronim(akronim) as KontrahentEnovaItem;
        }

        public bool KontrahentExist(string nip)
        {
            return KontrahentExistByNip(nip).Exist;
        }

        public ExistResult KontrahentExistByNip(string nip)
        {
            var k = Baza.Kontrahenci.FirstOrDefault(a => a.NIP == nip);
            return new ExistResult { Exist = k != null, ItemId = k?.ID };
        }

        public bool KontrahentExistByPESEL(string pesel)
        {
            return Baza.Kontrahenci.Any(a => a.PESEL == pesel);
        }

        public bool KontrahentKodExist(string kod)
        {
            return Baza.Kontrahenci.Any(a => a.Kod == kod);
        }

        /// <summary>
        /// Whether a document of the register has this invoice number, of any contractor.
        /// </summary>
        public bool RejestrExist(string numer)
        {
            return Baza.Dokumenty.Any(d => d.NumerDokumentu == numer);
        }

        /// <summary>
        /// Whether the contractor (by its id) has a document of this invoice number.
        /// </summary>
        public bool DocumentExist(string nrDok, object idKnt)
        {
            return Baza.Dokumenty.Any(d => d.NumerDokumentu == nrDok && d.Kontrahent.ID == Convert.ToInt32(idKnt));
        }

        /// <summary>
        /// The rate of the name, ignoring case, or of the name followed by % ("23" finds "23%");
        /// null when enova has none.
        /// </summary>
        public StawkaVat StawkaVatByName(string nazwa)
        {
            return NazwyStawekVat.FirstOrDefault(s => string.Equals(s.Nazwa, nazwa, StringComparison.OrdinalIgnoreCase) || s.Nazwa == nazwa + "%");
        }

        /// <summary>
        /// The evidence the payment method (by its id) pays into, or null.
        /// </summary>
        public DaneClass SearchEwidencjaSPBySposobZapl(int sposobZaplaty)
        {
            var ewidencja = Baza.SposobyZaplaty.FirstOrDefault(s => s.ID == sposobZaplaty)?.Ewidencja;
            return EwidencjeSP.FirstOrDefault(e => e.Wartosc == ewidencja?.ID);
        }

        /// <summary>
        /// The evidence marked as default in enova, or null.
        /// </summary>
        public DaneClass EwidencjaSPDefault()
        {
            var ewidencja = Baza.EwidencjeSP.FirstOrDefault(e => e.Domyslna);
            return EwidencjeSP.FirstOrDefault(e => e.Wartosc == ewidencja?.ID);
        }

        /// <summary>
        /// The number the next document of the definition gets today.
        /// </summary>
        public string GetDocumentNumerFromDef(DaneIdKodClass definicja)
        {
            return Baza.NastepnyNumer(Baza.Definicje.First(d => d.Symbol == definicja.Kod), DateTime.Today);
        }

        /// <summary>
        /// The definitions of the purchase or the sales register: id, symbol as Kod, and name.
        /// </summary>
        public override List<DaneIdKodClass> GetDefinicjeDok(TypDefinicjiDok t)
        {
            return Baza.Definicje.Where(d => d.Zakup == (t == TypDefinicjiDok.Zakup)).Select(d => new DaneIdKodClass(d.ID, d.Symbol, d.Nazwa, null)).ToList();
        }

        /// <summary>
        /// The register document of the id as a RejestrVatEnovaItem, or null.
        /// </summary>
        public IRejestrVat GetRVatByID(string id)
        {
            var d = Baza.Dokumenty.FirstOrDefault(a => a.ID.ToString() == id);
            if (d == null) return null;
            var r = new RejestrVatEnovaItem
            {
                ID = d.ID,
                TypRejestru = d.Definicja.Zakup ? TypRejestru.Zakupu : TypRejestru.Sprzedaz,
                DefinicjaDokumentu = new DaneIdKodClass(d.Definicja.ID, d.Definicja.Symbol, d.Definicja.Nazwa, null),
                DefDokumentu = new DefDokumentuFk { Symbol = d.Definicja.Symbol },
                Dokument = d.Numer,
                NumerDokumentu = d.NumerDokumentu,
                NumerDodatkowy = d.NumerDodatkowy,
                Podmiot = KontrahenciList.FirstOrDefault(k => k.ID == d.Kontrahent.ID),
                DataWplywu = d.DataWplywu,
                DataEwidencji = d.DataEwidencji,
                DataWystawienia = d.DataWystawienia,
                DataOperacji = d.DataOperacji,
                Opis = d.Opis,
                DataZaewidencjonowania = d.DataZaewidencjonowania,
                RodzajPodmiotu = RodzajPodmiotu.FirstOrDefault(a => a.Wartosc == d.RodzajPodmiotu),
                StatusPodmiotu = StatusPodmiotu.FirstOrDefault(a => a.Wartosc == d.StatusPodmiotu),
                PodlegaVAT = d.PodlegaVAT,
                DefinicjaPowstaniaObowiazku = new DaneIdKodClass(d.PowstanieObowiazkuID, null, null, null),
                Platnosci = d.Platnosci.Select(p => new PlatnoscItem
                {
                    Rodzaj = p.Zobowiazanie ? PlatnoscRodzaj.Zobowiazania : PlatnoscRodzaj.Naleznosci,
                    Kwota = p.Kwota,
                    Termin = p.Termin,
                    SposobZaplaty = SposobZaplaty.FirstOrDefault(s => s.Wartosc == p.SposobZaplaty?.ID),
                    EwidencjaSP = EwidencjeSP.FirstOrDefault(e => e.Wartosc == p.Ewidencja?.ID)
                }).ToList()
            };
            foreach (var p in d.Pozycje)
                r.AddPozycja(this, p.Netto, p.VAT, p.Netto + p.VAT, p.Stawka.ID);
            return r;
        }

        /// <summary>
        /// Documents of the purchase or the sales register registered in the month of okres, in
        /// the company's database (signed in to with the same operator).
        /// </summary>
        public int GetIloscDokByOkres(TypRejestru typRejestru, DateTime okres, string firma)
        {
            return EnovaBaza.Zaloguj(GetDatabaseName(firma), USER, PASS).Dokumenty
                .Count(d => d.Definicja.Zakup == (typRejestru == TypRejestru.Zakupu) && d.DataEwidencji.Year == okres.Year && d.DataEwidencji.Month == okres.Month);
        }

        public override bool FakturaSprzExist(DateTime dataDok, string nip, decimal nettoRazem)
        {
            return Baza.Dokumenty.Any(d => !d.Definicja.Zakup && d.DataWystawienia.Date == dataDok.Date && d.Kontrahent.NIP == nip && d.Pozycje.Sum(p => p.Netto) == nettoRazem);
        }

        /// <summary>
        /// An enova database is named after its company.
        /// </summary>
        public string GetDatabaseName(string firma)
        {
            return firma;
        }

        /// <summary>
        /// An online invoice as a sales register document: one line per VAT rate with the PLN
        /// amounts, the definition of ImportParams.RejestrId (none takes the first sales one).
        /// </summary>
        public override IAddedObject FakturyOnlineToRvatItem(FakturyOnline f, IKontrahentItem k, ImportParams importParam)
        {
            var r = new RejestrVatEnovaItem
            {
                TypRejestru = TypRejestru.Sprzedaz,
                NumerDokumentu = f.Numer,
                Podmiot = k,
                DataWplywu = f.DataWystawienia.Value,
                DataEwidencji = f.DataWystawienia.Value,
                DataWystawienia = f.DataWystawienia,
                DataOperacji = f.DataSprzedazy,
                Opis = importParam.Opis,
                DefinicjaDokumentu = GetDefinicjeDok(TypDefinicjiDok.Sprzedaz).FirstOrDefault(d => d.ID == importParam.RejestrId)
            };
            foreach (var v in f.PozycjeVatOnline.GroupBy(a => a.StawkaVat))
                r.AddPozycja(this, v.Sum(a => a.WartoscNetto.Value), v.Sum(a => a.WartoscVat.Value), v.Sum(a => a.WartoscBrutto.Value), StawkaVatByName(v.Key.Value.DescriptionAttr()).ID);
            return r;
        }

        /// <summary>
        /// enova's settlements are not read: no payment schedule items.
        /// </summary>
        public List<PreliminarzItem> LoadPrzeliminarzData(LoadPreliminarzParams p)
        {
            return new List<PreliminarzItem>();
        }

        public List<PreliminarzItem> GetPreliminarzByPodmiot(DateTime dataOd, DateTime dataDo, string podmiotId)
        {
            return new List<PreliminarzItem>();
        }

        public List<PreliminarzItem> GetPreliminarzPrzeterminowaneByPodmiot(string firma, DateTime data, string podmiotId)
        {
            return new List<PreliminarzItem>();
        }

        /// <summary>
        /// enova's JPK codes are not loaded: always null.
        /// </summary>
        public KodJPKVatItem GetKodJpkPanelOnline(string kod)
        {
            return null;
        }

        protected override List<DaneIdKodClass> GetTowaryUslugi()
        {
            return new List<DaneIdKodClass>();
        }

        public override List<ValueItem> GetMagazyny()
        {
            return new List<ValueItem>();
        }
    }
}
