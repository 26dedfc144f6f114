using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class LoginAppMap : ClassMapping<LoginApp>
    {
        public LoginAppMap()
        {
            Table("LoginApp");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            // The user is a reference stored as its id in UserID.
            ManyToOne(x => x.User, m => m.Column("UserID"));
            Property(x => x.LoginTime);
            Property(x => x.LogoutTime);
            Property(x => x.LoginType);
        }
    }
}
