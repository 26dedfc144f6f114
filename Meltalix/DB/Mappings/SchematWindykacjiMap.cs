using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class SchematWindykacjiMap : ClassMapping<SchematWindykacji>
    {
        public SchematWindykacjiMap()
        {
            Table("SchematWindykacji");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            Property(x => x.Nazwa);
            Property(x => x.Nieaktywny);
            Property(x => x.TypSchematu);
            // Inverse without cascade: saving a scheme saves no contractors; the link comes from
            // each contractor's SchematWindykacji.
            Bag(x => x.Kontrahenci, c => { c.Key(k => k.Column("SchematWindykacjiID")); c.Inverse(true); }, r => r.OneToMany());
            // Not inverse and not cascaded: NHibernate itself writes SchematWindykacjiNotyID on
            // contractor rows already saved.
            Bag(x => x.KontrahenciNoty, c => c.Key(k => k.Column("SchematWindykacjiNotyID")), r => r.OneToMany());
        }
    }
}
