using System;
using System.Collections.Generic;
using Common.Enums;
using Meltalix.Data;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Xunit;

namespace Program.Tests.Desktop
{
    public class VatTests
    {
        private static readonly List<StawkaVat> Stawki = new List<StawkaVat>
        {
            new StawkaVat { ID = 1, Nazwa = "23", Wartosc = 23 },
            new StawkaVat { ID = 2, Nazwa = "5", Wartosc = 5 },
            new StawkaVat { ID = 3, Nazwa = "8", Wartosc = 8 },
            new StawkaVat { ID = 4, Nazwa = "NP", Wartosc = 0 },
            new StawkaVat { ID = 5, Nazwa = "ZW", Wartosc = 0 },
            new StawkaVat { ID = 6, Nazwa = "7", Wartosc = 7 }
        };

        /// <summary>
        /// A line built with the rate list, so that IDStawkaVat resolves to a rate.
        /// </summary>
        private static PozycjaRejestruItem Pozycja(int idStawki) => new PozycjaRejestruItem(Stawki) { IDStawkaVat = idStawki };

        [Fact]
        public void Register_TotalsItsLinesWithTheQuantityOnNetOnly()
        {
            var rejestr = new RejestrVatItem();
            var p = Pozycja(1);
            p.Netto = 100m;
            p.Ilosc = 2;
            rejestr.Pozycje.Add(p);
            // Quantity multiplies the net only. Net is 100·2 + 10 = 210, VAT is 23 + 0.99 = 23.99,
            // and gross is 123 + 11 = 134.
            rejestr.AddPozycja(10m, 0.99m, 11m, 2, StawkiVAT.Vat_23, Stawki);

            Assert.Equal(210m, rejestr.RazemNetto);
            Assert.Equal(23.99m, rejestr.RazemVat);
            Assert.Equal(134m, rejestr.RazemBrutto);
        }

        /// <summary>
        /// VAT is rounded to two places with halves going up. 10.05 at 5% is 0.5025, giving 0.50.
        /// 0.10 at 5% is 0.005, giving 0.01. An ID missing from the list, such as 99, gives no VAT.
        /// </summary>
        [Theory]
        [InlineData(1, 100, 23, 123)]
        [InlineData(2, 10.05, 0.50, 10.55)]
        [InlineData(2, 0.10, 0.01, 0.11)]
        [InlineData(4, 50, 0, 50)]
        [InlineData(99, 50, 0, 50)]
        public void Net_GivesVatAndGrossAtTheRate(int idStawki, decimal netto, decimal vat, decimal brutto)
        {
            var p = Pozycja(idStawki);
            p.Netto = netto;

            Assert.Equal(vat, p.VAT);
            Assert.Equal(brutto, p.Brutto);
        }

        /// <summary>
        /// Net is gross divided by (1 + rate), rounded, and VAT is the rest. 100 / 1.23 = 81.30, so
        /// VAT is 18.70. 10 / 1.08 = 9.259…, giving 9.26, so VAT is 0.74.
        /// </summary>
        [Theory]
        [InlineData(1, 123, 100, 23)]
        [InlineData(1, 100, 81.30, 18.70)]
        [InlineData(3, 10, 9.26, 0.74)]
        public void Gross_GivesNetAndVatSummingToIt(int idStawki, decimal brutto, decimal netto, decimal vat)
        {
            var p = Pozycja(idStawki);
            p.Brutto = brutto;

            Assert.Equal(netto, p.Netto);
            Assert.Equal(vat, p.VAT);
        }

        /// <summary>
        /// A VAT set by hand stays as set and gross follows it. With Policz off, setting the net
        /// computes neither VAT nor gross.
        /// </summary>
        [Fact]
        public void ManualVatAndNoRecalculation_KeepAmountsAsSet()
        {
            var p = Pozycja(1);
            p.Netto = 100m;
            p.VAT = 20m;
            Assert.Equal(100m, p.Netto);
            Assert.Equal(120m, p.Brutto);

            var q = Pozycja(1);
            q.Policz = false;
            q.Netto = 100m;
            Assert.Equal(0m, q.VAT);
            Assert.Equal(0m, q.Brutto);
        }

        [Theory]
        [InlineData(0, StawkaVatMob.bezVat)]
        [InlineData(4, StawkaVatMob.NP)]
        [InlineData(5, StawkaVatMob.ZW)]
        [InlineData(3, StawkaVatMob.vat08)]
        [InlineData(2, StawkaVatMob.vat05)]
        [InlineData(6, StawkaVatMob.vat23)]
        public void RateOfTheLine_MapsToTheScannedRate(int idStawki, StawkaVatMob mob)
        {
            Assert.Equal(mob, Pozycja(idStawki).StawkaVatMob);
        }

        [Fact]
        public void DueDate_FallsBackToThePaymentDate()
        {
            // Termin returns DataZaplaty until it is set itself.
            var r = new RejestrVatItem { DataZaplaty = new DateTime(2024, 5, 10) };
            Assert.Equal(new DateTime(2024, 5, 10), r.Termin);
            r.Termin = new DateTime(2024, 5, 20);
            Assert.Equal(new DateTime(2024, 5, 20), r.Termin);
        }

        /// <summary>
        /// Only EU country codes count, Poland included. An empty code does not count.
        /// </summary>
        [Theory]
        [InlineData("DE", true)]
        [InlineData("PL", true)]
        [InlineData("NO", false)]
        [InlineData("XX", false)]
        [InlineData("", false)]
        public void IsoCode_TellsEuContractors(string iso, bool ue)
        {
            Assert.Equal(ue, new KontrahentItem { IsoCode = iso }.IsIsoUE());
        }
    }
}
