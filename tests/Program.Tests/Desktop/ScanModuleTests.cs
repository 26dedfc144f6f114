using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using Common.Scan.Helpers;
using Ksef.Logic;
using KSeFConnector;
using KSeFConnector.Entity.Enums;
using Meltalix.DB;
using Meltalix.DB.Model;
using NHibernate.Linq;
using Program.Tests.Library;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The scanned-documents module's rules that need no screen: the download from KSeF.
    /// </summary>
    [Collection("KSeF")]
    public class ScanModuleTests
    {
        /// <summary>
        /// A second download of the same day must take nothing. The client's purchases are saved
        /// once, and a fresh helper finds them already saved.
        /// </summary>
        [Fact]
        public async Task KsefDownload_TakesTheClientsPurchasesOnce()
        {
            var context = FakeProgramFk.NewContext();
            // The connection mode is written to the program's configuration before anything is
            // issued, and the token and invoices use the test server of that same mode.
            ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.KSEF_CONNECTION_MODE, ConnectionMode.Test, context.DbSession);
            var klient = new Kontrahenci { OptimaLogin = "Firma1", NIP = "5213609527", KsefToken = KsefServer.For(ConnectionMode.Test).IssueKsefToken("5213609527") };
            context.DbSession.Save(klient);
            await KSeFImportTests.Issue(KSeFImportTests.Invoice("7010001454", klient.NIP, "FZ/1/2026"));
            await KSeFImportTests.Issue(KSeFImportTests.Invoice("7010001454", klient.NIP, "FZ/2/2026"));

            var first = new KsefDownloaderHelper(klient, context);
            first.Download(null, DateTime.Today, DateTime.Today, TypFakturyKsef.Zakupowe);
            // A new helper is used here, so only what the first download saved can keep it from
            // taking the same invoices again.
            var again = new KsefDownloaderHelper(klient, context);
            again.Download(null, DateTime.Today, DateTime.Today, TypFakturyKsef.Zakupowe);

            Assert.Equal(new[] { "FZ/1/2026", "FZ/2/2026" }, first.Faktury.Keys.Select(f => f.NrFaktury.NrFaktury).OrderBy(n => n));
            Assert.All(first.Faktury.Keys, f => Assert.Equal("7010001454", f.Kontrahent.NIP));
            Assert.Empty(again.Faktury);
            var saved = context.DbSession.Query<DaneFaktury>().ToList();
            Assert.Equal(2, saved.Count);
            Assert.All(saved, d => Assert.Equal(DaneFakturyStatus.PobranieZApi, d.Status));
            Assert.All(saved, d => Assert.Equal(DaneFakturyType.Zakupowa, d.DaneFakturyType));
        }
    }
}
