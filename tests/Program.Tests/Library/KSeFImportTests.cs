using System;
using System.Linq;
using System.Threading.Tasks;
using KSeFConnector;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using KSeFConnector.Entity.Faktura.FA3;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.KSeF.Imports.Exceptions;
using Optima.Core.KSeF.Imports.Service;
using Xunit;

namespace Program.Tests.Library
{
    [Collection("KSeF")]
    public class KSeFImportTests
    {
        /// <summary>
        /// Only the basic 23% rate is used. Gross is net * 1.23, so 200 net gives 246.
        /// </summary>
        internal static Faktura Invoice(string sellerNip, string buyerNip, string number, decimal net = 100m) => new Faktura
        {
            Naglowek = new Naglowek { KodFormularza = new NaglowekKodFormularza { KodSystemowy = "FA (3)", WersjaSchemy = "1-0E" }, WariantFormularza = 3, DataWytworzeniaFa = DateTime.Now },
            Podmiot1 = new PodmiotPodatnik
            {
                DaneIdentyfikacyjne = new DaneIdentyfikacyjnePodatnik { NIP = sellerNip, Nazwa = "Dostawca " + sellerNip },
                Adres = new Adres { KodKraju = TKodKraju.PL, Miejscowosc = "Gdańsk", Ulica = "Długa", NrDomu = "1" }
            },
            Podmiot2 = new PodmiotNabywca { DaneIdentyfikacyjne = new DaneIdentyfikacyjneNabywca { NIP = buyerNip, Nazwa = "Nabywca " + buyerNip } },
            Fa = new FA
            {
                KodWaluty = TKodWaluty.PLN,
                DataWystawienia = DateTime.Today,
                NumerFaktury = number,
                RodzajFaktury = TRodzajFaktury.VAT,
                SumaNettoStawkaPodstawowa = net,
                SumaVATStawkaPodstawowa = net * 0.23m,
                SumaBrutto = net * 1.23m,
                Platnosc = new FAPlatnosc { FormaPlatnosci = TFormaPlatnosci.Przelew, TerminyPlatnosci = new[] { new FAPlatnoscTerminyPlatnosci { TerminPlatnosci = DateTime.Today.AddDays(14) } } }
            }
        };

        /// <summary>Another company sends an invoice to the service as its seller; returns its KSeF number.</summary>
        internal static async Task<string> Issue(Faktura invoice)
        {
            var nip = invoice.Podmiot1.DaneIdentyfikacyjne.NIP;
            // The seller signs in under its own NIP, with a token the test server issues for that
            // NIP.
            var seller = new Client(new ClientParameters { ContextIdentifierValue = nip, ConnectionMode = ConnectionMode.Test });
            Assert.True((await seller.AuthorizationWithKsefTokenAsync(KsefServer.For(ConnectionMode.Test).IssueKsefToken(nip))).IsSuccess);
            var session = await seller.OpenOnlineSessionAsync(InvoiceSchema.FA3);
            var sent = await seller.SendInvoiceAsync(invoice);
            var status = await seller.GetSessionInvoiceStatusAsync(session.Value.ReferenceNumber, sent.Value.ElementReferenceNumber);
            // With no KSeF number, the status details become the failure message.
            Assert.True(status.Value.KsefNumber != null, string.Join(" ", status.Value.Status.Details));
            return status.Value.KsefNumber;
        }

        [Fact]
        public async Task PurchaseMetadataOfADateRange_IsSavedOncePerInvoiceWithTheSeller()
        {
            // Each test uses its own buyer NIP, so one test's date-range search does not pick up
            // invoices issued by another.
            var host = new KSeFTestHost("9512345670");
            host.SaveIssuedKsefToken();
            var first = await Issue(Invoice("5842000112", host.Nip, "FV/1/2026"));
            var second = await Issue(Invoice("5842000112", host.Nip, "FV/2/2026", 200m));

            // Yesterday to tomorrow covers both invoices issued today.
            await host.Services.GetRequiredService<IKSeFImportService>().GetPurchaseInvoicesMetadata(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1));

            var saved = host.Statements("INSERT INTO CDN.DokumentyKSeF").ToList();
            // Rows are expected in issue order, first then second.
            Assert.Equal(new[] { first, second }, saved.Select(s => (string)s["NumerKSeF"]));
            Assert.All(saved, s => Assert.Equal("5842000112", s["NIP"]));
            Assert.All(saved, s => Assert.Equal(1, s["RejestrTyp"]));
            Assert.All(saved, s => Assert.Equal(1, s["Server"]));
            // 200 net * 1.23 = 246 gross.
            Assert.Equal(246m, saved[1]["Brutto"]);
        }

        [Fact]
        public async Task AnInvoiceImportedByItsNumber_IsStoredWithSellerPaymentAndViews()
        {
            var host = new KSeFTestHost("6762465623");
            host.SaveIssuedKsefToken();
            var number = await Issue(Invoice("7831812112", host.Nip, "FS 17/12/2026"));
            // This answers the payment-form lookup by KSeF id. Its parameter is asserted below as
            // 6 for Przelew.
            host.Answer("FPl_KSeFId = @KSeFId", s => KSeFTestHost.Row(("FPl_FPlId", 7)));
            // GetInvoiceId must return the identity of the stored row, 41 here.
            host.Answer("SELECT CAST(SCOPE_IDENTITY() AS INT)", _ => KSeFTestHost.Row(("Id", 41)));

            var id = await host.Services.GetRequiredService<IKSeFImportService>().GetInvoiceId(number);

            Assert.Equal(41, id);
            Assert.Equal(6, Assert.Single(host.Statements("FPl_KSeFId = @KSeFId"))["KSeFId"]);
            var stored = Assert.Single(host.Statements("SCOPE_IDENTITY"));
            Assert.Equal("FS 17/12/2026", stored["NumerDokumentu"]);
            Assert.Equal("Dostawca 7831812112", stored["PelnaNazwa"]);
            Assert.Equal("7831812112", stored["NIP"]);
            Assert.Equal("Gdańsk", stored["Miejscowosc"]);
            Assert.Equal("Przelew", stored["FormaPlatnosci"]);
            Assert.Equal(7, stored["FplId"]);
            Assert.Equal(DateTime.Today.AddDays(14), stored["TerminPlatnosci"]);
            Assert.Contains("FS 17/12/2026", (string)stored["Xml"]);
            Assert.StartsWith("<html>", (string)stored["Html"]);
        }

        [Theory]
        [InlineData("FV/404/2026", typeof(NoDocumentsFoundException))]
        [InlineData(null, typeof(MultipleDocumentsFoundException))]
        public async Task ASearchImportsOnlyASingleMatch(string invoiceNumber, Type refusal)
        {
            // Each row gets its own buyer and seller, so the two rows never see each other's
            // invoices. A null number matches both invoices (MultipleDocumentsFoundException).
            // FV/404/2026 matches neither (NoDocumentsFoundException).
            var host = new KSeFTestHost(invoiceNumber == null ? "8992736629" : "8992736630");
            host.SaveIssuedKsefToken();
            var seller = invoiceNumber == null ? "1010000503" : "1010000504";
            await Issue(Invoice(seller, host.Nip, "FV/1/2026"));
            await Issue(Invoice(seller, host.Nip, "FV/2/2026"));

            await Assert.ThrowsAsync(refusal, () => host.Services.GetRequiredService<IKSeFImportService>()
                .SearchPurchaseInvoices(seller, invoiceNumber, null, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1)));

            // A refused search must write nothing.
            Assert.Empty(host.Statements("INSERT INTO CDN.DokumentyKSeF"));
        }
    }
}
