using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;
using Xunit;

namespace Program.Tests.Library
{
    /// <summary>
    /// The exchange folder. Refreshing the office attributes runs CDN.AktualizujAtrBufor on the
    /// configuration database (with CDN.Konfig Kon_Numer=261), which the stand-in host has not.
    /// </summary>
    public class AccountingOfficeTests
    {
        private sealed class FixedExchangeDirectory : IExchangeDirectoryProvider
        {
            public string GetExchangeDirectory() => "/srv/exchange/";
        }

        /// <summary>
        /// With no folder configured, C:\ is used. A configured folder gets a trailing separator of
        /// its own style unless it already ends with one.
        /// </summary>
        [Theory]
        [InlineData(null, "C:\\")]
        [InlineData("D:\\Wymiana", "D:\\Wymiana\\")]
        [InlineData("/srv/wymiana/", "/srv/wymiana/")]
        public void ExchangeFolder_ComesFromTheConfiguration_EndingWithASeparator(string configured, string expected)
        {
            // The expected length makes each case's company name differ, so each case builds its
            // own company.
            using var provider = LibraryServices.Build("OFFICE" + expected.Length);
            if (configured != null)
            {
                provider.GetRequiredService<IOptimaConfiguration>().SetValue("eDeklaracjeKatalogWymiany", configured);
            }

            Assert.Equal(expected, provider.GetRequiredService<IPathProvider>().GetBaseExchangeDirectory());
        }

        [Fact]
        public void ExchangeFolder_OfARegisteredProvider_WinsAndTheCompanyFolderIsMadeSafe()
        {
            // A registered IExchangeDirectoryProvider wins over the configuration. Slashes in the
            // company name become underscores in the folder name.
            using var provider = LibraryServices.Build("BIURO/A/B", s => s.AddSingleton<IExchangeDirectoryProvider, FixedExchangeDirectory>());
            var paths = provider.GetRequiredService<IPathProvider>();

            Assert.Equal("/srv/exchange/", paths.GetBaseExchangeDirectory());
            Assert.Equal("BIURO_A_B", paths.GetSafeCompanyFolderName());
        }
    }
}
