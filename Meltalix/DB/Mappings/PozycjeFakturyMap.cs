using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class PozycjeFakturyMap : ClassMapping<PozycjeFaktury>
    {
        public PozycjeFakturyMap()
        {
            Table("PozycjeFaktury");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            // Only the id and the invoice link are stored for a line.
            ManyToOne(x => x.Faktura, m => m.Column("FakturaID"));
        }
    }
}
