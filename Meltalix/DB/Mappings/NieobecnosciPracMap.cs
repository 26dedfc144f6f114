using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class NieobecnosciPracMap : ClassMapping<NieobecnosciPrac>
    {
        public NieobecnosciPracMap()
        {
            Table("NieobecnosciPrac");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            // The user is a reference stored as its id in UserID.
            ManyToOne(x => x.User, m => m.Column("UserID"));
            Property(x => x.StartDate);
            Property(x => x.EndDate);
        }
    }
}
