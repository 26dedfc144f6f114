// The host's stand-in: the declarations' header set of HostDeclarationsDbContext, keeping the headers
// added until the context saves them.
using System.Collections.Generic;
using System.Data.Entity;
using Optima.Core.DeclarationsService.DeclarationsDbServices;

namespace OptimaCore.Example.Host
{
    public class HostDeklNagSet : DbSet<DeklNag>
    {
        public List<DeklNag> Added { get; } = new List<DeklNag>();

        public override DeklNag Add(DeklNag entity)
        {
            Added.Add(entity);
            return entity;
        }
    }
}
