using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class FakturyOnlineMap : ClassMapping<FakturyOnline>
    {
        public FakturyOnlineMap()
        {
            Table("FakturyOnline");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            Property(x => x.Id_mob);
            Property(x => x.NazwaKnt);
            Property(x => x.NIPKnt);
            Property(x => x.Waluta);
            Property(x => x.Identyfikator);
            Property(x => x.FakturyOnlineFlag);
            Property(x => x.UserImport);
            Property(x => x.Numer);
            Property(x => x.DataWystawienia);
            Property(x => x.DataSprzedazy);
            Property(x => x.WalutaKurs);
            Property(x => x.KodyGTU);
            Property(x => x.ProceduryVat);
            // Inverse: each line's FakturaOnline reference sets FakturaOnlineID, not this
            // collection. Cascade.All saves and deletes lines with their invoice.
            Bag(x => x.PozycjeVatOnline, c => { c.Key(k => k.Column("FakturaOnlineID")); c.Inverse(true); c.Cascade(Cascade.All); }, r => r.OneToMany());
            // The contractor reference is stored as its id in KontrahentID.
            ManyToOne(x => x.Kontrahenci, m => m.Column("KontrahentID"));
            Property(x => x.UlicaKnt);
            Property(x => x.NrDomuKnt);
            Property(x => x.NrLokaluKnt);
            Property(x => x.MiejscowoscKnt);
            Property(x => x.KodPocztowyKnt);
            Property(x => x.PocztaKnt);
            Property(x => x.KntIso);
            Property(x => x.IdFk);
            Property(x => x.TerminPlatnosci);
            Property(x => x.MetodaPlatnosci);
            Property(x => x.MiejsceWystawienia);
            Property(x => x.Typ);
            Property(x => x.Notatki);
            Property(x => x.Zaplacono);
            Property(x => x.Zatwierdzona);
        }
    }
}
