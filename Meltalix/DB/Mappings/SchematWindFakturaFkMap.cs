using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class SchematWindFakturaFkMap : ClassMapping<SchematWindFakturaFk>
    {
        public SchematWindFakturaFkMap()
        {
            Table("SchematWindFakturaFk");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            // Both references are stored as ids, in KontrahentID and SchematWindykacjiID.
            ManyToOne(x => x.Kontrahent, m => m.Column("KontrahentID"));
            ManyToOne(x => x.SchematWindykacji, m => m.Column("SchematWindykacjiID"));
            Property(x => x.TypDokumentu);
            Property(x => x.StatusFaktury);
            Property(x => x.ZdarzenieIdFk);
            Property(x => x.FakturaIdFk);
            Property(x => x.NumerFaktury);
            Property(x => x.DataWystawienia);
            Property(x => x.TerminPlatnosci);
            Property(x => x.PozostaloKwota);
        }
    }
}
