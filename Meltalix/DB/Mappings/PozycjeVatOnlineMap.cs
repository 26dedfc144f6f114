using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class PozycjeVatOnlineMap : ClassMapping<PozycjeVatOnline>
    {
        public PozycjeVatOnlineMap()
        {
            Table("PozycjeVatOnline");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            // Must share FakturaOnlineID with the bag in FakturyOnlineMap, which is the inverse
            // side.
            ManyToOne(x => x.FakturaOnline, m => m.Column("FakturaOnlineID"));
            Property(x => x.StawkaVat);
            Property(x => x.WartoscNetto);
            Property(x => x.WartoscVat);
            Property(x => x.WartoscBrutto);
            Property(x => x.WartoscNettoWaluta);
            Property(x => x.WartoscVatWaluta);
            Property(x => x.WartoscBruttoWaluta);
            Property(x => x.NazwaTowaru);
            Property(x => x.Ilosc);
            Property(x => x.JednMiary);
            Property(x => x.CenaNetto);
            Property(x => x.CenaZakupuWaluta);
            Property(x => x.PKWIU);
        }
    }
}
