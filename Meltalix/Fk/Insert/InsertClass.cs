using Common.Enums;
using Common.FK.Items;
using Fk.Insert.Classes;
using Fk.Insert.DB.V180;
using Fk.Insert.Dialogs;
using InsertGT;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Fk.Insert
{
    /// <summary>
    /// Connection to InsERT GT: an operator signs in to a company database through the program's
    /// automation server, which then takes the contractors and register entries posted; the
    /// register is read back through the program's database model.
    /// </summary>
    public class InsertClass : ProgramFkBase, IProgramFKClass
    {
        public ProgramFKTyp TypProgramu
        {
            get { return ProgramFKTyp.Insert; }
        }
        public FirmaDane Firma { get; private set; }
        public List<StawkaVat> NazwyStawekVat { get; private set; } = new List<StawkaVat>();
        public List<EwidencjaItem> EwidencjeZakup { get; private set; } = new List<EwidencjaItem>();
        public List<EwidencjaItem> EwidencjeSprzedaz { get; private set; } = new List<EwidencjaItem>();
        public List<TypDekretu> TypyDekretow { get; private set; } = new List<TypDekretu>();
        /// <summary>
        /// The purchase kind of an entry (0: each line keeps its own), of purchase lines and of
        /// sales lines; the special VAT and income-tax cases. Wartosc is the program's value.
        /// </summary>
        public List<DaneClass> Rodzaj { get; } = Dane("Różne (wg pozycji)", "Towary handlowe", "Usługi", "Środki trwałe");
        public List<DaneClass> RodzajPozycjeZakup { get; } = Dane(null, "Towary handlowe", "Usługi", "Środki trwałe");
        public List<DaneClass> RodzajPozycjeSprzedaz { get; } = Dane(null, "Towary", "Usługi");
        public List<DaneClass> PrzypadkiSzczegiolne { get; } = Dane("Nie dotyczy", "Małe pojazdy transportowe", "Pojazdy osobowe (jadalne)", "Wyposażenie 100% z opodatkowaniem", "Wyposażenie 60% z opodatkowaniem");
        public List<DaneClass> PrzypadkiSzczegolnePit { get; } = Dane("Nie dotyczy", "Samochód osobowy 75%", "Samochód osobowy 20%");

        /// <summary>
        /// The JPK codes of each group.
        /// </summary>
        private static readonly Dictionary<JpkKodRodzaj, string[]> KodyJpk = new Dictionary<JpkKodRodzaj, string[]>
        {
            { JpkKodRodzaj.Sprzedaz_WNT_Import, new[] { "IMP" } },
            { JpkKodRodzaj.Zakup_WNT_Import, new[] { "MPP" } },
            { JpkKodRodzaj.Oznaczenie, new[] { "MK", "VAT_RR", "WEW" } },
            { JpkKodRodzaj.P, Enumerable.Range(1, 13).Select(i => "GTU_" + i.ToString("00")).ToArray() },
            { JpkKodRodzaj.ddane, new[] { "SW", "EE", "TP", "TT_WNT", "TT_D", "MR_T", "MR_UZ", "I_42", "I_63", "B_SPV", "B_SPV_DOSTAWA", "B_MPV_PROWIZJA" } },
            { JpkKodRodzaj.O4, new[] { "RO", "WEW", "FP" } }
        };

        /// <summary>
        /// The signed-in company database of the automation server; null before login.
        /// </summary>
        public GtBaza Baza { get; private set; }

        /// <summary>
        /// The names as a list whose values are their positions; a null name is left out.
        /// </summary>
        private static List<DaneClass> Dane(params string[] nazwy)
        {
            return nazwy.Select((n, i) => new DaneClass(n, i)).Where(d => d.Nazwa != null).ToList();
        }

        /// <summary>
        /// The JPK codes of the group, for entries of the register kind typ (the groups are kept
        /// per kind already).
        /// </summary>
        public List<KodJPKVatItem> GetKodyJpkByType(JpkKodRodzaj rodzaj, TypRejestru typ)
        {
            return KodyJpk[rodzaj].Select((k, i) => new KodJPKVatItem { Id = (int)rodzaj * 100 + i, Kod = k }).ToList();
        }

        /// <summary>
        /// The purchase entry defaults of the contractor of the id.
        /// </summary>
        public KontrahentDaneInsert GetKontrahentDane(long id)
        {
            var k = Baza.Kontrahenci.First(a => a.Id == id);
            return new KontrahentDaneInsert { Odliczenie = k.Odliczenie, PrzypadekSzczegVAT = k.PrzypadekSzczegVAT, Rodzaj = k.Rodzaj };
        }

        protected override List<string> GetFirmyAll()
        {
            return GtSerwer.Bazy;
        }

        /// <summary>
        /// Signs userID in to the company named by catalog and loads its lists. server, winAuth
        /// and dodatkowe are not used: the automation server runs on this machine.
        /// </summary>
        public bool Zaloguj(string server, string catalog, string userID, string pass, bool winAuth, object dodatkowe, out string err)
        {
            try
            {
                Baza = GtSerwer.Zaloguj(catalog, userID, pass);
                LOGIN_FIRM = Baza.Nazwa;
                USER = userID;
                PASS = pass;
                Meltalix.Business.ContextApp.LastLoginUser = userID;
                Firma = new FirmaDane { Nazwa = Baza.Nazwa, NazwaProgramFK = Baza.Nazwa, NIP = Baza.NIP };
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
        /// Shows the login dialog for another company; Cancel leaves the current one signed in.
        /// </summary>
        public bool ZmienFirme(ZmienFirmeParam p)
        {
            var dlg = new LoginInsertBaseDialog(this) { Context = (Meltalix.Business.ContextApp)ContextApp, AllFirmy = p.AllFirmy };
            dlg.SetDefaultFirma(p.Firma);
            return dlg.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Reloads contractors, VAT rates, registers (split by kind), payment forms and decree types
        /// of the signed-in company.
        /// </summary>
        public override void LoadParameters()
        {
            KontrahenciList = Baza.Kontrahenci.Select(k => (IKontrahentItem)new KontrahentItem
            {
                ID = k.Id, Akronim = k.Symbol, Nazwa = k.Nazwa, NIP = k.NIP, PESEL = k.Pesel,
                Ulica = k.Ulica, KodPocztowy = k.KodPocztowy, Miejscowosc = k.Miejscowosc
            }).ToList();
            NazwyStawekVat = Baza.StawkiVat.Select(s => new StawkaVat { ID = s.Id, Nazwa = s.Symbol, Wartosc = s.Stawka }).ToList();
            EwidencjeZakup = Ewidencje(Baza, TypRejestru.Zakupu).Select(e => new EwidencjaItem { ID = e.Id, Nazwa = e.Nazwa }).ToList();
            EwidencjeSprzedaz = Ewidencje(Baza, TypRejestru.Sprzedaz).Select(e => new EwidencjaItem { ID = e.Id, Nazwa = e.Nazwa }).ToList();
            FormyPlatnosci = Baza.FormyPlatnosci.ToList();
            TypyDekretow = Baza.TypyDekretow.Select(t => new TypDekretu { Symbol = t.Symbol, TypEwidencji = t.TypEwidencji }).ToList();
            ParamsLoaded = true;
        }

        /// <summary>
        /// The registers of a kind: Zakupu the purchase registers, any other the sales registers.
        /// </summary>
        private static IEnumerable<GtEwidencja> Ewidencje(GtBaza baza, TypRejestru typ)
        {
            return baza.Ewidencje.Where(e => e.Sprzedaz == (typ != TypRejestru.Zakupu));
        }

        /// <summary>
        /// The database model of the signed-in company.
        /// </summary>
        public RewizorGtDemoEntities InitEntities()
        {
            return new RewizorGtDemoEntities(LOGIN_FIRM);
        }

        /// <summary>
        /// Whether the register holds a document of that number, in any register and from any
        /// contractor.
        /// </summary>
        public bool RejestrExist(string nr)
        {
            using (var db = InitEntities())
                return db.vat__EwidVAT.Any(e => e.ev_NrDokumentu == nr);
        }

        /// <summary>
        /// Whether a sales register holds a document of that day, for the contractor of that NIP
        /// (dashes ignored) and with that net total.
        /// </summary>
        public override bool FakturaSprzExist(DateTime dataDok, string nip, decimal nettoRazem)
        {
            var ewidencje = EwidencjeSprzedaz.Select(e => e.ID).ToList();
            var kontrahenci = KontrahenciList.Where(k => k.NIP.Replace("-", "") == nip.Replace("-", "")).Select(k => k.ID).ToList();
            using (var db = InitEntities())
                return db.vat__EwidVAT.Any(e => ewidencje.Contains(e.ev_EwidencjaId) && kontrahenci.Contains(e.ev_KontrahentId)
                    && e.ev_DataWystawienia.Date == dataDok.Date && e.ev_Netto == nettoRazem);
        }

        /// <summary>
        /// Documents of a kind dated in the month of okres, in the company firma, which the
        /// signed-in operator opens with the same password.
        /// </summary>
        public int GetIloscDokByOkres(TypRejestru typRejestru, DateTime okres, string firma)
        {
            var baza = GtSerwer.Zaloguj(firma, USER, PASS);
            var ewidencje = Ewidencje(baza, typRejestru).Select(e => e.Id).ToList();
            using (var db = new RewizorGtDemoEntities(firma))
                return db.vat__EwidVAT.Count(e => ewidencje.Contains(e.ev_EwidencjaId)
                    && e.ev_DataWystawienia.Year == okres.Year && e.ev_DataWystawienia.Month == okres.Month);
        }

        /// <summary>
        /// The contractor of that NIP (without dashes) among the loaded ones, or null.
        /// </summary>
        public KontrahentItem GetKontrahent(string nip)
        {
            return (KontrahentItem)KontrahenciList.FirstOrDefault(k => k.NIP.Replace("-", "") == nip);
        }

        /// <summary>
        /// Looks in the company database, not the loaded list; ItemId is the contractor's id.
        /// </summary>
        public ExistResult KontrahentExistByNip(string nip)
        {
            var k = Baza.Kontrahenci.FirstOrDefault(a => a.NIP.Replace("-", "") == nip.Replace("-", ""));
            return new ExistResult { Exist = k != null, ItemId = k?.Id };
        }

        public bool KontrahentExistByPESEL(string pesel)
        {
            return !string.IsNullOrEmpty(pesel) && Baza.Kontrahenci.Any(a => a.Pesel == pesel);
        }

        /// <summary>
        /// Symbols are compared without regard to case, as the program keeps them unique.
        /// </summary>
        public bool KontrahentKodExist(string kod)
        {
            return Baza.Kontrahenci.Any(a => string.Equals(a.Symbol, kod, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The program's rate for a rate symbol of the online invoices; "np" is the rate the
        /// program names "npo". Throws when the program has no such rate.
        /// </summary>
        public StawkaVat StawkaVatBySymbol(StawkaVatSymbol v)
        {
            string nazwa = v switch
            {
                StawkaVatSymbol.p23 => "23",
                StawkaVatSymbol.p8 => "8",
                StawkaVatSymbol.p5 => "5",
                StawkaVatSymbol.p0 => "0",
                StawkaVatSymbol.ZW => "zw",
                StawkaVatSymbol.NA => "npo",
                _ => null
            };
            return NazwyStawekVat.FirstOrDefault(s => s.Nazwa == nazwa) ?? throw new Exception(string.Format("Brak stawki VAT {0}", v));
        }

        /// <summary>
        /// A sales register entry from an online invoice, one line per VAT rate, in the register
        /// importParam.RejestrId (or the first sales register).
        /// </summary>
        public override IAddedObject FakturyOnlineToRvatItem(FakturyOnline f, IKontrahentItem k, ImportParams importParam)
        {
            var r = new RejestrVatInsertItem
            {
                EwidencjaID = importParam.RejestrId ?? EwidencjeSprzedaz.First().ID,
                TypRejestru = TypRejestru.Sprzedaz,
                NumerDokumentu = f.Numer,
                DataWystawienia = f.DataWystawienia,
                DataOperacji = f.DataSprzedazy,
                Kontrahent = k,
                Opis = importParam.Opis
            };
            foreach (var v in f.PozycjeVatOnline.GroupBy(a => a.StawkaVat))
            {
                var p = new PozycjaVat(NazwyStawekVat);
                p.Init(v.Sum(a => a.WartoscNetto.Value), v.Sum(a => a.WartoscVat.Value), v.Sum(a => a.WartoscBrutto.Value), StawkaVatBySymbol(v.Key.Value).ID);
                r.Pozycje.Add(p);
            }
            return r;
        }

        public string GetDatabaseName(string firma)
        {
            return firma;
        }

        /// <summary>
        /// The program's JPK codes are not read: entries posted here carry none.
        /// </summary>
        public KodJPKVatItem GetKodJpkPanelOnline(string kod)
        {
            return null;
        }

        /// <summary>
        /// The register entry of the id as the company's register holds it, or null.
        /// </summary>
        public IRejestrVat GetRVatByID(string id)
        {
            var e = Baza.EwidVAT.FirstOrDefault(a => a.ev_Id.ToString() == id);
            if (e == null)
                return null;
            return new RejestrVatInsertItem { ID = e.ev_Id, EwidencjaID = e.ev_EwidencjaId, NumerDokumentu = e.ev_NrDokumentu, Kontrahent = KontrahenciList.FirstOrDefault(k => k.ID == e.ev_KontrahentId), DataWystawienia = e.ev_DataWystawienia, Opis = e.ev_Opis };
        }

        /// <summary>
        /// Settlements are not read from InsERT GT: the payment schedule lists are empty.
        /// </summary>
        public List<PreliminarzItem> GetPreliminarzByPodmiot(DateTime dataOd, DateTime dataDo, string podmiotId)
        {
            return new List<PreliminarzItem>();
        }
        public List<PreliminarzItem> GetPreliminarzPrzeterminowaneByPodmiot(string firma, DateTime data, string podmiotId)
        {
            return new List<PreliminarzItem>();
        }
        public List<PreliminarzItem> LoadPrzeliminarzData(LoadPreliminarzParams p)
        {
            return new List<PreliminarzItem>();
        }

        /// <summary>
        /// Goods, document definitions and warehouses are not read from InsERT GT.
        /// </summary>
        protected override List<DaneIdKodClass> GetTowaryUslugi()
        {
            return new List<DaneIdKodClass>();
        }
        public override List<DaneIdKodClass> GetDefinicjeDok(TypDefinicjiDok t)
        {
            return new List<DaneIdKodClass>();
        }
        public override List<ValueItem> GetMagazyny()
        {
            return new List<ValueItem>();
        }

        /// <summary>
        /// Posts a register entry with the lines' totals into the first register of its kind (typ
        /// 2: sales, otherwise purchases); id_vat gets its id, err the reason when it fails.
        /// </summary>
        public bool AddRejestrVAT(int typ, KontrahentItem kontrahent, string numer, string opis, DateTime dataWystawienia, KategoriaKodOpisClass kategoria,
            bool zaplacono, DateTime dataWplywu, DateTime? dataZaplaty, DateTime? terminPlatnosci, DateTime dataSprzedazy, DateTime dataObowiazkuVat,
            DateTime dataOdliczenia, bool metodaKasowa, bool korekta, Common.FK.Items.DaneClass rodzaj, SposobOdliczenia sposobOdliczenia,
            PrzypadekSzczegolny przypadek, List<PozycjaVat> pozycje, ref string err, ref int id_vat)
        {
            try
            {
                var e = Baza.Zapisz(new vat__EwidVAT
                {
                    ev_EwidencjaId = (typ == 2 ? EwidencjeSprzedaz : EwidencjeZakup).First().ID,
                    ev_NrDokumentu = numer,
                    ev_KontrahentId = kontrahent.ID,
                    ev_DataWystawienia = dataWystawienia,
                    ev_Opis = opis,
                    ev_Netto = pozycje.Sum(a => a.Netto),
                    ev_KwotaVAT = pozycje.Sum(a => a.VAT),
                    ev_Brutto = pozycje.Sum(a => a.Brutto)
                });
                id_vat = e.ev_Id;
                return true;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return false;
            }
        }
    }
}
