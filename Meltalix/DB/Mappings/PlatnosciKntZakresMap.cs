using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class PlatnosciKntZakresMap : ClassMapping<PlatnosciKntZakres>
    {
        public PlatnosciKntZakresMap()
        {
            Table("PlatnosciKntZakresy");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            // Must share the PlatnoscID column with the Zakresy bag in PlatnosciKntMap.
            ManyToOne(x => x.Platnosc, m => m.Column("PlatnoscID"));
            Property(x => x.ZakresOd);
            Property(x => x.ZakresDo);
            Property(x => x.Kwota);
        }
    }
}
