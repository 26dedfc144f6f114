using System;
using System.Linq;
using Common.Enums;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using NHibernate.Linq;
using VinWin.Analizer;
using Xunit;

namespace Program.Tests.Desktop
{
    public class DebtCollectionTests
    {
        /// <summary>
        /// Builds one receivable: the document id is ten times the event id and the invoice number
        /// follows it (event 2 gives DokumentId 20 and "FV/2"). Payment is due 14 days after issue.
        /// </summary>
        private static PreliminarzItem Naleznosc(int zdarzenie, string kod, decimal pozostalo) => new PreliminarzItem
        {
            ZdarzenieId = zdarzenie,
            DokumentId = zdarzenie * 10,
            NumerFaktury = "FV/" + zdarzenie,
            PodmiotKod = kod,
            PodmiotEmail = kod + "@firma.example",
            KwotaPozostalo = pozostalo,
            DataWystawienia = new DateTime(2024, 3, 1),
            TerminPlatnosci = new DateTime(2024, 3, 15)
        };

        [Fact]
        public void Load_CopiesReceivablesIntoTheDebtCollectionTables()
        {
            var context = FakeProgramFk.NewContext();
            var program = new FakeProgramFk();
            using (var tx = context.DbSession.BeginTransaction())
            {
                var schemat = new SchematWindykacji { Nazwa = "Wezwania", TypSchematu = TypSchematuWindyk.Wezwanie };
                // K3 is tied to this inactive scheme, and its receivable (event 3) is expected not
                // to be loaded.
                var nieaktywny = new SchematWindykacji { Nazwa = "Stary", TypSchematu = TypSchematuWindyk.Wezwanie, Nieaktywny = true };
                context.DbSession.Save(schemat);
                context.DbSession.Save(nieaktywny);
                // K1 and K2 both start blocked under DozwolonyZBlokada. K1 has receivables and
                // keeps that state. K2 has none and is expected to end up Dozwolony and unblocked,
                // with its own collection e-mail left as it was.
                context.DbSession.Save(new Kontrahenci { OptimaLogin = "K1", BazaBiuraKod = "K1", SchematWindykacji = schemat, StatusKlienta = StatusKlienta.DozwolonyZBlokada, Zablokowany = true });
                context.DbSession.Save(new Kontrahenci { OptimaLogin = "K2", BazaBiuraKod = "K2", SchematWindykacji = schemat, StatusKlienta = StatusKlienta.DozwolonyZBlokada, Zablokowany = true, WindykacjaEmail = "stary@firma.example" });
                context.DbSession.Save(new Kontrahenci { OptimaLogin = "K3", BazaBiuraKod = "K3", SchematWindykacji = nieaktywny });
                tx.Commit();
            }
            // Event 2 has nothing outstanding but is still expected in the table as "FV/2".
            program.Rozrachunki.AddRange(new[] { Naleznosc(1, "K1", 100m), Naleznosc(2, "K1", 0m), Naleznosc(3, "K3", 50m) });

            var loader = new FakturyLoader(context, program);
            var log = 0;
            loader.LogAddEvent += e => log++;
            loader.LoadFakturyToVinBySchematy(TypSchematuWindyk.Wezwanie);
            // The second load must update the existing row to 40 rather than add a row. The
            // asserts expect two rows for events 1 and 2, and K1 holds exactly two invoices.
            program.Rozrachunki[0].KwotaPozostalo = 40m;
            loader.LoadFakturyToVinBySchematy(TypSchematuWindyk.Wezwanie);

            using (var s = context.SessionFactory.OpenSession())
            {
                var faktury = s.Query<SchematWindFakturaFk>().OrderBy(f => f.ZdarzenieIdFk).ToList();
                Assert.Equal(new[] { "1", "2" }, faktury.Select(f => f.ZdarzenieIdFk));
                Assert.All(faktury, f => Assert.Equal("K1", f.Kontrahent.OptimaLogin));
                Assert.Equal(40m, faktury[0].PozostaloKwota);
                Assert.Equal("FV/2", faktury[1].NumerFaktury);
                Assert.Equal(DokumentTyp.Faktura, faktury[0].TypDokumentu);
                Assert.Equal(StatusFaktury.Otwarty, faktury[0].StatusFaktury);

                var k1 = s.Query<Kontrahenci>().Single(k => k.OptimaLogin == "K1");
                // K1 had no collection e-mail, so it is taken from its receivable.
                Assert.Equal("K1@firma.example", k1.WindykacjaEmail);
                Assert.Equal(StatusKlienta.DozwolonyZBlokada, k1.StatusKlienta);
                Assert.True(k1.Zablokowany);
                Assert.Equal(2, k1.FakturyWindykacja.Count);

                var k2 = s.Query<Kontrahenci>().Single(k => k.OptimaLogin == "K2");
                Assert.Equal(StatusKlienta.Dozwolony, k2.StatusKlienta);
                Assert.False(k2.Zablokowany);
                Assert.Equal("stary@firma.example", k2.WindykacjaEmail);
            }
            Assert.Equal(4, log);
        }
    }
}
