using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class StatystykiMap : ClassMapping<Statystyki>
    {
        public StatystykiMap()
        {
            Table("Statystyki");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            Property(x => x.Typ);
            // Kontrahent is a plain value, not a reference to a contractor row.
            Property(x => x.Kontrahent);
            // User is a plain value stored in the UserName column.
            Property(x => x.User, m => m.Column("UserName"));
            Property(x => x.CzasLogowania);
            Property(x => x.CzasWylogowania);
            Property(x => x.IloscFakturDoWpr);
            Property(x => x.IloscFakturWprowadzonych);
            Property(x => x.IloscFakturPoprawionych);
            Property(x => x.EfektywnyCzasPracy);
        }
    }
}
