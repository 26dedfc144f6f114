// The host's stand-in: the declarations' store (CDN.DeklNag, CDN.DeklElem) on the stand-in database. The
// library's own context is an Entity Framework 6 model over SQL Server, and EF6 has no provider for Mono's
// SQLite; this context writes and reads the same rows with SQL instead.
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dapper;
using Optima.Core.DeclarationsService.DeclarationsDbServices;

namespace OptimaCore.Example.Host
{
    public class HostDeclarationsDbContext : IDeclarationsDbContext
    {
        private readonly HostDatabase database;
        private readonly HostDeklNagSet set = new HostDeklNagSet();

        public HostDeclarationsDbContext(HostDatabase database)
        {
            this.database = database;
        }

        /// <summary>
        /// Reads return the one in-memory set, and the setter discards any assignment, so headers
        /// added through DeklNag always reach SaveChangesAsync.
        /// </summary>
        public DbSet<DeklNag> DeklNag { get => set; set { } }

        public Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
        {
            // The pending headers are copied and cleared before any insert, so a second call never
            // inserts them again; if an insert throws, the headers not yet written are already
            // gone from the set.
            var added = set.Added.ToList();
            set.Added.Clear();
            foreach (var header in added)
            {
                // The generated key is written back to the header before its elements are
                // inserted, because each element row needs it.
                header.DkN_DkNID = (int)database.Insert("DeklNag", new Dictionary<string, object>
                {
                    ["DkN_PraID"] = header.DkN_PraID, ["DkN_TypDeklar"] = header.DkN_TypDeklar, ["DkN_RokMiesiac"] = header.DkN_RokMiesiac,
                    ["DkN_Wersja"] = header.DkN_Wersja, ["DkN_Numer"] = header.DkN_Numer, ["DkN_Zablokowana"] = header.DkN_Zablokowana,
                });
                foreach (var element in header.DeklElems)
                {
                    element.DkE_DkNID = header.DkN_DkNID;
                    element.DkE_DkEID = (int)database.Insert("DeklElem", new Dictionary<string, object>
                    {
                        ["DkE_DkNID"] = element.DkE_DkNID, ["DkE_Numer"] = element.DkE_Numer, ["DkE_WartoscL"] = element.DkE_WartoscL,
                        ["DkE_WartoscM"] = element.DkE_WartoscM, ["DkE_WartoscTekst"] = element.DkE_WartoscTekst, ["DkE_Opis"] = element.DkE_Opis,
                    });
                }
            }

            // Only headers are counted: one header with three elements returns 1.
            return Task.FromResult(added.Count);
        }

        /// <summary>
        /// T, idPropertyName and includes are not used: this always reads a DeklNag by id with all
        /// its elements, and returns null when no row matches or when T is not a type a DeklNag can
        /// be cast to.
        /// </summary>
        public Task<T> GetEntityWithIncludesAsync<T>(int id, string idPropertyName, params string[] includes) where T : class
        {
            using (var connection = database.OpenConnection())
            {
                var header = connection.QueryFirstOrDefault<DeklNag>("SELECT * FROM DeklNag WHERE DkN_DkNID = @id", new { id });
                if (header != null)
                {
                    header.DeklElems = connection.Query<DeklElem>("SELECT * FROM DeklElem WHERE DkE_DkNID = @id", new { id }).ToList();
                }

                return Task.FromResult(header as T);
            }
        }
    }
}
