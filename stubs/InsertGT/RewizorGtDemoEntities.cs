// Stand-in for the InsERT GT program's database model (the entity context over its SQL database):
// no Entity Framework provider runs on this machine, so the context reads the tables of the
// stand-in's company database.
using System;
using System.Linq;
using InsertGT;

namespace Fk.Insert.DB.V180
{
    public class RewizorGtDemoEntities : IDisposable
    {
        private readonly GtBaza baza;

        /// <param name="baza">The company database (catalog) to read.</param>
        public RewizorGtDemoEntities(string baza)
        {
            this.baza = GtSerwer.Baza(baza);
        }

        public IQueryable<vat__EwidVAT> vat__EwidVAT
        {
            get { lock (baza.EwidVAT) return baza.EwidVAT.ToList().AsQueryable(); }
        }

        public void Dispose()
        {
        }
    }
}
