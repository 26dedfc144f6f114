using Meltalix.DB.Model;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace Meltalix.DB.Mappings
{
    public class DaneFakturyMap : ClassMapping<DaneFaktury>
    {
        public DaneFakturyMap()
        {
            Table("DaneFaktury");
            Id(x => x.ID, m => m.Generator(Generators.Native));
            // Contractor, user and approver are references stored as the ids in KontrahentID,
            // UserID and AkceptujacyEODID.
            ManyToOne(x => x.Kontrahent, m => m.Column("KontrahentID"));
            Property(x => x.DaneFakturyType);
            Property(x => x.Status);
            Property(x => x.DataSkanowania);
            Property(x => x.PrzetworzonoPlik);
            // Length int.MaxValue maps both XML columns to unbounded text instead of the default
            // short string length.
            Property(x => x.Xml, m => m.Length(int.MaxValue));
            Property(x => x.NewXml, m => m.Length(int.MaxValue));
            Property(x => x.PdfName);
            Property(x => x.WebIndeks);
            Property(x => x.Local);
            Property(x => x.NieKsiegowac);
            Property(x => x.IdDokProgramFK);
            Property(x => x.StatusRozlKB);
            Property(x => x.StatusEOD);
            Property(x => x.OcrTime);
            Property(x => x.WorkingTimeBySpr);
            Property(x => x.KosztPracowniczy);
            Property(x => x.Poprawil);
            Property(x => x.DataPoprawienia);
            Property(x => x.CzasPoprawiania);
            Property(x => x.Zatwierdzil);
            Property(x => x.DataZatwierdzenia);
            Property(x => x.CzasWprowadzenia);
            ManyToOne(x => x.User, m => m.Column("UserID"));
            Property(x => x.Notatka);
            Property(x => x.NumerKsef);
            ManyToOne(x => x.AkceptujacyEOD, m => m.Column("AkceptujacyEODID"));
        }
    }
}
