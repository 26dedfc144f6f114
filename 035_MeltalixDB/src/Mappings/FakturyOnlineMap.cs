using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class FakturyOnlineMap : ClassMapping<FakturyOnline>
    {
        public FakturyOnlineMap()
        {
            Table("FakturyOnline");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            Property(x => x.Id_mob);
            Property(x => x.NazwaKnt);
            Property(x => x.NIPKnt);
            Property(x => x.Waluta);
            Property(x => x.Identyfikator);
            Property(x => x.FakturyOnlineFlag);
            Property(x => x.UserImport);
        }
    }
}
