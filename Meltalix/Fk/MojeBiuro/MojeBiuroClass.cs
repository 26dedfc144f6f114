using Common.Enums;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using MojeBiuroApi;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fk.MojeBiuro
{
    /// <summary>
    /// A connection to MojeBiuro: an account signed in with one of its companies, whose
    /// contractors it reads and adds. Documents, VAT rates and settlements are not read.
    /// </summary>
    public class MojeBiuroClass : ProgramFkBase, IProgramFKClass
    {
        /// <summary>
        /// The signed-in account; null before login and after logout.
        /// </summary>
        public MojeBiuroKonto Konto { get; private set; }
        /// <summary>
        /// The company signed in to.
        /// </summary>
        public MojeBiuroFirma FirmaMb { get; private set; }
        public FirmaDane Firma { get; private set; }
        public List<StawkaVat> NazwyStawekVat { get; } = new List<StawkaVat>();

        public ProgramFKTyp TypProgramu
        {
            get { return ProgramFKTyp.MojeBiuro; }
        }

        /// <summary>
        /// The companies of the signed-in account; none before login.
        /// </summary>
        protected override List<string> GetFirmyAll()
        {
            return Konto == null ? new List<string>() : Konto.Firmy.Select(f => f.Nazwa).ToList();
        }

        /// <summary>
        /// Signs in to the account (userID, pass) and its company named by catalog, then loads its
        /// contractors. A failure is kept in Error and returned as false with its message in err;
        /// the previous company then stays signed in.
        /// </summary>
        public bool Zaloguj(string server, string catalog, string userID, string pass, bool winAuth, object dodatkowe, out string err)
        {
            try
            {
                var konto = MojeBiuroKonto.Zaloguj(userID, pass);
                var firma = konto.Firmy.FirstOrDefault(f => f.Nazwa == catalog) ?? throw new Exception("Konto nie ma firmy " + catalog);
                Konto = konto;
                FirmaMb = firma;
                LOGIN_FIRM = catalog;
                USER = userID;
                PASS = pass;
                Firma = new FirmaDane { NazwaProgramFK = catalog, NIP = firma.NIP, Nazwa = firma.Nazwa };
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
            Konto = null;
            FirmaMb = null;
        }

        /// <summary>
        /// Signs in to the account's other company; false, with Error set, when that fails.
        /// </summary>
        public bool ZmienFirme(ZmienFirmeParam p)
        {
            return Zaloguj(string.Empty, p.Firma, USER, PASS, false, null, out _);
        }

        public override void LoadParameters()
        {
            KontrahenciList = FirmaMb.Kontrahenci.Select(k => (IKontrahentItem)new KontrahentItem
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
                Miejscowosc = k.Miejscowosc
            }).ToList();
            ParamsLoaded = true;
        }

        public ExistResult KontrahentExistByNip(string nip)
        {
            var k = FirmaMb.Kontrahenci.FirstOrDefault(a => a.NIP == nip);
            return new ExistResult { Exist = k != null, ItemId = k?.ID };
        }

        public bool KontrahentExistByPESEL(string pesel)
        {
            return FirmaMb.Kontrahenci.Any(a => a.PESEL == pesel);
        }

        public bool KontrahentKodExist(string kod)
        {
            return FirmaMb.Kontrahenci.Any(a => a.Kod == kod);
        }

        public string GetDatabaseName(string firma)
        {
            return firma;
        }

        public override bool FakturaSprzExist(DateTime dataDok, string nip, decimal nettoRazem)
        {
            return false;
        }

        public int GetIloscDokByOkres(TypRejestru typRejestru, DateTime okres, string firma)
        {
            return 0;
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

        public KodJPKVatItem GetKodJpkPanelOnline(string kod)
        {
            return null;
        }

        /// <summary>
        /// MojeBiuro takes no VAT register entries.
        /// </summary>
        public override IAddedObject FakturyOnlineToRvatItem(FakturyOnline f, IKontrahentItem k, ImportParams importParam)
        {
            throw new NotSupportedException("MojeBiuro nie przyjmuje zapisów rejestru VAT");
        }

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
        /// The service keeps no VAT register here: no entry is found.
        /// </summary>
        public IRejestrVat GetRVatByID(string id)
        {
            return null;
        }
    }
}
