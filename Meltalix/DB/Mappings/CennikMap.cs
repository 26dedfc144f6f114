using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class CennikMap : ClassMapping<Cennik>
    {
        public CennikMap()
        {
            Table("Cennik");
            // The database generates the key on insert.
            Id(x => x.ID, m => m.Generator(Generators.Native));
            Property(x => x.Nazwa);
            Property(x => x.CennikFkId);
            Property(x => x.CennikFkKod);
            Property(x => x.JednMiary);
            Property(x => x.Wartosc);
        }
    }
}
