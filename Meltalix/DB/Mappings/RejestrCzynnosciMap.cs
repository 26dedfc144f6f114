using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class RejestrCzynnosciMap : ClassMapping<RejestrCzynnosci>
    {
        public RejestrCzynnosciMap()
        {
            Table("RejestrCzynnosci");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            // Both references are stored as ids, in KontrahentID and CennikID.
            ManyToOne(x => x.Kontrahent, m => m.Column("KontrahentID"));
            ManyToOne(x => x.Cennik, m => m.Column("CennikID"));
            Property(x => x.Okres);
            Property(x => x.CzasTrwania);
        }
    }
}
