using Common.Enums;
using Meltalix.Data.Interfaces;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// What every accounting-program connection shares: the context it runs in, the signed-in
    /// company and user, the cached lists and the steps a connection fills in.
    /// </summary>
    public abstract class ProgramFkBase
    {
        public IContextApp ContextApp { get; protected set; }
        public bool ParamsLoaded { get; protected set; }
        public List<IKontrahentItem> KontrahenciList { get; protected set; } = new List<IKontrahentItem>();
        public List<string> FormyPlatnosci { get; protected set; } = new List<string>();
        public List<ValueItem> Waluty { get; protected set; } = new List<ValueItem>();
        public string LOGIN_FIRM { get; protected set; } = string.Empty;
        public string USER { get; protected set; } = string.Empty;
        public string PASS { get; protected set; } = string.Empty;
        /// <summary>
        /// The last failure of the connection, for callers that get only false back.
        /// </summary>
        public Exception Error { get; protected set; }

        /// <summary>
        /// Companies (databases) the program holds, as offered at login.
        /// </summary>
        public List<string> FirmyAll
        {
            get { return GetFirmyAll(); }
        }

        /// <summary>
        /// The program's goods and services (its price list).
        /// </summary>
        public List<DaneIdKodClass> TowaryUslugi => GetTowaryUslugi();

        /// <summary>
        /// Binds the connection to the running program, then runs AfterInit.
        /// </summary>
        public virtual void Init(IContextApp contextApp)
        {
            this.ContextApp = contextApp;
            AfterInit();
        }

        protected virtual void AfterInit()
        {
        }

        /// <summary>
        /// A contractor of the cached list by its acronym, or null.
        /// </summary>
        public IKontrahentItem GetKontrahentItemByAkronim(string akronim)
        {
            return KontrahenciList.FirstOrDefault(a => a.Akronim == akronim);
        }

        public virtual IKontrahentItem NewKontrahent()
        {
            return new KontrahentItem();
        }

        /// <summary>
        /// A program has no reports of its own unless it says so.
        /// </summary>
        public virtual WydrukDaneClass GetCustomWydruk(int id)
        {
            return null;
        }

        /// <summary>
        /// The interest note with this id, or null where the program keeps none.
        /// </summary>
        public virtual NotaOdsetkItem GetNotaOdsetkowa(object id)
        {
            return null;
        }

        protected abstract List<string> GetFirmyAll();
        public abstract void LoadParameters();
        public abstract bool FakturaSprzExist(DateTime dataDok, string nip, decimal nettoRazem);
        protected abstract List<DaneIdKodClass> GetTowaryUslugi();
        public abstract List<DaneIdKodClass> GetDefinicjeDok(TypDefinicjiDok t);
        public abstract List<ValueItem> GetMagazyny();
        public abstract IAddedObject FakturyOnlineToRvatItem(FakturyOnline f, IKontrahentItem k, ImportParams importParam);
    }
}
