/*
 * Declaration database context: the shared Optima context plus a DbSet of DeklNag records.
 */
using System.Data.Entity;
using Optima.Core.Common.OptimaDbContext;

namespace Optima.Core.DeclarationsService.DeclarationsDbServices
{
    public interface IDeclarationsDbContext : IOptimaDbContext
    {
        DbSet<DeklNag> DeklNag { get; set; }
    }
}
