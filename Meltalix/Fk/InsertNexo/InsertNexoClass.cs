using Common.Enums;
using Common.FK.Items;
using Common.Functions;
using Fk.InsertNexo.ApiItems;
using Fk.InsertNexo.Dialogs;
using InsERT.Moria.EwidencjaVAT;
using InsERT.Moria.Sfera;
using Meltalix.Data;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Fk.InsertNexo
{
    /// <summary>
    /// Connection to InsERT nexo through its SDK running in this process (the Sfera session): signs
    /// in to a company database of the SQL server set in the configuration, loads the lookup lists
    /// and answers the connector's queries from the session.
    /// </summary>
    public class InsertNexoClass : ProgramFkBase, IInsertNexoFkClass
    {
        /// <summary>
        /// Set in Init; GetFirmyAll, Zaloguj with an empty server and GetIloscDokByOkres all need
        /// Init to have run first.
        /// </summary>
        private SqlConnectionVars sqlConnectionVars;

        /// <summary>
        /// The signed-in session; null before Zaloguj and after Wyloguj.
        /// </summary>
        public Uchwyt Sfera { get; private set; }
        public FirmaDane Firma { get; private set; }
        public ProgramFKTyp TypProgramu => ProgramFKTyp.InsertNexo;
        public List<StawkaVat> NazwyStawekVat { get; private set; } = new List<StawkaVat>();
        public List<DaneIdKodClass> Opisy { get; private set; } = new List<DaneIdKodClass>();
        public List<DaneClass> RodzajeZakupu { get; private set; } = new List<DaneClass>();
        public List<DaneClass> RodzajeOdliczen { get; private set; } = new List<DaneClass>();
        public List<DaneClass> EkspoatacjePojazdu { get; private set; } = new List<DaneClass>();
        public List<DaneClass> RodzajeIdentyfikatorowPodatkowegoPodmiotu { get; set; } = new List<DaneClass>();
        public List<TransakcjaVatNexoItem> TransakcjeZakupu { get; private set; } = new List<TransakcjaVatNexoItem>();
        public List<TransakcjaVatNexoItem> TransakcjeSprzedazy { get; private set; } = new List<TransakcjaVatNexoItem>();
        public List<RejestrVatNexoItem> RejestryVatZakupu { get; private set; } = new List<RejestrVatNexoItem>();
        public List<RejestrVatNexoItem> RejestryVatSprzedazy { get; private set; } = new List<RejestrVatNexoItem>();
        public List<UjecieWKosztachItem> DoUjeciaWKosztachList { get; private set; } = new List<UjecieWKosztachItem>();
        public List<ValueItem> CeleZakupu { get; set; } = new List<ValueItem>();
        public List<ValueItem> TypyDokumentowJpkZakup { get; set; } = new List<ValueItem>();
        public List<ValueItem> TypyDokumentowJpkSprzedaz { get; set; } = new List<ValueItem>();
        public List<KodJPKVatItem> GrupyAsortymentuJpk { get; set; } = new List<KodJPKVatItem>();
        public List<KodJPKVatItem> ProceduryJpk { get; set; } = new List<KodJPKVatItem>();
        public List<ValueItem> KategorieKsiegoweAll { get; set; } = new List<ValueItem>();
        public List<ValueItem> KategorieZakupu { get; set; } = new List<ValueItem>();
        public List<ValueItem> KategorieZakupuPozycje { get; set; } = new List<ValueItem>();
        public List<ValueItem> KategorieSprzedazy { get; set; } = new List<ValueItem>();
        public List<ValueItem> KategorieSprzedazyPozycje { get; set; } = new List<ValueItem>();
        public List<DaneClass> StatusyKsiegowe { get; set; } = new List<DaneClass>();
        public List<DaneClass> TransakcjeVat { get; set; } = new List<DaneClass>();
        public List<ValueItem> StawkiRyczaltu { get; set; } = new List<ValueItem>();
        public List<ValueItem> PodtypyRozrachunkow { get; private set; } = new List<ValueItem>();

        /// <summary>
        /// Reads the SQL server settings of nexo from the configuration; throws when they are
        /// missing. A signed-in session is kept.
        /// </summary>
        public override void Init(IContextApp contextApp)
        {
            // The value is a JSON object loaded into SqlConnectionVars; only its Server is used in
            // this class.
            string sqlConnection = ConfiguractionWrapper.GetConfigValue<string>(KonfiguracjaField.INSERT_NEXO_CONNECTION_STRING, contextApp.DbSession);
            if (string.IsNullOrEmpty(sqlConnection))
            {
                throw new Exception("Brak ustawień serwera SQL programu Insert Nexo.\nPrzejdź do konfiguracji aby ustawić.");
            }
            this.sqlConnectionVars = new SqlConnectionVars(Common.Enums.DbType.Sql);
            this.sqlConnectionVars.LoadJsonObject(sqlConnection);
            // The server settings are in place before the base Init runs.
            base.Init(contextApp);
        }

        /// <summary>
        /// Companies whose databases (named as GetDatabaseName gives) are on the configured server.
        /// </summary>
        protected override List<string> GetFirmyAll()
        {
            // Only databases with the Nexo_ prefix are kept, and the 5-character prefix is cut
            // off, so "Nexo_ABC" lists as "ABC". This is the reverse of GetDatabaseName.
            return Uchwyt.PodajBazy(sqlConnectionVars.Server).Where(b => b.StartsWith("Nexo_")).Select(b => b.Substring(5)).ToList();
        }

        /// <summary>
        /// Opens the session on the company (catalog) as the nexo operator userID, then loads the
        /// lookup lists. An empty server means the configured one. Failures come back as false with
        /// the message in err.
        /// </summary>
        public bool Zaloguj(string server, string catalog, string userID, string pass, bool winAuth, object dodatkowe, out string err)
        {
            try
            {
                // Any previous session is disposed before the new login is tried.
                Sfera?.Dispose();
                Sfera = Uchwyt.Zaloguj(string.IsNullOrEmpty(server) ? sqlConnectionVars.Server : server, GetDatabaseName(catalog), userID, pass);
                // The company, user and password are kept so that GetIloscDokByOkres can open
                // sessions on other companies.
                this.LOGIN_FIRM = catalog;
                this.USER = userID;
                this.PASS = pass;
                Meltalix.Business.ContextApp.LastLoginUser = userID;
                Meltalix.Business.ContextApp.LastLoginPassword = pass;
                // A missing company name or NIP becomes an empty string.
                this.Firma = new FirmaDane { NazwaProgramFK = catalog, Nazwa = Sfera.DaneFirmy.Firma?.Nazwa ?? string.Empty, NIP = Sfera.DaneFirmy.NIP ?? string.Empty };
                // The lists load only after the session and company are set; an exception while
                // loading also returns false.
                LoadParameters();
                err = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                ContextApp.AddLogEx("Nexo=>Zaloguj", ex);
                this.Error = ex;
                err = ex.Message;
                return false;
            }
        }

        public void Wyloguj()
        {
            // With no session, this only leaves Sfera null.
            Sfera?.Dispose();
            Sfera = null;
        }

        /// <summary>
        /// Shows the company login dialog; cancel or any exception returns false and keeps the
        /// current session.
        /// </summary>
        public bool ZmienFirme(ZmienFirmeParam p)
        {
            try
            {
                var dlg = new LoginNexoDialogBase(this)
                {
                    Context = (Meltalix.Business.ContextApp)ContextApp,
                    AllFirmy = p.AllFirmy
                };
                dlg.SetDefaultFirma(p.Firma);
                // True only when the dialog closes with OK.
                return dlg.ShowDialog() == DialogResult.OK;
            }
            catch (Exception)
            {
                // Any exception gives false and is not logged.
                return false;
            }
        }

        /// <summary>
        /// Reloads every lookup list from the session.
        /// </summary>
        public override void LoadParameters()
        {
            // The contractor list is replaced, not merged. Without a company the name is the first
            // name and surname, which is a single space when both are missing.
            KontrahenciList = Sfera.Podmioty().Dane.Wszystkie().Select(p => (IKontrahentItem)new KontrahentInsertNexoItem
            {
                ID = p.Id,
                NIP = p.NIP ?? string.Empty,
                PESEL = p.Osoba?.PESEL ?? string.Empty,
                Akronim = p.NazwaSkrocona ?? string.Empty,
                Nazwa = p.Firma?.Nazwa ?? $"{p.Osoba?.Imie} {p.Osoba?.Nazwisko}"
            }).ToList();
            NazwyStawekVat = Sfera.StawkiVat().Dane.Wszystkie().Select(s => new StawkaVat { ID = s.Id, Nazwa = s.Symbol, Wartosc = s.Wartosc }).ToList();
            GetOpisy();
            // Ordered by symbol once, so the purchase and sales lists both keep that order.
            var transakcje = Sfera.TransakcjeVAT().Dane.Wszystkie().OrderBy(t => t.Symbol).ToList();
            TransakcjeZakupu = transakcje.Where(t => !t.Sprzedaz).Select(t => new TransakcjaVatNexoItem(t.Id, t.Symbol, t.Nazwa, t.RodzajZakupu)).ToList();
            TransakcjeSprzedazy = transakcje.Where(t => t.Sprzedaz).Select(t => new TransakcjaVatNexoItem(t.Id, t.Symbol, t.Nazwa, t.RodzajZakupu)).ToList();
            TransakcjeVat = transakcje.Select(t => new DaneClass(t.Nazwa, t.Id)).ToList();
            // Each register is paired with its sales flag, which is used to split the list.
            var rejestry = Sfera.RejestryVAT().Dane.Wszystkie().Select(r => (r.Sprzedaz, new RejestrVatNexoItem { ID = r.Id, Kod = r.Symbol, Nazwa = r.Nazwa, Transakcja = r.Transakcja?.Id })).ToList();
            RejestryVatZakupu = rejestry.Where(r => !r.Sprzedaz).Select(r => r.Item2).ToList();
            RejestryVatSprzedazy = rejestry.Where(r => r.Sprzedaz).Select(r => r.Item2).ToList();
            var kategorie = Sfera.KategorieKsiegowe().Dane.Wszystkie().OrderBy(k => k.Nazwa).ToList();
            // The category list and the category-line list are the same list object, so a change
            // made through one shows in the other. The same holds for the sales pair below.
            KategorieZakupu = KategorieZakupuPozycje = kategorie.Where(k => !k.Sprzedaz).Select(k => new ValueItem { Id = k.Id, Value = k.Nazwa }).ToList();
            KategorieSprzedazy = KategorieSprzedazyPozycje = kategorie.Where(k => k.Sprzedaz).Select(k => new ValueItem { Id = k.Id, Value = k.Nazwa }).ToList();
            // Purchase categories come first, then sales ones.
            KategorieKsiegoweAll = KategorieZakupu.Concat(KategorieSprzedazy).ToList();
            StawkiRyczaltu = Sfera.StawkiRyczaltowe().Dane.Wszystkie().Select(s => new ValueItem { Id = s.Id, Value = s.Nazwa }).ToList();
            Waluty = Sfera.PodajObiektTypu<InsERT.Moria.Waluty.IWaluty>().Dane.Wszystkie().Select(w => new ValueItem { Id = w.Id, Value = w.Symbol }).ToList();
            FormyPlatnosci = Sfera.FormyPlatnosci().Dane.Wszystkie().Select(f => f.Nazwa).ToList();
            // Each dictionary is asked for by the property's name through nameof, so renaming a
            // property changes which dictionary is read.
            RodzajeZakupu = DaneSlownika(nameof(RodzajeZakupu));
            RodzajeOdliczen = DaneSlownika(nameof(RodzajeOdliczen));
            EkspoatacjePojazdu = DaneSlownika(nameof(EkspoatacjePojazdu));
            RodzajeIdentyfikatorowPodatkowegoPodmiotu = DaneSlownika(nameof(RodzajeIdentyfikatorowPodatkowegoPodmiotu));
            CeleZakupu = WartosciSlownika(nameof(CeleZakupu));
            TypyDokumentowJpkZakup = WartosciSlownika(nameof(TypyDokumentowJpkZakup));
            TypyDokumentowJpkSprzedaz = WartosciSlownika(nameof(TypyDokumentowJpkSprzedaz));
            PodtypyRozrachunkow = WartosciSlownika(nameof(PodtypyRozrachunkow));
            GrupyAsortymentuJpk = Sfera.Slownik(nameof(GrupyAsortymentuJpk)).Select(p => new KodJPKVatItem { Id = p.Id, Kod = p.Kod }).ToList();
            ProceduryJpk = Sfera.Slownik(nameof(ProceduryJpk)).Select(p => new KodJPKVatItem { Id = p.Id, Kod = p.Kod }).ToList();
            // Fixed here, as in the API connector: the bookkeeping statuses (no 3 to 5) and the
            // cost shares of vehicle expenses (no ID 2).
            StatusyKsiegowe = new List<DaneClass> { new DaneClass("Brak", 0), new DaneClass("Nieopisany", 1), new DaneClass("Opisany", 2), new DaneClass("Nie podlega księgowaniu", 6) };
            // ProcentOdliczenie is a fraction: 0.75M means 75 percent.
            DoUjeciaWKosztachList = new List<UjecieWKosztachItem>
            {
                new UjecieWKosztachItem { Nazwa = "100% (2018/leasing)", ID = 0, ProcentOdliczenie = 1M },
                new UjecieWKosztachItem { Nazwa = "75% (pojazd firmowy)", ID = 1, ProcentOdliczenie = 0.75M },
                new UjecieWKosztachItem { Nazwa = "20% (pojazd wspólnika)", ID = 3, ProcentOdliczenie = 0.2M },
                new UjecieWKosztachItem { Nazwa = "Leasing proporcjonalnie", ID = 4, ProcentOdliczenie = 1M },
                new UjecieWKosztachItem { Nazwa = "Leasing proporcjonalnie (pojazd elektryczny)", ID = 5, ProcentOdliczenie = 1M }
            };
            // Set only after every list has loaded; an exception above leaves it unchanged.
            ParamsLoaded = true;
        }

        private List<DaneClass> DaneSlownika(string slownik) => Sfera.Slownik(slownik).Select(p => new DaneClass(p.Nazwa, p.Id)).ToList();

        private List<ValueItem> WartosciSlownika(string slownik) => Sfera.Slownik(slownik).Select(p => new ValueItem { Id = p.Id, Value = p.Nazwa }).ToList();

        /// <summary>
        /// Descriptions as the description creator stores them: Kod is the text, Nazwa the remarks.
        /// </summary>
        public void GetOpisy()
        {
            Opisy = Sfera.OpisyOperacjiGospodarczych().Dane.Wszystkie().Select(o => new DaneIdKodClass(o.Id, o.Tekst, o.Uwagi, null)).ToList();
        }

        public List<string> GetKrajeSource()
        {
            return Sfera.Panstwa().Dane.Wszystkie().Select(p => p.Nazwa).ToList();
        }

        /// <summary>
        /// Settlements of the contractor, ordered by their settlement status.
        /// </summary>
        public List<PreliminarzItem> GetRozrachunki(IKontrahentItem k)
        {
            // A settlement counts as settled only when Pozostalo is exactly 0. Sorting on the
            // status text puts "Nierozliczony" before "Rozliczony", so open settlements come
            // first.
            return Sfera.Rozrachunki().Dane.Wszystkie(r => r.Podmiot?.Id == k.ID).Select(r => new PreliminarzItem
            {
                ZdarzenieId = r.Id,
                NumerFaktury = r.NumerDokumentu,
                TerminPlatnosci = r.Termin,
                KwotaFakury = r.Kwota,
                KwotaPozostalo = r.Pozostalo,
                PodmiotID = k.ID,
                StatusRozliczenie = r.Pozostalo == 0 ? "Rozliczony" : "Nierozliczony"
            }).OrderBy(a => a.StatusRozliczenie).ToList();
        }

        public List<RozliczenieItem> GetRozliczeniaByRozrachunek(int idRozrachunek)
        {
            return new List<RozliczenieItem>();
        }

        /// <summary>
        /// The saved VAT register record as an entry; null for an empty or unknown id. Lines of a
        /// simple record left at zero are not read, and amounts are in the record's currency.
        /// </summary>
        public IRejestrVat GetRVatByID(string id)
        {
            // A null or empty id returns null here; any other id must parse as an int.
            if (string.IsNullOrEmpty(id)) return null;
            var z = Sfera.ZapisyWEwidencjiVAT().Dane.Pierwszy(a => a.Id == Convert.ToInt32(id));
            if (z == null) return null;
            bool zakup = z.Typ == TypEwidencjiVAT.Zakup;
            // No currency, or PLN in any letter case, counts as zloty: the lines then take the PLN
            // amounts, otherwise the amounts in the currency.
            bool zlotowka = z.Waluta == null || z.Waluta.Symbol.ToUpper() == "PLN";
            var r = new RejestrVatInsertNexoItem
            {
                ID = z.Id,
                TypRejestru = zakup ? TypRejestru.Zakupu : TypRejestru.Sprzedaz,
                CzyZapisProsty = z.Prosty,
                NumerDokumentu = z.NumerDokumentu,
                DataWystawienia = z.DataWystawienia,
                DataDokumentu = z.DataDokumentu,
                DataOtrzymania = z.DataSprzedazyOtrzymania,
                DataZakDost = z.DataZakonczeniaDostawy,
                WplywNaRozliczenieVat = z.WplywaNaRozliczenieVAT,
                MiesiacOdliczenia = z.DaneDodatkowe.MiesiacNaliczenia,
                Opis = z.DaneDodatkowe.Opis ?? string.Empty,
                KursWaluty = z.DaneDodatkowe.Kurs,
                Kontrahent = KontrahenciList.FirstOrDefault(k => k.ID == z.Podmiot?.Id),
                Waluta = Waluty.FirstOrDefault(w => (Guid)w.Id == z.Waluta?.Id),
                Rejestr = (zakup ? RejestryVatZakupu : RejestryVatSprzedazy).FirstOrDefault(a => a.ID == z.DaneDodatkowe.Rejestr?.Id),
                Transakcja = (zakup ? TransakcjeZakupu : TransakcjeSprzedazy).FirstOrDefault(a => a.ID == z.DaneDodatkowe.Transakcja?.Id),
                TypDokumentuJpk = (zakup ? TypyDokumentowJpkZakup : TypyDokumentowJpkSprzedaz).FirstOrDefault(a => Convert.ToInt32(a.Id) == z.TypDokumentuJPK),
                KodyJpkVat = ProceduryJpk.Where(k => (z.ProceduraJPK & k.Id) != 0).ToList(),
                GrupyAsortymentuJpk = GrupyAsortymentuJpk.Where(k => (z.GrupaTowarowIUslugJPK & k.Id) != 0).ToList(),
                RozrachunekId = z.Rozrachunek?.Id
            };
            // Lines whose four amounts are all zero are skipped.
            foreach (var p in z.Pozycje.Where(p => p.Netto != 0 || p.VAT != 0 || p.NettoWWalucie != 0 || p.VATWWalucie != 0))
            {
                var pozycja = new PozycjaVatInsertNexo(this, r.TypRejestru, NazwyStawekVat);
                // Gross is net plus VAT, e.g. 100 + 23 gives 123.
                decimal netto = zlotowka ? p.Netto : p.NettoWWalucie, vat = zlotowka ? p.VAT : p.VATWWalucie;
                pozycja.Init(netto, vat, netto + vat, p.Stawka.Id);
                r.Pozycje.Add(pozycja);
            }
            return r;
        }

        public ExistResult KontrahentExistByNip(string nip)
        {
            var p = Sfera.Podmioty().Dane.Pierwszy(a => a.NIP == nip);
            return new ExistResult { Exist = p != null, ItemId = p?.Id };
        }

        public bool KontrahentExistByPESEL(string pesel)
        {
            return Sfera.Podmioty().Dane.Pierwszy(a => a.Osoba?.PESEL == pesel) != null;
        }

        public bool KontrahentKodExist(string kod)
        {
            return Sfera.Podmioty().Dane.Pierwszy(a => a.NazwaSkrocona == kod || a.Sygnatura.PelnaSygnatura == kod) != null;
        }

        /// <summary>
        /// Searches the loaded contractor list; id must be a boxed int.
        /// </summary>
        public T GetKontrahentById<T>(Object id) where T : class
        {
            // Unboxing throws when id is null or not an int, as soon as the list has any
            // contractor.
            return KontrahenciList.FirstOrDefault(a => a.ID == (int)id) as T;
        }

        /// <summary>
        /// Whether a VAT register record with this number exists for the contractor with this NIP.
        /// </summary>
        public bool DocumentExist(string nrDok, object nipKnt)
        {
            // The number must match exactly, and the NIP is compared as text.
            return Sfera.ZapisyWEwidencjiVAT().Dane.Pierwszy(z => z.NumerDokumentu == nrDok && z.Podmiot?.NIP == nipKnt?.ToString()) != null;
        }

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
        /// Looks the code up among the loaded JPK goods groups and procedures; null when neither
        /// holds it.
        /// </summary>
        public KodJPKVatItem GetKodJpkPanelOnline(string kod)
        {
            // Goods groups are searched before procedures, so a code held in both resolves to the
            // group.
            return GrupyAsortymentuJpk.Concat(ProceduryJpk).FirstOrDefault(a => a.Kod == kod);
        }

        /// <summary>
        /// For example, firma "ABC" gives "Nexo_ABC".
        /// </summary>
        public string GetDatabaseName(string firma)
        {
            return "Nexo_" + firma;
        }

        public override IKontrahentItem NewKontrahent()
        {
            return new KontrahentInsertNexoItem();
        }

        /// <summary>
        /// Number of VAT register records of the kind issued in the month of okres, in the company
        /// firma (a session of its own when it is not the signed-in one).
        /// </summary>
        public int GetIloscDokByOkres(TypRejestru typRejestru, DateTime okres, string firma)
        {
            var typ = typRejestru == TypRejestru.Zakupu ? TypEwidencjiVAT.Zakup : TypEwidencjiVAT.Sprzedaz;
            // Another company gets a session of its own, opened with the stored user and password
            // and disposed in finally. The signed-in session is never disposed here.
            var sfera = firma == LOGIN_FIRM ? Sfera : Uchwyt.Zaloguj(sqlConnectionVars.Server, GetDatabaseName(firma), USER, PASS);
            try
            {
                // Records are counted by the month and year of DataWystawienia; the day of okres
                // is ignored.
                return sfera.ZapisyWEwidencjiVAT().Dane.Wszystkie(z => z.Typ == typ && z.DataWystawienia.Year == okres.Year && z.DataWystawienia.Month == okres.Month).Count();
            }
            finally
            {
                if (sfera != Sfera) sfera.Dispose();
            }
        }

        /// <summary>
        /// Whether a sales document of that day exists for the NIP with that net total.
        /// </summary>
        public override bool FakturaSprzExist(DateTime dataDok, string nip, decimal nettoRazem)
        {
            // Only the date parts are compared, and the net total must match exactly.
            return Sfera.DokumentySprzedazy().Dane.Pierwszy(d => d.DataSprzedazy.Date == dataDok.Date && d.Podmiot?.NIP == nip && d.KwotaNetto == nettoRazem) != null;
        }

        protected override List<DaneIdKodClass> GetTowaryUslugi()
        {
            return Sfera.Asortymenty().Dane.Wszystkie().Select(a => new DaneIdKodClass(a.Id, a.Symbol, a.Nazwa, null)).ToList();
        }

        /// <summary>
        /// The document definitions of the company; the session holds sales ones only.
        /// </summary>
        public override List<DaneIdKodClass> GetDefinicjeDok(TypDefinicjiDok t)
        {
            // Any other definition type gives an empty list.
            return t == TypDefinicjiDok.Sprzedaz ? Sfera.Konfiguracje().Dane.Wszystkie().Select(k => new DaneIdKodClass(k.Id, k.Symbol, k.Nazwa, null)).ToList() : new List<DaneIdKodClass>();
        }

        public override List<ValueItem> GetMagazyny()
        {
            return Sfera.Magazyny().Dane.Wszystkie().Select(m => new ValueItem { Id = m.Id, Value = m.Symbol }).ToList();
        }

        /// <summary>
        /// A sales register entry from an online invoice, one line per VAT rate (found by its
        /// symbol, e.g. "23" or "zw"), in the invoice's currency when nexo knows it.
        /// </summary>
        public override IAddedObject FakturyOnlineToRvatItem(FakturyOnline f, IKontrahentItem k, ImportParams importParam)
        {
            var r = new RejestrVatInsertNexoItem
            {
                DataOtrzymania = f.DataSprzedazy,
                DataWystawienia = f.DataWystawienia,
                DataZakDost = f.DataSprzedazy,
                MiesiacOdliczenia = f.DataWystawienia,
                NumerDokumentu = f.Numer,
                TypRejestru = TypRejestru.Sprzedaz,
                Kontrahent = k,
                Opis = importParam.Opis,
                Rejestr = RejestryVatSprzedazy.FirstOrDefault(a => a.ID == importParam.RejestrId),
                Transakcja = TransakcjeSprzedazy.FirstOrDefault(a => a.ID == importParam.KategoriaId)
            };
            // An empty currency means PLN. An unknown currency leaves Waluta null and the rate 0,
            // while the lines still take the currency amounts.
            var isPLN = string.IsNullOrEmpty(f.Waluta) || f.Waluta.ToUpper() == "PLN";
            r.Waluta = isPLN ? null : Waluty.FirstOrDefault(a => a.Value == f.Waluta);
            r.KursWaluty = r.Waluta == null ? 0 : f.WalutaKurs ?? 0;
            // The GTU codes and the procedures are joined with "|" and split again, so "A|B" and
            // "C" give three codes. Unknown or empty parts are dropped.
            r.KodyJpkVat = (f.KodyGTU + "|" + f.ProceduryVat).Split('|').Select(GetKodJpkPanelOnline).Where(a => a != null).ToList();
            var stawki = Sfera.StawkiVat().Dane.Wszystkie().ToList();
            // One line per VAT rate: the amounts of invoice lines with the same rate are summed,
            // and a missing amount counts as 0.
            foreach (var v in f.PozycjeVatOnline.GroupBy(a => a.StawkaVat))
            {
                decimal netto = v.Sum(a => (isPLN ? a.WartoscNetto : a.WartoscNettoWaluta) ?? 0), vat = v.Sum(a => (isPLN ? a.WartoscVat : a.WartoscVatWaluta) ?? 0);
                var pozycja = new PozycjaVatInsertNexo(this, TypRejestru.Sprzedaz, NazwyStawekVat);
                // The nexo rate is matched by the rate's description with the % removed, e.g.
                // "23%" becomes "23". First throws when no rate has that symbol, and Value throws
                // for a line without a rate.
                pozycja.Init(netto, vat, netto + vat, stawki.First(s => s.Symbol == v.Key.Value.DescriptionAttr().TrimEnd('%')).Id);
                r.Pozycje.Add(pozycja);
            }
            return r;
        }
    }
}
