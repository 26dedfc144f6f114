using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class KonfiguracjaMap : ClassMapping<Konfiguracja>
    {
        public KonfiguracjaMap()
        {
            Table("Konfiguracja");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            // When the schema is built from this mapping, Pole is unique: one row per key, and a
            // duplicate insert fails.
            Property(x => x.Pole, m => m.Unique(true));
            Property(x => x.Wartosc);
        }
    }
}
