using System;
using System.Collections.Generic;
using System.IO;
using Common.Enums;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// An accounting program for the tests: its contractors, payment schedule and register entries are set by the test.
    /// </summary>
    public class FakeProgramFk : IProgramFKClass
    {
        public ProgramFKTyp TypProgramu => ProgramFKTyp.Optima;
        public FirmaDane Firma { get; } = new FirmaDane();
        public bool ParamsLoaded => true;
        public List<IKontrahentItem> KontrahenciList { get; } = new List<IKontrahentItem>();
        public List<string> FormyPlatnosci { get; } = new List<string>();
        public List<StawkaVat> NazwyStawekVat { get; } = new List<StawkaVat>();
        public Dictionary<string, List<PreliminarzItem>> Preliminarz { get; } = new Dictionary<string, List<PreliminarzItem>>();
        public List<PreliminarzItem> Rozrachunki { get; } = new List<PreliminarzItem>();
        public Dictionary<string, IRejestrVat> Rejestry { get; } = new Dictionary<string, IRejestrVat>();

        public void Init(IContextApp contextApp) { }
        public bool Zaloguj(string server, string catalog, string userID, string pass, bool winAuth, object dodatkowe, out string err) { err = null; return true; }
        public void Wyloguj() { }
        public string GetDatabaseName(string firma) => firma;
        public bool FakturaSprzExist(DateTime dataDok, string nip, decimal nettoRazem) => false;
        public int GetIloscDokByOkres(TypRejestru typRejestru, DateTime okres, string firma) => 0;
        /// <summary>
        /// An unknown contractor id gets a new empty list, so a test may change the result without
        /// touching Preliminarz. The date range is ignored.
        /// </summary>
        public List<PreliminarzItem> GetPreliminarzByPodmiot(DateTime dataOd, DateTime dataDo, string podmiotId) =>
            Preliminarz.TryGetValue(podmiotId, out var l) ? l : new List<PreliminarzItem>();
        public List<PreliminarzItem> GetPreliminarzPrzeterminowaneByPodmiot(string firma, DateTime data, string podmiotId) => new List<PreliminarzItem>();
        /// <summary>
        /// Returns the Rozrachunki instance itself and ignores the parameters, so entries the test
        /// adds later are visible to the caller.
        /// </summary>
        public List<PreliminarzItem> LoadPrzeliminarzData(LoadPreliminarzParams p) => Rozrachunki;
        public ExistResult KontrahentExistByNip(string nip) => new ExistResult();
        public bool KontrahentExistByPESEL(string pesel) => false;
        public bool KontrahentKodExist(string kod) => false;
        public Exception Error => null;
        public bool ZmienFirme(ZmienFirmeParam p) => false;
        public IKontrahentItem GetKontrahentItemByAkronim(string akronim) => null;
        public KodJPKVatItem GetKodJpkPanelOnline(string kod) => null;
        public IAddedObject FakturyOnlineToRvatItem(FakturyOnline f, IKontrahentItem k, ImportParams importParam) => null;
        public WydrukDaneClass GetCustomWydruk(int id) => null;
        public NotaOdsetkItem GetNotaOdsetkowa(object id) => null;
        /// <summary>
        /// Dictionary.TryGetValue throws on a null key, so a null id is answered with null before
        /// the lookup.
        /// </summary>
        public IRejestrVat GetRVatByID(string id) => id != null && Rejestry.TryGetValue(id, out var r) ? r : null;

        /// <summary>
        /// A program context on a new database file in the temp folder.
        /// </summary>
        public static ContextApp NewContext()
        {
            var context = new ContextApp();
            // A GUID in the file name gives each context its own database, so tests that run in
            // sequence share no rows. The file is not deleted here.
            context.OpenDb(Path.Combine(Path.GetTempPath(), "meltalix-test-" + Guid.NewGuid().ToString("N") + ".db"));
            return context;
        }
    }
}
