using Common.Enums;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// A connection to one accounting program: session, cached lists and the queries the modules
    /// run against it.
    /// </summary>
    public interface IProgramFKClass
    {
        ProgramFKTyp TypProgramu { get; }
        FirmaDane Firma { get; }
        bool ParamsLoaded { get; }
        List<IKontrahentItem> KontrahenciList { get; }
        List<string> FormyPlatnosci { get; }
        List<StawkaVat> NazwyStawekVat { get; }
        /// <summary>
        /// The last failure, for callers that get only false back.
        /// </summary>
        Exception Error { get; }

        void Init(IContextApp contextApp);
        bool Zaloguj(string server, string catalog, string userID, string pass, bool winAuth, object dodatkowe, out string err);
        void Wyloguj();
        bool ZmienFirme(ZmienFirmeParam p);

        string GetDatabaseName(string firma);
        bool FakturaSprzExist(DateTime dataDok, string nip, decimal nettoRazem);
        int GetIloscDokByOkres(TypRejestru typRejestru, DateTime okres, string firma);
        List<PreliminarzItem> GetPreliminarzByPodmiot(DateTime dataOd, DateTime dataDo, string podmiotId);
        List<PreliminarzItem> GetPreliminarzPrzeterminowaneByPodmiot(string firma, DateTime data, string podmiotId);
        List<PreliminarzItem> LoadPrzeliminarzData(LoadPreliminarzParams p);
        ExistResult KontrahentExistByNip(string nip);
        bool KontrahentExistByPESEL(string pesel);
        bool KontrahentKodExist(string kod);
        IKontrahentItem GetKontrahentItemByAkronim(string akronim);
        /// <summary>
        /// The program's JPK_VAT code for a code of the online invoices (GTU_01, TP, ...), or null.
        /// </summary>
        KodJPKVatItem GetKodJpkPanelOnline(string kod);
        IAddedObject FakturyOnlineToRvatItem(FakturyOnline f, IKontrahentItem k, ImportParams importParam);
        /// <summary>
        /// The program's own report with this id (its WydrukInstance an ICustomReport), or null.
        /// </summary>
        WydrukDaneClass GetCustomWydruk(int id);
        NotaOdsetkItem GetNotaOdsetkowa(object id);
        /// <summary>
        /// The VAT register entry of that id, or null.
        /// </summary>
        IRejestrVat GetRVatByID(string id);
    }
}
