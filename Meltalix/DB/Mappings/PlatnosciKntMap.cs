using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class PlatnosciKntMap : ClassMapping<PlatnosciKnt>
    {
        public PlatnosciKntMap()
        {
            Table("PlatnosciKnt");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            ManyToOne(x => x.Kontrahent, m => m.Column("KontrahentID"));
            Property(x => x.PlatnoscKntTyp);
            Property(x => x.DataOd);
            Property(x => x.DataDo);
            Property(x => x.Kwota);
            Property(x => x.LimitFaktur);
            Property(x => x.KwotaFvatPonadLimit);
            Property(x => x.KwotaEtat);
            Property(x => x.KwotaZlecenie);
            // Inverse with Cascade.All; each range's Platnosc reference sets PlatnoscID, and
            // ranges are saved and deleted with the payment.
            Bag(x => x.Zakresy, c => { c.Key(k => k.Column("PlatnoscID")); c.Inverse(true); c.Cascade(Cascade.All); }, r => r.OneToMany());
        }
    }
}
