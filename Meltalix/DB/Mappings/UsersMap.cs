using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class UsersMap : ClassMapping<Users>
    {
        public UsersMap()
        {
            Table("Users");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            Property(x => x.Name);
            Property(x => x.Aktywny);
            // Inverse means this bag never writes UserID itself; Cascade.All saves, updates and
            // deletes these rows along with the user.
            Bag(x => x.LoginApp, c => { c.Key(k => k.Column("UserID")); c.Inverse(true); c.Cascade(Cascade.All); }, r => r.OneToMany());
            // Same rule as LoginApp: the rows follow the user through Cascade.All, and UserID is
            // not written from this side.
            Bag(x => x.NieobecnosciPrac, c => { c.Key(k => k.Column("UserID")); c.Inverse(true); c.Cascade(Cascade.All); }, r => r.OneToMany());
        }
    }
}
