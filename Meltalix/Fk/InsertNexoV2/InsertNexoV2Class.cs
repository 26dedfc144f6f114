/*
 * Connects the program to an accounting system through a local HTTP service. Most members build a
 * request path and pass it, with this instance, to RestExt.GetRestResponse, then store or reshape
 * the reply. Init must run first, because it loads the SQL settings that GetSqlParams later
 * returns. Zaloguj or ZmienFirme then fetch the company data and call LoadParameters, which fills
 * the dictionary lists kept as properties (VAT rates, registers, categories, JPK codes and
 * others). Lookup helpers such as StawkaVatBySymbol, GetKodJpkPanelOnline and GetKontrahentById
 * search those loaded lists without a request, so they need LoadParameters to have run.
 */
namespace Fk.InsertNexoV2
{

    using Common.Enums;
    using Common.FK.Items;
    using Common.Functions;
    using Fk.InsertNexo.ApiItems;
    using Fk.InsertNexo.ApiItems.Items;
    using Fk.InsertNexoV2.Dialogs;
    using Meltalix.Data;
    using Meltalix.Data.Interfaces;
    using Meltalix.Data.Items;
    using Meltalix.Data.ProgramFkItems;
    using Meltalix.DB;
    using Meltalix.DB.Model;
    using RestSharp;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Program adapter whose type is always reported as ProgramFKTyp.InsertNexo2; Dispose and
    /// AfterInit tie its lifetime to ContextApp.ApiProcess and to Extensions.RunProcessIfNotExtst.
    /// </summary>
    public class InsertNexoV2Class : Meltalix.Data.Items.ProgramFkBase, IDisposable, IInsertNexoFkClass
    {
        /// <summary>
        /// Filled only by Init from the JSON stored in the configuration, and read by GetSqlParams;
        /// it stays null until Init succeeds.
        /// </summary>
        private SqlConnectionVars sqlConnectionVars;

        public FirmaDane Firma { get; set; }
        public List<DaneIdKodClass> Opisy { get; private set; }
        public List<DaneClass> RodzajeZakupu { get; private set; }
        public List<StawkaVat> NazwyStawekVat { get; private set; }
        public ProgramFKTyp TypProgramu
        {
            get
            {
                return ProgramFKTyp.InsertNexo2;
            }
        }
        public List<TransakcjaVatNexoItem> TransakcjeZakupu { get; private set; }
        public List<TransakcjaVatNexoItem> TransakcjeSprzedazy { get; private set; }
        public List<DaneClass> RodzajeOdliczen { get; private set; }
        public List<RejestrVatNexoItem> RejestryVatZakupu { get; private set; }
        public List<RejestrVatNexoItem> RejestryVatSprzedazy { get; private set; }
        public List<DaneClass> EkspoatacjePojazdu { get; private set; }
        public List<UjecieWKosztachItem> DoUjeciaWKosztachList { get; private set; }
        public List<DaneClass> RodzajeIdentyfikatorowPodatkowegoPodmiotu { get; set; }
        public List<ValueItem> CeleZakupu { get; set; }
        public List<ValueItem> TypyDokumentowJpkZakup { get; set; }
        public List<ValueItem> TypyDokumentowJpkSprzedaz { get; set; }
        public List<KodJPKVatItem> GrupyAsortymentuJpk { get; set; }
        public List<KodJPKVatItem> ProceduryJpk { get; set; }
        /// <summary>
        /// Union of the four category lists, rebuilt by GetKategorie with one entry per Id; starts
        /// empty so it can be read before parameters are loaded.
        /// </summary>
        public List<ValueItem> KategorieKsiegoweAll { get; set; } = new List<ValueItem>();
        public List<ValueItem> KategorieZakupu { get; set; } = new List<ValueItem>();
        public List<ValueItem> KategorieZakupuPozycje { get; set; } = new List<ValueItem>();
        public List<ValueItem> KategorieSprzedazy { get; set; } = new List<ValueItem>();
        public List<ValueItem> KategorieSprzedazyPozycje { get; set; } = new List<ValueItem>();
        public List<DaneClass> StatusyKsiegowe { get; set; } = new List<DaneClass>();
        public List<DaneClass> TransakcjeVat { get; set; } = new List<DaneClass>();
        public List<ValueItem> StawkiRyczaltu { get; set; } = new List<ValueItem>();
        /// <summary>
        /// Starts empty, but GetPodtypyRozrachunkow replaces it with the fetched list, so a
        /// reference taken earlier is cleared rather than refilled.
        /// </summary>
        public List<ValueItem> PodtypyRozrachunkow { get; private set; } = new List<ValueItem>();
        public List<RachunekBnkItem> RachunkiBankowe
        {
            get
            {
                return new List<RachunekBnkItem>();
            }
        }
        public List<string> Operatorzy
        {
            get
            {
                return new List<string>();
            }
        }
        public RestClient Client { get; private set; }

