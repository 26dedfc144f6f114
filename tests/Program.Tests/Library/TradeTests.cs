using System;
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
    /// The next free EAN and a product's series code read the host database (CDN.TwrEan,
    /// CDN.Towary); here the EAN rules they rest on and the product service's own branches.
    /// </summary>
    public class TradeTests
    {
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

            await products.SetProductAutoCode(product);

            Assert.Equal("KOD", product.Kod);
            Assert.Equal(0, product.AutoKodNumer);
            await Assert.ThrowsAsync<ArgumentNullException>(() => products.SetProductAutoCode(null));
        }
    }
}
