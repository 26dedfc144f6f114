/*
 * Entity Framework context for declaration headers, built on the shared OptimaDbContext base that
 * receives the connection and stamp factories. Only DeklNag is exposed as a set; DeklElem rows are
 * reached through the header's navigation collection. The interface's GetEntityWithIncludesAsync
 * is implemented explicitly by forwarding to the base method.
 */
using Optima.Core.Abstractions;
using Optima.Core.Common.OptimaDbContext;
using Optima.Core.Common.OptimaStampObject;
using System.Data.Entity;
using System.Threading.Tasks;

namespace Optima.Core.DeclarationsService.DeclarationsDbServices
{
    public sealed class DeclarationsDbContext : OptimaDbContext, IDeclarationsDbContext, IOptimaDbContext
    {
        public DeclarationsDbContext(
            IOptimaDbConnectionFactory optimaDbConnectionFactory,
            IOptimaStampFactory optimaStampFactory)
            : base(optimaDbConnectionFactory, optimaStampFactory)
        { }

        public DbSet<DeklNag> DeklNag { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            // Runs after the base model setup and maps the header's stamp columns under the DKN_
            // prefix.
            OptimaStamp.Map<DeklNag>(modelBuilder.Entity<DeklNag>(), "DKN_");
        }

        Task<T> IOptimaDbContext.GetEntityWithIncludesAsync<T>(int id, string idPropertyName, string[] includes) =>
            base.GetEntityWithIncludesAsync<T>(id, idPropertyName, includes);
    }
}