        /// <summary>
        /// When the NexoApiUrl setting is absent, the fallback is port 5123 on localhost; the
        /// RestClient is created once per instance, before Init.
        /// </summary>
        public InsertNexoV2Class()
        {
            // Every call goes to the local web service at the address of the setting NexoApiUrl.
            this.Client = new RestClient(System.Configuration.ConfigurationManager.AppSettings["NexoApiUrl"] ?? "http://localhost:5123");
        }

        /// <summary>
        /// The connection string is read from the program's own configuration, not from the remote
        /// service, and an empty value stops Init with an exception before base.Init runs.
        /// </summary>
        public override void Init(IContextApp contextApp)
        {
            string sqlConnection = ConfiguractionWrapper.GetConfigValue<string>(KonfiguracjaField.INSERT_NEXO_CONNECTION_STRING, contextApp.DbSession);
            if (string.IsNullOrEmpty(sqlConnection))
            {
                throw new Exception("Brak ustawień serwera SQL programu Insert Nexo.\nPrzejdź do konfiguracji aby ustawić.");
            }
            this.sqlConnectionVars = new SqlConnectionVars(Common.Enums.DbType.Sql);
            // The stored value is JSON, so the SqlConnectionVars object is created first and then
            // filled from it.
            this.sqlConnectionVars.LoadJsonObject(sqlConnection);
            // Contractors are reset to an empty list here; GetKontrahenci fills them again when
            // parameters load after login.
            this.KontrahenciList = new List<IKontrahentItem>();
            base.Init(contextApp);
        }
        /// <summary>
        /// Copies the five connection values loaded by Init into the API's parameter type; calling
        /// it before Init throws NullReferenceException because sqlConnectionVars is still null.
        /// </summary>
        public Fk.InsertNexo.ApiItems.Items.SqlParams GetSqlParams()
        {
            return new Fk.InsertNexo.ApiItems.Items.SqlParams()
            {
                WinAuth = this.sqlConnectionVars.WinAuth,
                User = this.sqlConnectionVars.User,
                Password = this.sqlConnectionVars.Password,
                DbName = this.sqlConnectionVars.DbName,
                Server = this.sqlConnectionVars.Server
            };
        }
        protected override void AfterInit()
        {
            base.AfterInit();
            // Runs after base.AfterInit so the context set up by the base class is in place when
            // Extensions.RunProcessIfNotExtst receives it together with this instance.
            Extensions.RunProcessIfNotExtst(this.ContextApp, this);
        }

