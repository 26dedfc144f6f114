using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class PodatnikParametryMap : ClassMapping<PodatnikParametry>
    {
        public PodatnikParametryMap()
        {
            Table("PodatnikParametry");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            ManyToOne(x => x.Kontrahent, m => m.Column("KontrahentID"));
            Property(x => x.StatusHistoryczny);
            Property(x => x.StatusPodatnika);
            Property(x => x.PodatekZasada);
            // Inverse with Cascade.All; partners are saved and deleted with their parameters, and
            // each one's reference sets the key.
            Bag(x => x.PodatnikWspolnicy, c => { c.Key(k => k.Column("PodatnikParametryID")); c.Inverse(true); c.Cascade(Cascade.All); }, r => r.OneToMany());
        }
    }
}
