using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class PodatnikWspolnikMap : ClassMapping<PodatnikWspolnik>
    {
        public PodatnikWspolnikMap()
        {
            Table("PodatnikWspolnik");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            // Must share PodatnikParametryID with the bag in PodatnikParametryMap.
            ManyToOne(x => x.PodatnikParametry, m => m.Column("PodatnikParametryID"));
            Property(x => x.PodatekDochodowyZasada);
        }
    }
}
