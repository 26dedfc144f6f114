using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class KontrahenciMap : ClassMapping<Kontrahenci>
    {
        public KontrahenciMap()
        {
            Table("Kontrahenci");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            Property(x => x.OptimaLogin);
            Property(x => x.NIP);
            Property(x => x.Nazwa);
            Property(x => x.BazaBiuraKod);
            Property(x => x.Email);
            Property(x => x.WindykacjaEmail);
            Property(x => x.Aktywny);
            Property(x => x.Usuniety);
            Property(x => x.Zablokowany);
            Property(x => x.StatusKlienta);
            ManyToOne(x => x.SchematWindykacji, m => m.Column("SchematWindykacjiID"));
            // The four bags are inverse with Cascade.All: each child's contractor reference sets
            // KontrahentID, and children are saved and deleted with the contractor.
            Bag(x => x.FakturyWindykacja, c => { c.Key(k => k.Column("KontrahentID")); c.Inverse(true); c.Cascade(Cascade.All); }, r => r.OneToMany());
            Bag(x => x.PodatnikParametry, c => { c.Key(k => k.Column("KontrahentID")); c.Inverse(true); c.Cascade(Cascade.All); }, r => r.OneToMany());
            Property(x => x.WystawiajFakturyAuto);
            Property(x => x.FaktobotKntAkronim);
            Property(x => x.FaktobotCennikZaFvat);
            Property(x => x.FaktobotZliczajFakturyZ);
            Property(x => x.FaktobotLiczSprzedaz);
            Property(x => x.DefDokumentuAutoFaktury);
            Property(x => x.FormaPlatnosciAutoFaktury);
            // Params has no table of its own; its field is a column of Kontrahenci.
            Component(x => x.Params, c => c.Property(p => p.FaktobotNieLiczOdsetek));
            Bag(x => x.PlatnosciKnt, c => { c.Key(k => k.Column("KontrahentID")); c.Inverse(true); c.Cascade(Cascade.All); }, r => r.OneToMany());
            Bag(x => x.RejestrCzynnosciKnt, c => { c.Key(k => k.Column("KontrahentID")); c.Inverse(true); c.Cascade(Cascade.All); }, r => r.OneToMany());
            Property(x => x.FolderPath);
            Property(x => x.ScanSale);
            Property(x => x.Zczytuje);
            Property(x => x.KsefToken);
            Property(x => x.BazaBiuraID);
        }
    }
}
