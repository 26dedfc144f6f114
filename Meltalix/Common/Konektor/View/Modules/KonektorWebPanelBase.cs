using Common.Core.View.Views;
using Common.Konektor.Classes;
using Meltalix.Business.MeltalixLite;
using Meltalix.DB.Model;
using NHibernate.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Common.Konektor.View.Modules
{
    /// <summary>
    /// A module importing the documents a client sent in through the web into the accounting
    /// program: after the login (ZalogujInit) the list holds the client's web documents, the
    /// Import group runs the program's import (ImportDocukemts).
    /// </summary>
    public abstract class KonektorWebPanelBase : BaseGridFkView
    {
        protected BindingSource daneWebClassBindingSource = new BindingSource();
        protected List<DaneWebClass> dane_import = new List<DaneWebClass>();

        protected KonektorWebPanelBase()
        {
            mainGrid.DataSource = daneWebClassBindingSource;
        }

        public override void CreateMenu(string module_name)
        {
            CreateButtonItem("Importuj", CreateGroup("Import"), 13, (s, e) => ImportDocukemts());
            base.CreateMenu(module_name);
        }

        /// <summary>
        /// Loads the web documents of the client whose OptimaLogin is the program's company.
        /// </summary>
        protected void ZalogujInit()
        {
            loginKnt = Context.DbSession.Query<Kontrahenci>().FirstOrDefault(q => q.Aktywny && q.OptimaLogin == program.Firma.NazwaProgramFK);
            daneWebClassBindingSource.DataSource = Context.DbSession.Query<DaneFaktury>()
                .Where(d => d.Kontrahent == loginKnt && d.WebIndeks != null && d.WebIndeks != "").ToList()
                .Select(d => new DaneWebClass { DaneFaktury = d, Faktura = Faktura.Deserialize(d.Xml) }).ToList();
        }

        protected virtual void ImportDocukemts()
        {
        }

        /// <summary>
        /// Totals (netto, vat, brutto) of the program's register entry with this id.
        /// </summary>
        protected abstract Dictionary<string, decimal> GetWartosciFvat(int? id_dok);
    }
}
