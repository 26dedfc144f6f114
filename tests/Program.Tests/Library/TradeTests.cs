using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CDNTwrb1;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;
using Optima.Core.Trade;
using Optima.Core.Trade.Ean.Enums;
using Optima.Core.Trade.Ean.Models;
using Optima.Core.Trade.Exceptions;
using Xunit;

namespace Program.Tests.Library
{
    /// <summary>
    /// The next free EAN and a product's series code from the stand-in host database (CDN.TwrEan,
    /// CDN.Towary), the EAN rules they rest on and the product service's own branches.
    /// </summary>
    public class TradeTests
    {
        private static ServiceProvider Products(TempHostDb db, string company, params (string Key, string Value)[] settings)
        {
            // The temp database is the connection factory, so the product service reads CDN.TwrEan
            // and CDN.Towary from it.
            var provider = LibraryServices.Build(company, host => host.AddSingleton<IOptimaDbConnectionFactory>(db));
            var configuration = provider.GetRequiredService<IOptimaConfiguration>();
            configuration.SetValue("TowarAutonumeracja", true);
            // Settings are applied after autonumbering is switched on, so a TowarAutonumeracja
            // entry here would override it.
            foreach (var (key, value) in settings)
            {
                configuration.SetValue(key, value);
            }

            return provider;
        }

        [Fact]
        public async Task ProductAutoCode_TakesTheNextEanOfTheRange_TillTheRangeIsUsedUp()
        {
            using var db = new TempHostDb();
            // The range holds two 12-digit bases, 590123412343 and 590123412344, which gain check
            // digits 3 and 0.
            using var provider = Products(db, "TRADE_EAN", ("TowarAutonumeracjaSchematCzlon1", "ean"), ("GenerowanieEAN", "E13"), ("GenerowanieEANOd", "590123412343"), ("GenerowanieEANDo", "590123412344"));
            // An EAN already taken but above the range does not move the first code issued.
            db.Database.Insert("TwrEan", new Dictionary<string, object> { ["TwE_TwrId"] = 1, ["TwE_EAN"] = "5901234123457" });
            using var scope = provider.CreateScope();
            var products = scope.ServiceProvider.GetRequiredService<IProductService>();
            var codes = new List<string>();

            for (var i = 0; i < 2; i++)
            {
                var product = new Towar { EAN = "" };
                await products.SetProductAutoCode(product);
                codes.Add(product.Kod + "/" + product.EAN);
                // Each issued EAN goes into TwrEan so the next call finds it taken.
                db.Database.Insert("TwrEan", new Dictionary<string, object> { ["TwE_TwrId"] = 2 + i, ["TwE_EAN"] = product.EAN });
            }

            // With the scheme part "ean", the product code equals its EAN.
            Assert.Equal(new[] { "5901234123433/5901234123433", "5901234123440/5901234123440" }, codes);
            // Both bases in the range are used, so the third call throws.
            var usedUp = await Assert.ThrowsAsync<EanOutOfBoundsException>(() => products.SetProductAutoCode(new Towar { EAN = "" }));
            Assert.Equal("Koniec zakresu", usedUp.Message);
        }

        [Fact]
        public async Task ProductAutoCode_OfASeries_IsTheNumberAfterItsHighestThatNoProductHasAsCode()
        {
            using var db = new TempHostDb();
            using var provider = Products(db, "TRADE_SERIES", ("TowarAutonumeracjaSchematCzlon1", "seria"), ("TowarAutonumeracjaSeparator", "-"), ("TowarAutonumeracjaSchematCzlon2", "numer_z"));
            provider.GetRequiredService<IOptimaConfiguration>().SetValue("TowarAutonumeracjaIloscCyfr", 3);
            // The highest number in the KAW series is 4.
            db.Database.Insert("Towary", new Dictionary<string, object> { ["Twr_Kod"] = "KAW-004", ["Twr_AutoKodSeria"] = "KAW", ["Twr_AutoKodNumer"] = 4 });
            // KAW-005 belongs to no series, yet its code is taken, so 5 is skipped and the result
            // is 6, padded to three digits as "006".
            db.Database.Insert("Towary", new Dictionary<string, object> { ["Twr_Kod"] = "KAW-005", ["Twr_AutoKodSeria"] = "" });
            using var scope = provider.CreateScope();
            var product = new Towar { AutoKodSeria = "KAW", EAN = "" };

            await scope.ServiceProvider.GetRequiredService<IProductService>().SetProductAutoCode(product);

            Assert.Equal((6, "006"), (product.AutoKodNumer, product.AutoKodWartoscKodSkrot));
        }

        [Theory]
        [InlineData(EanType.E13, 590123412345UL, "5901234123457")]
        [InlineData(EanType.E8, 9638507UL, "96385074")]
        [InlineData(EanType.E14, 1001234567890UL, "10012345678902")]
        [InlineData(EanType.E13, 12345UL, "")]
        public void Ean_GetsItsCheckDigit_AndAShortNumberGivesNone(EanType type, ulong number, string expected)
        {
            Assert.Equal(expected, new Ean(type).Create(number));
        }

        [Theory]
        [InlineData(EanType.E13, 201UL, 201000000000UL)]
        [InlineData(EanType.E13, 5901234123457UL, 590123412345UL)]
        [InlineData(EanType.E8, 9638507UL, 9638507UL)]
        public void Ean_StartValue_IsBroughtToTheLengthBeforeTheCheckDigit(EanType type, ulong value, ulong expected)
        {
            Assert.Equal(expected, new Ean(type).AdjustToEanLength(value));
        }

        [Fact]
        public void Ean_LongerThanItsType_IsAConfigurationError()
        {
            // Nine digits are more than even a full E8 code, check digit included.
            var error = Assert.Throws<EanConfigurationException>(() => new Ean(EanType.E8).AdjustToEanLength(123456789UL));
            Assert.Equal("Blad konfiguracji ean", error.Message);
        }

        [Fact]
        public async Task ProductAutoCode_IsLeftAloneWhenAutonumberingIsOff_AndANullProductIsRefused()
        {
            using var provider = LibraryServices.Build("TRADE");
            provider.GetRequiredService<IOptimaConfiguration>().SetValue("TowarAutonumeracja", false);
            using var scope = provider.CreateScope();
            var products = scope.ServiceProvider.GetRequiredService<IProductService>();
            var product = new Towar { Kod = "KOD", EAN = "" };

            // With autonumbering off, the product keeps its code and gets no number.
            await products.SetProductAutoCode(product);

            Assert.Equal("KOD", product.Kod);
            Assert.Equal(0, product.AutoKodNumer);
            // The null check still applies when autonumbering is off.
            await Assert.ThrowsAsync<ArgumentNullException>(() => products.SetProductAutoCode(null));
        }
    }
}
