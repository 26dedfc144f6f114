using CDNBase;
using CDNHeal;
using CDNHeal2;
using CDNHlmn;
using CDNKONFIGLib;
using CDNRVAT;
using CDNTwrb1;
using Common.Enums;
using Common.FK.Items;
using Fk.Optima.Wydruki;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using OP_KASBOLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Fk.Optima
{
    /// <summary>
    /// The connection to the accounting host through its COM automation API: signs in through the
    /// host's application object, reads its lists (contractors, VAT registers and rates, categories,
    /// currencies, payment forms, attributes, ...) and finds the entries saved there.
    /// </summary>
    public class OptimaClass : ProgramFkBase, IProgramFKClass
    {
        /// <summary>
        /// The configuration keys of the company's VAT registers, their names separated by ';'.
        /// </summary>
        public const string KonfigRejestryZakup = "RejestryVAT/Zakup";
        public const string KonfigRejestrySprzedaz = "RejestryVAT/Sprzedaz";
        public const string KonfigNip = "Firma/NIP";

        /// <summary>
        /// The JPK_V7 goods groups and procedures, as the law lists them.
        /// </summary>
        private static readonly string[] KodyJpkV7 =
        {
            "GTU_01", "GTU_02", "GTU_03", "GTU_04", "GTU_05", "GTU_06", "GTU_07", "GTU_08", "GTU_09", "GTU_10", "GTU_11", "GTU_12", "GTU_13",
            "SW", "EE", "TP", "TT_WNT", "TT_D", "MR_T", "MR_UZ", "I_42", "I_63", "B_SPV", "B_SPV_DOSTAWA", "B_MPV_PROWIZJA", "MPP"
        };

        /// <summary>
        /// The JPK_V7 markings of a purchase, as the law lists them.
        /// </summary>
        private static readonly string[] KodyJpkV7Zakup = { "MPP", "IMP", "MK", "VAT_RR" };

        private ApplicationClass application;
        private ILogin login;

        public ProgramFKTyp TypProgramu => ProgramFKTyp.Optima;
        public FirmaDane Firma { get; private set; } = new FirmaDane();
        public List<StawkaVat> NazwyStawekVat { get; private set; } = new List<StawkaVat>();
        /// <summary>
        /// The session opened at sign-in, for the host objects the screens create.
        /// </summary>
        public AdoSession Sesja { get; private set; }
        public List<string> RejestryZakup { get; private set; } = new List<string>();
        public List<string> RejestrySprzedazy { get; private set; } = new List<string>();
        public List<KategoriaKodOpisClass> KategorieAll { get; private set; } = new List<KategoriaKodOpisClass>();
        public List<KategoriaKodOpisClass> KategorieListZakup { get; private set; } = new List<KategoriaKodOpisClass>();
        public List<KategoriaKodOpisClass> KategorieListSprzedaz { get; private set; } = new List<KategoriaKodOpisClass>();
        public ValueItem WalutaDomyslna { get; private set; }
        public List<AttributeOptimaClass> AtrybutyDoc { get; private set; } = new List<AttributeOptimaClass>();
        public List<AttributeOptimaClass> AtrybutyJpkVAT { get; private set; } = new List<AttributeOptimaClass>();
        public List<AttributeOptimaClass> AtrybutyJpkFA { get; private set; } = new List<AttributeOptimaClass>();

        /// <summary>
        /// The columns of the revenue and expense book (KPiR) a purchase or a sale goes to.
        /// </summary>
        public List<DaneClass> KolumnyKPRZakup { get; } = new List<DaneClass>
        {
            new DaneClass("Zakup towarów handlowych i materiałów", 10), new DaneClass("Koszty uboczne zakupu", 11),
            new DaneClass("Wynagrodzenia", 12), new DaneClass("Pozostałe wydatki", 13)
        };
        public List<DaneClass> KolumnyKPRSprzedaz { get; } = new List<DaneClass>
        {
            new DaneClass("Wartość sprzedanych towarów i usług", 7), new DaneClass("Pozostałe przychody", 8)
        };

        /// <summary>
        /// The host's kinds of transaction (a register entry's Export) of a purchase and of a sale.
        /// </summary>
        public List<DaneClass> StatusyDostawcy { get; } = new List<DaneClass>
        {
            new DaneClass("krajowy", 0), new DaneClass("wewnątrzunijny", 1), new DaneClass("pozaunijny", 2),
            new DaneClass("wewnątrzunijny - podatnikiem jest nabywca", 3), new DaneClass("pozaunijny - podatnikiem jest nabywca", 4),
            new DaneClass("krajowy - podatnikiem jest nabywca", 5)
        };
        public List<DaneClass> StatusyOdbiorcy { get; } = new List<DaneClass>
        {
            new DaneClass("krajowy", 0), new DaneClass("wewnątrzunijny", 1), new DaneClass("pozaunijny (eksport)", 2),
            new DaneClass("krajowy - podatnikiem jest nabywca", 5), new DaneClass("procedura OSS", 10)
        };

        /// <summary>
        /// The host's kinds of a register row (goods, services, ...) of a purchase and of a sale.
        /// </summary>
        public List<DaneClass> RodzajZakup { get; } = new List<DaneClass>
        {
            new DaneClass("Towary", 1), new DaneClass("Inne", 2), new DaneClass("Środki trwałe", 3), new DaneClass("Usługi", 4), new DaneClass("Paliwo", 5)
        };
        public List<DaneClass> RodzajSprzedaz { get; } = new List<DaneClass>
        {
            new DaneClass("Towary", 1), new DaneClass("Inne", 2), new DaneClass("Środki trwałe", 3), new DaneClass("Usługi", 4)
        };

        /// <summary>
        /// Whether a purchase row's VAT is deducted, and whether a sales row counts in the VAT
        /// structure (proportion).
        /// </summary>
        public List<DaneClass> OdliczeniaVAT { get; } = new List<DaneClass>
        {
            new DaneClass("Nie", 0), new DaneClass("Tak", 1), new DaneClass("Warunkowo", 2)
        };
        public List<DaneClass> StrukturyVAT { get; } = new List<DaneClass>
        {
            new DaneClass("Nie uwzględniaj", 0), new DaneClass("Uwzględniaj", 1)
        };

        #region Sign-in

        /// <summary>
        /// Signs the operator in to the company (catalog) and loads its lists; the server, winAuth
        /// and dodatkowe (the login dialog's HR place choice) are not the host's sign-in's.
        /// </summary>
        public bool Zaloguj(string server, string catalog, string userID, string pass, bool winAuth, object dodatkowe, out string err)
        {
            try
            {
                SignIn(userID, pass, catalog);
                LoadParameters();
                err = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                Error = ex;
                ContextApp?.AddLogEx("Optima=>Zaloguj", ex);
                err = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Signs the operator in without a company; ZmienFirme then opens one.
        /// </summary>
        public bool Zaloguj(string user, string pass)
        {
            return Try(() => SignIn(user, pass, null));
        }

        /// <summary>
        /// Signs in to the company without loading the lists.
        /// </summary>
        public bool Zaloguj2(string user, string pass, string firma)
        {
            return Try(() => SignIn(user, pass, firma));
        }

        public void Wyloguj()
        {
            application?.LoginOut();
            application?.UnlockApp();
            application = null;
            login = null;
            Sesja = null;
            ParamsLoaded = false;
        }

        /// <summary>
        /// Opens another company for the signed-in operator and reloads the lists.
        /// </summary>
        public bool ZmienFirme(ZmienFirmeParam p)
        {
            return Try(() =>
            {
                login = application.Login2Firm(p.Firma);
                Sesja = (AdoSession)login.CreateSession();
                LOGIN_FIRM = p.Firma;
                LoadParameters();
            });
        }

        /// <summary>
        /// A sign-in of the operator to another company of the host, for reading its data.
        /// </summary>
        public ILogin ZalogujFirme(string firma)
        {
            if (string.Equals(firma, LOGIN_FIRM, StringComparison.OrdinalIgnoreCase))
                return login;
            var app = new ApplicationClass();
            app.LockApp(1, 5000);
            return app.Login(USER, PASS, firma);
        }

        private void SignIn(string user, string pass, string firma)
        {
            Wyloguj();
            application = new ApplicationClass();
            application.LockApp(1, 5000);
            login = firma == null ? application.LoginOpe(user, pass) : application.Login(user, pass, firma);
            Sesja = (AdoSession)login.CreateSession();
            USER = user;
            PASS = pass;
            LOGIN_FIRM = firma ?? string.Empty;
            Meltalix.Business.ContextApp.LastLoginUser = user;
            Meltalix.Business.ContextApp.LastLoginPassword = pass;
        }

        private bool Try(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception ex)
            {
                Error = ex;
                return false;
            }
        }

        public AdoSession CreateAdoSession()
        {
            return (AdoSession)login.CreateSession();
        }

        /// <summary>
        /// The host's message id of a COM error (the low word of its HRESULT).
        /// </summary>
        public static string ToOptimaMessageId(int errorCode)
        {
            return $"Komunikat nr {errorCode & 0xFFFF}";
        }

        #endregion

        #region Lists

        /// <summary>
        /// The host's objects of a ProgId in the signed-in company (or in the given login's).
        /// </summary>
        public IEnumerable<T> Obiekty<T>(string progId, ILogin l = null)
        {
            return ((IEnumerable)(l ?? login).CreateObject(progId)).Cast<T>();
        }

        protected override List<string> GetFirmyAll()
        {
            return (application ?? new ApplicationClass()).Firmy.Select(f => f.Name).ToList();
        }

        public override void LoadParameters()
        {
            var konfig = (IKonfiguracja)login.CreateObject("CDNKonfig.Konfiguracja");
            Firma = new FirmaDane { NazwaProgramFK = login.Firm.Name, Nazwa = login.Firm.Name, NIP = konfig.Value[KonfigNip] };
            RejestryZakup = Lista(konfig.Value[KonfigRejestryZakup]);
            RejestrySprzedazy = Lista(konfig.Value[KonfigRejestrySprzedaz]);
            KontrahenciList = Obiekty<Kontrahent>("CDN.Kontrahenci").Select(Item).ToList<IKontrahentItem>();
            FormyPlatnosci = Obiekty<FormaPlatnosci>("CDN.FormyPlatnosci").Select(f => f.Nazwa).ToList();
            NazwyStawekVat = Obiekty<CfgStawka>("CDN.CfgStawki").Select(s => new StawkaVat { ID = s.ID, Nazwa = s.Nazwa, Wartosc = s.Stawka }).ToList();
            Waluty = Obiekty<Waluta>("CDN.Waluty").Select(w => new ValueItem { Id = w.ID, Value = w.Symbol }).ToList();
            WalutaDomyslna = Waluty.FirstOrDefault(w => w.Value == "PLN");
            var kategorie = Obiekty<Kategoria>("CDN.Kategorie").ToList();
            KategorieAll = kategorie.Select(k => new KategoriaKodOpisClass { ID = k.ID, Kod = k.Kod, Opis = k.Opis }).ToList();
            KategorieListZakup = KategorieAll.Where(k => kategorie.First(a => a.ID == k.ID).Typ == 1).ToList();
            KategorieListSprzedaz = KategorieAll.Where(k => kategorie.First(a => a.ID == k.ID).Typ == 2).ToList();
            var atrybuty = Obiekty<DefAtrybut>("CDN.DefAtrybuty").ToList();
            List<AttributeOptimaClass> Atrybuty(int typ) => atrybuty.Where(a => a.Typ == typ)
                .Select(a => new AttributeOptimaClass(a.ID, a.Kod, a.Nazwa, null, default(AtrybutOptimaFormat), a.Wartosci)).ToList();
            AtrybutyDoc = Atrybuty(1);
            AtrybutyJpkVAT = Atrybuty(2);
            AtrybutyJpkFA = Atrybuty(3);
            ParamsLoaded = true;
        }

        private static List<string> Lista(string wartosc)
        {
            return wartosc.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim()).ToList();
        }

        private static KontrahentItem Item(Kontrahent k)
        {
            KategoriaKodOpisClass Kat(Kategoria a) => a == null ? null : new KategoriaKodOpisClass { ID = a.ID, Kod = a.Kod, Opis = a.Opis };
            return new KontrahentItem
            {
                KategoriaZakupu = Kat(k.KategoriaZakupu), KategoriaSprzedazy = Kat(k.KategoriaSprzedazy), KontoBankowe = k.RachunekNr,
                SplitPay = k.SplitPay, Export = k.Export, PodatekVAT = k.PodatekVAT,
                ID = k.ID, Akronim = k.Akronim, Nazwa = k.Nazwa1, NIP = k.Nip, PESEL = k.Pesel,
                Ulica = k.Adres.Ulica, NrDomu = k.Adres.NrDomu, NrLokalu = k.Adres.NrLokalu, KodPocztowy = k.Adres.KodPocztowy,
                Miejscowosc = k.Adres.Miasto, Poczta = k.Adres.Poczta, Gmina = k.Adres.Gmina, Powiat = k.Adres.Powiat,
                Wojewodztwo = k.Adres.Wojewodztwo, Email = k.Email, Telefon = k.Telefon
            };
        }

        /// <summary>
        /// The category of the code (case ignored), or null.
        /// </summary>
        public Kategoria GetKategoria(string kod)
        {
            return Obiekty<Kategoria>("CDN.Kategorie").FirstOrDefault(k => string.Equals(k.Kod, kod?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public Kategoria GetKategoriaByID(int id)
        {
            return Obiekty<Kategoria>("CDN.Kategorie").FirstOrDefault(k => k.ID == id);
        }

        public T GetKontrahentById<T>(object id) where T : class
        {
            return Obiekty<Kontrahent>("CDN.Kontrahenci").FirstOrDefault(k => k.ID == Convert.ToInt32(id)) as T;
        }

        public IKontrahent GetKontrahentByAkronim(string akronim)
        {
            return Obiekty<Kontrahent>("CDN.Kontrahenci").FirstOrDefault(k => string.Equals(k.Akronim, akronim, StringComparison.OrdinalIgnoreCase));
        }

        public IFormaPlatnosci GetFormaPlatnosci(string nazwa)
        {
            return Obiekty<FormaPlatnosci>("CDN.FormyPlatnosci").FirstOrDefault(f => string.Equals(f.Nazwa, nazwa, StringComparison.OrdinalIgnoreCase));
        }

        public IWaluta GetWalutaByID(int id)
        {
            return GetWalutaClassByID(id);
        }

        public Waluta GetWalutaClassByID(int id)
        {
            return Obiekty<Waluta>("CDN.Waluty").FirstOrDefault(w => w.ID == id);
        }

        /// <summary>
        /// The rate the host holds for the day, or its last rate before it (e.g. over a weekend);
        /// 0 when it holds none by then.
        /// </summary>
        public decimal PobierzKursDnia(IWaluta waluta, DateTime data)
        {
            return waluta.Kursy.Where(k => k.Key <= data.Date).OrderBy(k => k.Key).Select(k => k.Value).LastOrDefault();
        }

        /// <summary>
        /// The item of the list with the value; an item valued int.MinValue when none has it.
        /// </summary>
        public DaneClass GetItemDaneClass(List<DaneClass> lista, int wartosc)
        {
            return lista.FirstOrDefault(d => d.Wartosc == wartosc) ?? new DaneClass(string.Empty, int.MinValue);
        }

        /// <summary>
        /// The rate of a symbol: the percent rates by value (among the rates named with a number),
        /// ZW and NP (for NA and W) by name; null when the host has no such rate.
        /// </summary>
        public StawkaVat StawkaVatBySymbol(StawkaVatSymbol symbol)
        {
            StawkaVat Procent(decimal v) => NazwyStawekVat.FirstOrDefault(s => s.Wartosc == v && char.IsDigit(s.Nazwa.FirstOrDefault()));
            StawkaVat Nazwa(string n) => NazwyStawekVat.FirstOrDefault(s => string.Equals(s.Nazwa, n, StringComparison.OrdinalIgnoreCase));
            switch (symbol)
            {
                case StawkaVatSymbol.p23: return Procent(23);
                case StawkaVatSymbol.p8: return Procent(8);
                case StawkaVatSymbol.p5: return Procent(5);
                case StawkaVatSymbol.p0: return Procent(0);
                case StawkaVatSymbol.ZW: return Nazwa("ZW");
                default: return Nazwa("NP");
            }
        }

        /// <summary>
        /// The JPK_V7 codes of a purchase (its markings) or of a sale (goods groups and procedures).
        /// </summary>
        public List<KodJPKVatItem> GetKodyJpkByType(TypRejestru typ)
        {
            return typ == TypRejestru.Zakupu
                ? KodyJpkV7Zakup.Select((k, i) => new KodJPKVatItem { Id = KodyJpkV7.Length + i + 1, Kod = k }).ToList()
                : KodyJpkV7.Select(GetKodJpkPanelOnline).ToList();
        }

        /// <summary>
        /// Sets the category as the contractor's purchase (or sales) category in the host.
        /// </summary>
        public bool AddKategoriaToKnt(IKontrahentItem knt, KategoriaKodOpisClass kategoria, TypRejestru typ)
        {
            return Try(() =>
            {
                var sesja = CreateAdoSession();
                var k = (Kontrahent)sesja.CreateObject("CDN.Kontrahenci", "Knt_KntId=" + knt.ID);
                var kat = (Kategoria)sesja.CreateObject("CDN.Kategorie", "Kat_KatID=" + kategoria.ID);
                if (typ == TypRejestru.Zakupu) k.KategoriaZakupu = kat;
                else k.KategoriaSprzedazy = kat;
                sesja.Save();
                if (typ == TypRejestru.Zakupu) knt.KategoriaZakupu = kategoria;
                else knt.KategoriaSprzedazy = kategoria;
            });
        }

        public KodJPKVatItem GetKodJpkPanelOnline(string kod)
        {
            var i = Array.IndexOf(KodyJpkV7, kod?.Trim().ToUpper());
            return i < 0 ? null : new KodJPKVatItem { Id = i + 1, Kod = KodyJpkV7[i] };
        }

        protected override List<DaneIdKodClass> GetTowaryUslugi()
        {
            return Obiekty<Towar>("CDN.Towary").Select(t => new DaneIdKodClass(t.ID, t.Kod, t.Nazwa, t.Stawka)).ToList();
        }

        public override List<DaneIdKodClass> GetDefinicjeDok(TypDefinicjiDok t)
        {
            var klasa = t == TypDefinicjiDok.Sprzedaz ? 302 : 301;
            return Obiekty<DefinicjaDokumentu>("CDN.DefinicjeDokumentow").Where(d => d.Klasa == klasa)
                .Select(d => new DaneIdKodClass(d.ID, d.Symbol, d.Symbol, d.Klasa)).ToList();
        }

        public override List<ValueItem> GetMagazyny()
        {
            return Obiekty<Magazyn>("CDN.Magazyny").Select(m => new ValueItem { Id = m.ID, Value = m.Symbol }).ToList();
        }

        #endregion

        #region Documents and contractors

        public VAT GetRejestrVatByID(string id, AdoSession session)
        {
            return (VAT)session.CreateObject("CDN.RejestryVat", "VaN_VaNID=" + id);
        }

        /// <summary>
        /// The saved VAT register entry with its rows, or null when the host holds none of the id.
        /// </summary>
        public IRejestrVat GetRVatByID(string id)
        {
            var v = string.IsNullOrEmpty(id) ? null : Obiekty<VAT>("CDN.RejestryVat").FirstOrDefault(r => r.ID.ToString() == id);
            if (v == null) return null;
            var item = new RejestrVatItem
            {
                ID = v.ID, TypRejestru = v.Typ == 1 ? TypRejestru.Zakupu : TypRejestru.Sprzedaz, Rejestr = v.Rejestr, NumerDokumentu = v.Dokument,
                DataDokumentu = v.DataZap, DataWystawienia = v.DataWys, DataOperacji = v.DataOpe, Termin = v.Termin, Opis = v.Opis,
                Kontrahent = v.Podmiot == null ? null : Item((Kontrahent)v.Podmiot), Waluta = Waluty.FirstOrDefault(w => (int)w.Id == v.WalutaDoVAT?.ID),
                Kategoria = KategorieAll.FirstOrDefault(k => k.ID == v.Kategoria?.ID),
                KodyJpkVat = v.KodyJPKV7.Cast<DokKodyJPKV7>().Select(k => GetKodJpkPanelOnline(k.Kod)).Where(k => k != null).ToList()
            };
            foreach (VATElement e in v.Elementy)
            {
                var poz = new PozycjaRejestruItem(NazwyStawekVat)
                {
                    KategoriaKod = e.Kategoria?.Kod ?? string.Empty, KategoriaOpis = e.KatOpis, Rodzaj = e.RodzajZakupu, Odliczenia = e.Odliczenia, KolumnaKPiR = e.KolumnaKPR
                };
                poz.Init(e.Netto, e.VAT, e.Netto + e.VAT, e.StawkaObj?.ID);
                item.Pozycje.Add(poz);
            }
            return item;
        }

        /// <summary>
        /// Whether a sales (or purchase) register entry of the number and the contractor's NIP is saved.
        /// </summary>
        public bool DocumetnExist(string nrDok, string nip, bool sprzedaz)
        {
            return Obiekty<VAT>("CDN.RejestryVat").Any(v => v.Typ == (sprzedaz ? 2 : 1) && v.Dokument == nrDok && Nip((v.Podmiot as IKontrahent)?.Nip) == Nip(nip));
        }

        /// <summary>
        /// Whether a sales invoice of the day for the NIP with the net total is issued.
        /// </summary>
        public override bool FakturaSprzExist(DateTime dataDok, string nip, decimal nettoRazem)
        {
            return Obiekty<DokumentHaMag>("CDN.DokumentyHaMag").Any(d => d.DataWys.Date == dataDok.Date && Nip(d.Podmiot?.Nip) == Nip(nip)
                && d.Elementy.Cast<ElementHaMag>().Sum(e => e.WartoscNettoWal) == nettoRazem);
        }

        /// <summary>
        /// The number of the month's purchase or sales register entries of a company.
        /// </summary>
        public int GetIloscDokByOkres(TypRejestru typRejestru, DateTime okres, string firma)
        {
            var typ = typRejestru == TypRejestru.Zakupu ? 1 : 2;
            return Obiekty<VAT>("CDN.RejestryVat", ZalogujFirme(firma)).Count(v => v.Typ == typ && v.DataZap.Year == okres.Year && v.DataZap.Month == okres.Month);
        }

        /// <summary>
        /// The company's name when the host holds it, otherwise empty.
        /// </summary>
        public string GetDatabaseName(string firma)
        {
            return FirmyAll.FirstOrDefault(f => string.Equals(f, firma, StringComparison.OrdinalIgnoreCase)) ?? string.Empty;
        }

        private static string Nip(string nip)
        {
            return (nip ?? string.Empty).Replace("-", "").Replace(" ", "");
        }

        public ExistResult KontrahentExistByNip(string nip)
        {
            var k = Obiekty<Kontrahent>("CDN.Kontrahenci").FirstOrDefault(a => Nip(a.Nip) == Nip(nip));
            return new ExistResult { Exist = k != null, ItemId = k?.ID };
        }

        public bool KontrahentExistByPESEL(string pesel)
        {
            return Obiekty<Kontrahent>("CDN.Kontrahenci").Any(a => a.Pesel == pesel);
        }

        public bool KontrahentKodExist(string kod)
        {
            return GetKontrahentByAkronim(kod) != null;
        }

        /// <summary>
        /// A sales register entry of an online invoice: one row per VAT rate, in the invoice's
        /// currency unless it is PLN (or none), with the invoice's JPK codes the law knows. The
        /// register is the one at RejestrId in RejestrySprzedazy (the first when none is given).
        /// </summary>
        public override IAddedObject FakturyOnlineToRvatItem(FakturyOnline f, IKontrahentItem k, ImportParams importParam)
        {
            var r = new RejestrVatItem
            {
                TypRejestru = TypRejestru.Sprzedaz, NumerDokumentu = f.Numer, DataWystawienia = f.DataWystawienia, DataDokumentu = f.DataWystawienia,
                DataOperacji = f.DataSprzedazy, Kontrahent = k, Opis = importParam.Opis, RozliczacWDeklaracjiVat = true,
                Rejestr = RejestrySprzedazy.ElementAtOrDefault(importParam.RejestrId ?? 0) ?? string.Empty,
                Kategoria = KategorieListSprzedaz.FirstOrDefault(a => a.ID == importParam.KategoriaId)
            };
            var pln = string.IsNullOrEmpty(f.Waluta) || f.Waluta.ToUpper() == "PLN";
            if (!pln)
                r.Waluta = Waluty.FirstOrDefault(w => w.Value == f.Waluta);
            var kody = ((f.KodyGTU ?? string.Empty) + "|" + (f.ProceduryVat ?? string.Empty)).Split('|');
            r.KodyJpkVat = kody.Select(GetKodJpkPanelOnline).Where(kod => kod != null).ToList();
            foreach (var v in f.PozycjeVatOnline.GroupBy(a => a.StawkaVat))
            {
                var stawka = StawkaVatBySymbol(v.Key.Value) ?? throw new Exception($"Brak stawki VAT {v.Key} w programie");
                var poz = new PozycjaRejestruItem(NazwyStawekVat);
                poz.Init(v.Sum(a => (pln ? a.WartoscNetto : a.WartoscNettoWaluta).Value), v.Sum(a => (pln ? a.WartoscVat : a.WartoscVatWaluta).Value),
                    v.Sum(a => (pln ? a.WartoscBrutto : a.WartoscBruttoWaluta).Value), stawka.ID);
                r.Pozycje.Add(poz);
            }
            return r;
        }

        /// <summary>
        /// The program's own report of the id: 1, the interest note; null for any other id.
        /// </summary>
        public override WydrukDaneClass GetCustomWydruk(int id)
        {
            return id == 1 ? new WydrukDaneClass { WydrukInstance = typeof(NotaOdsetkowaReport) } : null;
        }

        /// <summary>
        /// The host's interest note of the id with its rows, or null when the host holds none.
        /// </summary>
        public override NotaOdsetkItem GetNotaOdsetkowa(object id)
        {
            var n = Obiekty<NotaOdsetkowa>("CDN.NotyOdsetkowe").FirstOrDefault(a => a.ID.ToString() == id?.ToString());
            if (n == null) return null;
            var nota = new NotaOdsetkItem { Numer = n.NumerPelny, Data = n.DataDok, PodmiotNazwa = n.Podmiot?.Nazwa1, PodmiotNip = n.Podmiot?.Nip };
            nota.Pozycje.AddRange(n.Elementy.Cast<NotaOdsetkowaElement>().Select(e => new NotaOdsetkPozycjaItem
            {
                Dokument = e.NumerDokumentu, Kwota = e.Kwota, Termin = e.Termin, DataZaplaty = e.DataZaplaty, DniZwloki = e.DniZwloki, Odsetki = e.Odsetki
            }));
            return nota;
        }

        #endregion

        #region Payment schedule (bank events)

        private static PreliminarzItem Preliminarz(ZdarzenieKB z, DateTime dzien)
        {
            var pozostalo = z.Kwota - z.KwotaRoz;
            return new PreliminarzItem
            {
                ZdarzenieId = z.ID, DokumentId = z.DokumentID, NumerFaktury = z.NumerDokumentu, TerminPlatnosci = z.Termin,
                PoTerminie = pozostalo > 0 ? Math.Max(0, (dzien.Date - z.Termin.Date).Days) : 0,
                PodmiotID = z.Podmiot?.ID ?? 0, PodmiotKod = z.Podmiot?.Akronim, PodmiotNazwa = z.Podmiot?.Nazwa1, PodmiotNip = z.Podmiot?.Nip,
                PodmiotEmail = z.Podmiot?.Email, PodmiotTelefon = z.Podmiot?.Telefon,
                KwotaFakury = z.Kwota, KwotaPozostalo = pozostalo, DataWystawienia = z.DataDok,
                DataZaplaty = pozostalo <= 0 ? z.DataRoz : null
            };
        }

        /// <summary>
        /// The contractor's receivables issued in the period.
        /// </summary>
        public List<PreliminarzItem> GetPreliminarzByPodmiot(DateTime dataOd, DateTime dataDo, string podmiotId)
        {
            return Obiekty<ZdarzenieKB>("CDN.ZdarzeniaKB").Where(z => z.Kierunek == 1 && z.Podmiot?.ID.ToString() == podmiotId && z.DataDok >= dataOd && z.DataDok <= dataDo)
                .Select(z => Preliminarz(z, DateTime.Today)).ToList();
        }

        /// <summary>
        /// The contractor's receivables in a company left unpaid after their due date, each with the
        /// unpaid amount and the days it is late on the day given.
        /// </summary>
        public List<PreliminarzItem> GetPreliminarzPrzeterminowaneByPodmiot(string firma, DateTime data, string podmiotId)
        {
            var list = Obiekty<ZdarzenieKB>("CDN.ZdarzeniaKB", ZalogujFirme(firma))
                .Where(z => z.Kierunek == 1 && z.Podmiot?.ID.ToString() == podmiotId && z.Termin.Date < data.Date && z.Kwota > z.KwotaRoz)
                .Select(z => Preliminarz(z, data)).ToList();
            list.ForEach(p => p.Rozliczenia.Add(new RozliczenieKBItem { Numer = p.NumerFaktury, Kwota = p.KwotaPozostalo, DataDok = p.TerminPlatnosci, DniZwloki = p.PoTerminie }));
            return list;
        }

        /// <summary>
        /// The unpaid receivables: of invoices (events of a register entry) or of debit notes (the others).
        /// </summary>
        public List<PreliminarzItem> LoadPrzeliminarzData(LoadPreliminarzParams p)
        {
            var faktura = p.DokumentTyp == DokumentTyp.Faktura;
            return Obiekty<ZdarzenieKB>("CDN.ZdarzeniaKB").Where(z => z.Kierunek == 1 && z.Kwota > z.KwotaRoz && (z.DokumentID != 0) == faktura)
                .Select(z => Preliminarz(z, DateTime.Today)).ToList();
        }

        #endregion
    }
}