        /// <summary>
        /// Uses the method name as the request path, with GET and no body.
        /// </summary>
        protected override List<string> GetFirmyAll()
        {
            return RestExt.GetRestResponse<List<string>>(this, nameof(GetFirmyAll), Method.Get, null);
        }
        public List<KeyValueItem> GetProductTypes(string dbName)
        {
            return RestExt.GetRestResponse<List<KeyValueItem>>(this, "GetProductTypes?dbName=" + dbName);
        }
        /// <summary>
        /// The service's list is sorted by Value before it is returned, so the order does not
        /// depend on the service.
        /// </summary>
        public List<UserFkItem> PobierzUzytkownikow()
        {
            return RestExt.GetRestResponse<List<UserFkItem>>(this, "pobierzUzytkownikow").OrderBy(x => x.Value).ToList();
        }
        /// <summary>
        /// The product enum is sent as its int value. LOGIN_FIRM is assigned only after the POST
        /// returns, so a failing request leaves the previous company in place.
        /// </summary>
        public void UruchomSfere(string dbName, NexoProducts p)
        {
            var req = new UruchomSfereRequest()
            {
                Firma = dbName,
                ProductId = (int)p
            };
            RestExt.GetRestResponse<string>(this, "uruchomSfere", Method.Post, req);
            this.LOGIN_FIRM = dbName;
        }
        /// <summary>
        /// Errors of the logout request are swallowed, so calling it when no session exists does
        /// not throw.
        /// </summary>
        public void Wyloguj()
        {
            try
            {
                RestExt.GetRestResponse<string>(this, nameof(Wyloguj), Method.Post);
            }
            catch { }
        }
        /// <summary>
        /// Order matters: the login POST comes first, then the credentials are stored on this
        /// instance and on the static ContextApp, then the company data is fetched and
        /// LoadParameters runs. Any exception on that path is logged, its message goes to err and
        /// false is returned; credentials already stored by then are not rolled back.
        /// </summary>
        public bool Zaloguj(string server, string catalog, string userID, string pass, bool winAuth, object dodatkowe, out string err)
        {
            try
            {
                var req = new LoginRequest() { Login = userID, Haslo = pass };
                RestExt.GetRestResponse<string>(this, nameof(Zaloguj), Method.Post, req);
                this.USER = userID;
                this.PASS = pass;
                Meltalix.Business.ContextApp.LastLoginUser = userID;
                Meltalix.Business.ContextApp.LastLoginPassword = pass;
                this.Firma = GetFirmaDane(true);
                LoadParameters();
                err = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                ContextApp.AddLogEx("Nexo=>Zaloguj", ex);
                err = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Shows the login dialog modally, preselecting p.Firma among p.AllFirmy. Cancelling
        /// returns false without reloading anything. After OK the company data and all parameters
        /// are fetched again, and any exception, including one from the dialog, yields false
        /// without logging.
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
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                this.Firma = GetFirmaDane(true);
                this.LoadParameters();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Fetches every dictionary in a fixed sequence, each step replacing its own property.
        /// ParamsLoaded is set only after the last step, so a failure part way through leaves
        /// earlier lists new, later ones old, and the flag unchanged.
        /// </summary>
        public override void LoadParameters()
        {
            GetKontrahenci();
            NazwyStawekVat = GetStawkiVat();
            GetOpisy();
            GetRodzajeZakupu();
            GetTransakcje();
            GetRodzajeOdliczen();
            GetRejestryZakupu();
            GetEkspoatacjePojazdu();
            GetDoUjeciaWKosztach();
            GetRodzajeIdentyfikatorowPodatkowegoPodmiotu();
            GetWaluty();
            GetCeleZakupu();
            GetTypDokumentuJpk();
            GetKodyAsortymentyJpk();
            GetProceduryJpk();
            GetKategorie();
            GetStatusyKsiegowe();
            GetTransakcjeVat();
            GetStawkiRyczaltu();
            GetPodtypyRozrachunkow();
            GetFormyPlatnosci();
            ParamsLoaded = true;
        }

        public List<Meltalix.Data.Items.BankItem> GetBankiList()
        {
            return new List<Meltalix.Data.Items.BankItem>();
        }

        public object GetDocumentById(string id, params string[] p)
        {
            return null;
        }

        /// <summary>
        /// The dodatkowe flag is not sent; every call reads the same GetParam/Firma path.
        /// </summary>
        public Meltalix.Data.Items.FirmaDane GetFirmaDane(bool dodatkowe)
        {
            return RestExt.GetRestResponse<Meltalix.Data.Items.FirmaDane>(this, "GetParam/Firma");
        }

        /// <summary>
        /// Before a company has been loaded Firma is null, and an empty list is returned instead of
        /// throwing.
        /// </summary>
        public List<Meltalix.Data.Items.Wspolnik> GetWlasciciele()
        {
            if (this.Firma == null)
            {
                return new List<Meltalix.Data.Items.Wspolnik>();
            }
            return this.Firma.Wlasciciele;
        }
        /// <summary>
        /// The service returns concrete KontrahentItem objects; Cast turns them into the interface
        /// list held by the base class.
        /// </summary>
        public void GetKontrahenci()
        {
            var list = RestExt.GetRestResponse<List<KontrahentItem>>(this, "GetParam/KontrahenciList");
            KontrahenciList = list.Cast<IKontrahentItem>().ToList();
        }
        private List<StawkaVat> GetStawkiVat()
        {
            return RestExt.GetRestResponse<List<StawkaVat>>(this, "GetParam/NazwyStawekVat");
        }
        public void GetOpisy()
        {
            this.Opisy = RestExt.GetRestResponse<List<DaneIdKodClass>>(this, "GetParam/Opisy");
        }
        private void GetRodzajeZakupu()
        {
            this.RodzajeZakupu = RestExt.GetRestResponse<List<DaneClass>>(this, "GetParam/RodzajeZakupu");
        }
        /// <summary>
        /// Both lists are fetched before either is sorted; each is then ordered by Kod.
        /// </summary>
        private void GetTransakcje()
        {
            this.TransakcjeZakupu = RestExt.GetRestResponse<List<TransakcjaVatNexoItem>>(this, "GetParam/TransakcjeZakupu");
            this.TransakcjeSprzedazy = RestExt.GetRestResponse<List<TransakcjaVatNexoItem>>(this, "GetParam/TransakcjeSprzedazy");
            this.TransakcjeZakupu = this.TransakcjeZakupu.OrderBy(a => a.Kod).ToList();
            this.TransakcjeSprzedazy = this.TransakcjeSprzedazy.OrderBy(a => a.Kod).ToList();
        }
        private void GetRodzajeOdliczen()
        {
            this.RodzajeOdliczen = RestExt.GetRestResponse<List<DaneClass>>(this, "GetParam/RodzajeOdliczen");
        }
        private void GetRejestryZakupu()
        {
            this.RejestryVatZakupu = RestExt.GetRestResponse<List<RejestrVatNexoItem>>(this, "GetParam/RejestryVatZakupu");
            this.RejestryVatSprzedazy = RestExt.GetRestResponse<List<RejestrVatNexoItem>>(this, "GetParam/RejestryVatSprzedazy");
        }
        /// <summary>
        /// The four lists are each sorted by the text of Value, so numeric text sorts as strings:
        /// "10" comes before "9".
        /// </summary>
        private void GetKategorie()
        {
            this.KategorieZakupu = RestExt.GetRestResponse<List<ValueItem>>(this, "GetParam/KategorieZakupu");
            this.KategorieZakupuPozycje = RestExt.GetRestResponse<List<ValueItem>>(this, "GetParam/KategorieZakupuPozycje");
            this.KategorieSprzedazy = RestExt.GetRestResponse<List<ValueItem>>(this, "GetParam/KategorieSprzedazy");
            this.KategorieSprzedazyPozycje = RestExt.GetRestResponse<List<ValueItem>>(this, "GetParam/KategorieSprzedazyPozycje");
            this.KategorieZakupu = this.KategorieZakupu.OrderBy(x => x.Value.ToString()).ToList();
            this.KategorieZakupuPozycje = this.KategorieZakupuPozycje.OrderBy(x => x.Value.ToString()).ToList();
            this.KategorieSprzedazy = this.KategorieSprzedazy.OrderBy(x => x.Value.ToString()).ToList();
            this.KategorieSprzedazyPozycje = this.KategorieSprzedazyPozycje.OrderBy(x => x.Value.ToString()).ToList();
            this.KategorieKsiegoweAll.Clear();
            this.KategorieKsiegoweAll.AddRange(this.KategorieZakupu);
            this.KategorieKsiegoweAll.AddRange(this.KategorieZakupuPozycje);
            this.KategorieKsiegoweAll.AddRange(this.KategorieSprzedazy);
            this.KategorieKsiegoweAll.AddRange(this.KategorieSprzedazyPozycje);
            // GroupBy keeps groups in the order their first item appears, and First takes that
            // item, so on a duplicate Id the entry from the earlier list wins: an Id present in
            // KategorieZakupu and in KategorieSprzedazy keeps the purchase entry.
            this.KategorieKsiegoweAll = this.KategorieKsiegoweAll.GroupBy(a => a.Id).Select(x => x.First()).ToList();
        }
        /// <summary>
        /// Built in code rather than fetched, with fixed IDs 0, 1, 2 and 6; lookups must go by ID,
        /// not by position.
        /// </summary>
        public void GetStatusyKsiegowe()
        {
            this.StatusyKsiegowe = new List<DaneClass>();
            this.StatusyKsiegowe.Add(new DaneClass("Brak", 0));
            this.StatusyKsiegowe.Add(new DaneClass("Nieopisany", 1));
            this.StatusyKsiegowe.Add(new DaneClass("Opisany", 2));
            this.StatusyKsiegowe.Add(new DaneClass("Nie podlega księgowaniu", 6));
        }
        public void GetTransakcjeVat()
        {
            this.TransakcjeVat = RestExt.GetRestResponse<List<DaneClass>>(this, "GetParam/TransakcjeVat");
        }
        public void GetStawkiRyczaltu()
        {
            this.StawkiRyczaltu = RestExt.GetRestResponse<List<ValueItem>>(this, "GetParam/StawkiRyczaltu");
        }
        /// <summary>
        /// Clearing before reassigning empties the list object that callers may still hold; the
        /// fetched list is then sorted by the text of Value.
        /// </summary>
        private void GetPodtypyRozrachunkow()
        {
            this.PodtypyRozrachunkow.Clear();
            this.PodtypyRozrachunkow = RestExt.GetRestResponse<List<ValueItem>>(this, "GetParam/PodtypyRozrachunkow");
            this.PodtypyRozrachunkow = this.PodtypyRozrachunkow.OrderBy(a => a.Value.ToString()).ToList();
        }
        /// <summary>
        /// FormyPlatnosci belongs to the base class; as with the settlement subtypes, the old list
        /// is cleared and then replaced by the fetched one.
        /// </summary>
        private void GetFormyPlatnosci()
        {
            FormyPlatnosci.Clear();
            FormyPlatnosci = RestExt.GetRestResponse<List<string>>(this, "GetParam/FormyPlatnosci");
        }
        /// <summary>
        /// The contractor's ID becomes a path segment; the result is ordered by StatusRozliczenie.
        /// </summary>
        public List<PreliminarzItem> GetRozrachunki(IKontrahentItem k)
        {
            return RestExt.GetRestResponse<List<PreliminarzItem>>(this, string.Format("GetRozrachunki/{0}", k.ID)).OrderBy(a => a.StatusRozliczenie).ToList();
        }
        public List<RozliczenieItem> GetRozliczeniaByRozrachunek(int idRozrachunek)
        {
            return RestExt.GetRestResponse<List<RozliczenieItem>>(this, string.Format("GetRozliczeniaByRozrachunek/{0}", idRozrachunek));
        }
        private void GetEkspoatacjePojazdu()
        {
            this.EkspoatacjePojazdu = RestExt.GetRestResponse<List<DaneClass>>(this, "GetParam/EkspoatacjePojazdu");
        }
        /// <summary>
        /// A fixed list built in code; IDs are 0, 1, 3, 4 and 5 with no 2, so callers must match by
        /// ID. ProcentOdliczenie is a fraction, 0.75M for the 75% entry.
        /// </summary>
        private void GetDoUjeciaWKosztach()
        {
            this.DoUjeciaWKosztachList = new List<UjecieWKosztachItem>();
            this.DoUjeciaWKosztachList.Add(new UjecieWKosztachItem() { Nazwa = "100% (2018/leasing)", ID = 0, ProcentOdliczenie = 1M });
            this.DoUjeciaWKosztachList.Add(new UjecieWKosztachItem() { Nazwa = "75% (pojazd firmowy)", ID = 1, ProcentOdliczenie = 0.75M });
            this.DoUjeciaWKosztachList.Add(new UjecieWKosztachItem() { Nazwa = "20% (pojazd wspólnika)", ID = 3, ProcentOdliczenie = 0.2M });
            this.DoUjeciaWKosztachList.Add(new UjecieWKosztachItem() { Nazwa = "Leasing proporcjonalnie", ID = 4, ProcentOdliczenie = 1M });
            this.DoUjeciaWKosztachList.Add(new UjecieWKosztachItem() { Nazwa = "Leasing proporcjonalnie (pojazd elektryczny)", ID = 5, ProcentOdliczenie = 1M });
        }
        private void GetRodzajeIdentyfikatorowPodatkowegoPodmiotu()
        {
            this.RodzajeIdentyfikatorowPodatkowegoPodmiotu = RestExt.GetRestResponse<List<DaneClass>>(this, "GetParam/RodzajeIdentyfikatorowPodatkowegoPodmiotu");
        }
        public void GetWaluty()
        {
            Waluty = RestExt.GetRestResponse<List<ValueItem>>(this, "GetParam/Waluty");
        }
        public void GetCeleZakupu()
        {
            CeleZakupu = RestExt.GetRestResponse<List<ValueItem>>(this, "GetParam/CeleZakupu");
        }
        public void GetTypDokumentuJpk()
        {
            TypyDokumentowJpkZakup = RestExt.GetRestResponse<List<ValueItem>>(this, "GetParam/TypyDokumentowJpkZakup");
            TypyDokumentowJpkSprzedaz = RestExt.GetRestResponse<List<ValueItem>>(this, "GetParam/TypyDokumentowJpkSprzedaz");
        }
        public void GetKodyAsortymentyJpk()
        {
            GrupyAsortymentuJpk = RestExt.GetRestResponse<List<KodJPKVatItem>>(this, "GetParam/GrupyAsortymentuJpk");
        }
        public void GetProceduryJpk()
        {
            ProceduryJpk = RestExt.GetRestResponse<List<KodJPKVatItem>>(this, "GetParam/ProceduryJpk");
        }
        /// <summary>
        /// A null or empty id returns null without a request, and so does an empty reply. Otherwise
        /// each field of the API item is copied one by one into a RejestrVatInsertNexoItem, so a
        /// field added to one type must also be added to this initializer.
        /// </summary>
        public IRejestrVat GetRVatByID(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            var i = RestExt.GetRestResponse<RejestrVatInsertNexoApiItem>(this, "GetRVatByID/" + id);
            if (i == null) return null;
            var item = new RejestrVatInsertNexoItem()
            {
                CelZakupu = i.CelZakupu,
                CzyZapisProsty = i.CzyZapisProsty,
                DataDokumentu = i.DataDokumentu,
                DataKursu = i.DataKursu,
                DataOperacji = i.DataOperacji,
                DataOtrzymania = i.DataOtrzymania,
                DataWystawienia = i.DataWystawienia,
                DataZakDost = i.DataZakDost,
                DefDokumentu = i.DefDokumentu,
                Edit = i.Edit,
                EkspoatacjaPojazdu = i.EkspoatacjaPojazdu,
                GrupyAsortymentuJpk = i.GrupyAsortymentuJpk,
                ID = i.ID,
                IdKsiegowe = i.IdKsiegowe,
                KodyJpkVat = i.KodyJpkVat,
                Kontrahent = i.Kontrahent,
                Ksiegowosc = i.Ksiegowosc,
                KursWaluty = i.KursWaluty,
                MiesiacOdliczenia = i.MiesiacOdliczenia,
                NieDotyczyPaliwa = i.NieDotyczyPaliwa,
                NumerDokumentu = i.NumerDokumentu,
                OdliczajVatPoZaplacie = i.OdliczajVatPoZaplacie,
                OkresVatRokMies = i.OkresVatRokMies,
                Opis = i.Opis,
                ProporcjaBazowa = i.ProporcjaBazowa,
                Rejestr = i.Rejestr,
                RodzajIdentyfikatoraPodatkowegoPodmiotu = i.RodzajIdentyfikatoraPodatkowegoPodmiotu,
                RodzajOdliczenia = i.RodzajOdliczenia,
                RodzajZakupu = i.RodzajZakupu,
                RozrachunekId = i.RozrachunekId,
                Transakcja = i.Transakcja,
                TypDokumentuJpk = i.TypDokumentuJpk,
                TypRejestru = i.TypRejestru,
                UjecieWKosztach = i.UjecieWKosztach,
                Waluta = i.Waluta,
                WplywNaRozliczenieVat = i.WplywNaRozliczenieVat,
                Pozycje = i.Pozycje
            };
            return item;
        }
        /// <summary>
        /// The print type enum is sent as its int value in the query string.
        /// </summary>
        public List<WydrukDaneClass> GetWydruki(string type, WydrukTyp wydrukTyp)
        {
            return RestExt.GetRestResponse<List<WydrukDaneClass>>(this, string.Format("GetWydruki/?type={0}&wydrukTyp={1}", type, (int)wydrukTyp));
        }
        public ExistResult KontrahentExistByNip(string nip)
        {
            return RestExt.GetRestResponse<ExistResult>(this, "KontrahentExistByNip/" + nip);
        }
        public bool KontrahentExistByPESEL(string pesel)
        {
            return RestExt.GetRestResponse<bool>(this, "KontrahentExistByPESEL/" + pesel);
        }
        public bool KontrahentKodExist(string kod)
        {
            return RestExt.GetRestResponse<bool>(this, "KontrahentKodExist/" + kod);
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
            // Goods groups are searched before procedures, so a code present in both returns the
            // group entry. Before LoadParameters both lists are null and Concat throws
            // ArgumentNullException.
            return GrupyAsortymentuJpk.Concat(ProceduryJpk).FirstOrDefault(a => a.Kod == kod);
        }
        /// <summary>
        /// Numeric symbols match by the rate value, while NA and W both return the entry named
        /// "nieop." and ZW the entry named "zw". A symbol not listed here throws. FirstOrDefault
        /// returns null when the loaded list has no such rate: for p5 with no 5% entry the result
        /// is null.
        /// </summary>
        public StawkaVat StawkaVatBySymbol(StawkaVatSymbol v)
        {
            switch (v)
            {
                case StawkaVatSymbol.p23:
                    return NazwyStawekVat.FirstOrDefault(q => q.Wartosc == 23M);
                case StawkaVatSymbol.p8:
                    return NazwyStawekVat.FirstOrDefault(q => q.Wartosc == 8M);
                case StawkaVatSymbol.p5:
                    return NazwyStawekVat.FirstOrDefault(q => q.Wartosc == 5M);
                case StawkaVatSymbol.p0:
                    return NazwyStawekVat.FirstOrDefault(q => q.Wartosc == 0M);
                case StawkaVatSymbol.NA:
                case StawkaVatSymbol.W:
                    return NazwyStawekVat.FirstOrDefault(q => q.Nazwa.Equals("nieop."));
                case StawkaVatSymbol.ZW:
                    return NazwyStawekVat.FirstOrDefault(q => q.Nazwa.Equals("zw"));
                default:
                    throw new Exception(string.Format("Brak stawki VAT {0}", v));
            }
        }
        /// <summary>
        /// The id is unboxed to int, so it must be a boxed int; a boxed long or a string throws
        /// InvalidCastException. The result is null when no loaded contractor has that ID or when
        /// the match is not a T.
        /// </summary>
        public T GetKontrahentById<T>(Object id) where T : class
        {
            return KontrahenciList.FirstOrDefault(a => a.ID == (int)id) as T;
        }
        /// <summary>
        /// nrDok is escaped because document numbers can contain characters such as '/' or '&amp;'
        /// that would otherwise change the query; nipKnt is formatted as it stands.
        /// </summary>
        public bool DocumentExist(string nrDok, object nipKnt)
        {
            return RestExt.GetRestResponse<bool>(this, string.Format("DocumentExist/?nrDok={0}&nipKnt={1}", Uri.EscapeDataString(nrDok), nipKnt));
        }
        /// <summary>
        /// Kills the process held by the context, if any, and swallows errors, so disposing twice
        /// or after the process has exited does not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ContextApp.ApiProcess?.Kill();
            }
            catch { }
        }
        /// <summary>
        /// Prefixes the company name, so "ABC" gives "Nexo_ABC".
        /// </summary>
        public string GetDatabaseName(string firma)
        {
            return "Nexo_" + firma;
        }
        public bool PreliminarzItemExist(string id)
        {
            return true;
        }
        public List<RejestrVatItem> SearchInvoiceInFk(DateTime dataOd, DateTime dataDo, string firma, string nip, string nazwaKnt)
        {
            return new List<RejestrVatItem>();
        }
        public override NotaOdsetkItem GetNotaOdsetkowa(Object id)
        {
            return new NotaOdsetkItem();
        }
        public override IKontrahentItem NewKontrahent()
        {
            return new KontrahentInsertNexoItem();
        }
        /// <summary>
        /// The register type is sent as its int value and the period as text from
        /// Converters.DateToString.
        /// </summary>
        public int GetIloscDokByOkres(TypRejestru typRejestru, DateTime okres, string firma)
        {
            return RestExt.GetRestResponse<int>(this, string.Format("GetIloscDokByOkres/?typRejestru={0}&okres={1}&firma={2}", (int)typRejestru, Common.Functions.Converters.DateToString(okres), firma));
        }
        public List<string> GetKrajeSource()
        {
            return RestExt.GetRestResponse<List<string>>(this, "GetKrajeSource");
        }
        /// <summary>
        /// The date goes as text from Converters.DateToString and the net total as a long from
        /// Converters.DecimalToLong, so the query carries no decimal separator.
        /// </summary>
        public override bool FakturaSprzExist(DateTime dataDok, string nip, decimal nettoRazem)
        {
            return RestExt.GetRestResponse<bool>(this, string.Format("FakturaSprzExist/?dataDok={0}&nip={1}&nettoRazem={2}", Common.Functions.Converters.DateToString(dataDok), nip, Common.Functions.Converters.DecimalToLong(nettoRazem)));
        }
        protected override List<DaneIdKodClass> GetTowaryUslugi()
        {
            return RestExt.GetRestResponse<List<DaneIdKodClass>>(this, "GetTowaryUslugi");
        }

        /// <summary>
        /// The definition type enum becomes a path segment as its int value.
        /// </summary>
        public override List<DaneIdKodClass> GetDefinicjeDok(TypDefinicjiDok t)
        {
            return RestExt.GetRestResponse<List<DaneIdKodClass>>(this, string.Format("GetDefinicjeDok/{0}", (int)t));
        }

        public override List<ValueItem> GetMagazyny()
        {
            return RestExt.GetRestResponse<List<ValueItem>>(this, "GetMagazyny");
        }

        /// <summary>
        /// The contractor must be a Meltalix.Data.Items.KontrahentItem, otherwise the cast throws
        /// InvalidCastException; the work itself is done by CreateRvatNexo with this instance and
        /// the import parameters.
        /// </summary>
        public override IAddedObject FakturyOnlineToRvatItem(FakturyOnline f, IKontrahentItem k, ImportParams importParam)
        {
            return f.CreateRvatNexo(this, (Meltalix.Data.Items.KontrahentItem)k, importParam);
        }
    }


}
