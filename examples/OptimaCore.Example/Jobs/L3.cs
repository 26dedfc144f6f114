using System;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using KSeFConnector;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using KSeFConnector.Entity.Faktura.FA3;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Optima.Core;
using Optima.Core.KSeF.Imports.Exceptions;
using Optima.Core.KSeF.Imports.Service;
using Optima.Core.KSeF.Imports.Utilities;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L3, KSeF import and search: the suppliers of the sample send their invoices to the company
    /// through KSeF; the library saves the purchase invoices' metadata of the last days, then searches
    /// the one the sample names and imports it whole (seller, payment, XML and its HTML view).
    /// </summary>
    public static class L3
    {
        /// <summary>
        /// Exits 1 when the search finds no invoice or more than one. Other errors propagate.
        /// </summary>
        public static async Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Output.Usage("L3 samples/L3.json");
            }

            using (var scope = services.CreateScope())
            {
                var provider = scope.ServiceProvider;
                var (sample, _) = await L4.Company(provider, args[0]);
                var mode = provider.GetRequiredService<IAppSettingsProvider>().IsKsefTest() ? ConnectionMode.Test : ConnectionMode.Production;
                // Dashes are removed, so "123-456-78-90" becomes "1234567890".
                var buyer = ((string)sample["configuration"]["FirmaNIP"]).Replace("-", "");
                var numbers = new JArray();
                // Every invoice is in KSeF before the metadata is fetched, so the window below can
                // find them.
                foreach (JObject invoice in sample["suppliersInvoices"])
                {
                    var number = await Issue(mode, Invoice(invoice, buyer));
                    numbers.Add(number);
                    Console.WriteLine($"Sent by {invoice["seller"]["nip"]}: {invoice["number"]}, KSeF number {number}");
                }

                var import = provider.GetRequiredService<IKSeFImportService>();
                // A missing "days" means 1. The window runs from that many days back up to
                // tomorrow, so invoices issued today fall inside it. The search uses the same
                // window.
                var days = (int?)sample["days"] ?? 1;
                await import.GetPurchaseInvoicesMetadata(DateTime.Today.AddDays(-days), DateTime.Today.AddDays(1));
                using (var connection = provider.GetRequiredService<HostDatabase>().OpenConnection())
                {
                    // Dapper expands @numbers into an IN list of the KSeF numbers just issued.
                    foreach (var row in connection.Query("SELECT DKF_NumerKSeF, DKF_NumerDokumentu, DKF_NIP, DKF_PelnaNazwa, DKF_Brutto FROM CDN.DokumentyKSeF WHERE DKF_NumerKSeF IN @numbers ORDER BY DKF_DKFID",
                                 new { numbers = numbers.Select(n => (string)n).ToList() }))
                    {
                        Console.WriteLine($"Metadata saved: {row.DKF_NumerKSeF} {row.DKF_NumerDokumentu} from {row.DKF_NIP} {row.DKF_PelnaNazwa}, gross {row.DKF_Brutto:0.00}");
                    }
                }

                var search = sample["search"];
                int? id;
                try
                {
                    // Throws NoDocumentsFoundException or MultipleDocumentsFoundException unless
                    // exactly one invoice matches.
                    id = await import.SearchPurchaseInvoices((string)search["nip"], (string)search["invoiceNumber"], (string)search["ksefNumber"], DateTime.Today.AddDays(-days), DateTime.Today.AddDays(1));
                }
                catch (Exception e) when (e is NoDocumentsFoundException || e is MultipleDocumentsFoundException)
                {
                    Console.WriteLine($"Search refused ({e.GetType().Name}): {e.Message}");
                    return 1;
                }

                using (var connection = provider.GetRequiredService<HostDatabase>().OpenConnection())
                {
                    var row = connection.QuerySingle("SELECT * FROM CDN.DokumentyKSeF WHERE DKF_DKFID = @id", new { id });
                    Console.WriteLine($"Imported as DokumentyKSeF {id}: {row.DKF_NumerDokumentu} ({row.DKF_NumerKSeF}) from {row.DKF_PelnaNazwa}, NIP {row.DKF_NIP}, {row.DKF_Miejscowosc}; " +
                                      $"contractor {row.DKF_PodmiotId?.ToString() ?? "-"}, payment {row.DKF_FormaPlatnosciKSeF} (form {row.DKF_FplId?.ToString() ?? "-"}) due {row.DKF_TerminPlatnosci:yyyy-MM-dd}; " +
                                      $"net {row.DKF_Netto:0.00}, VAT {row.DKF_VAT:0.00}, gross {row.DKF_Brutto:0.00}; XML {((byte[])row.DKF_WartoscXml).Length} bytes, HTML {((byte[])row.DKF_Html).Length} bytes");
                }

                return 0;
            }
        }

        /// <summary>A supplier's invoice to the company, as the sample describes it (one VAT rate).</summary>
        private static Faktura Invoice(JObject invoice, string buyer)
        {
            var seller = invoice["seller"];
            var net = (decimal)invoice["net"];
            // Rounded to cents with Math.Round's default rounding to even. Net 100.05 at 23 gives
            // 23.0115, rounded to 23.01, for a gross of 123.06. A half cent goes to the even
            // digit, so 0.125 becomes 0.12.
            var vat = Math.Round(net * (decimal)invoice["vatRate"] / 100m, 2);
            // The buyer is only its NIP and a name built from it. "payment" must match a
            // TFormaPlatnosci member exactly, and the due date is "dueDays" from today.
            return new Faktura
            {
                Naglowek = new Naglowek { KodFormularza = new NaglowekKodFormularza { KodSystemowy = "FA (3)", WersjaSchemy = "1-0E" }, WariantFormularza = 3, DataWytworzeniaFa = DateTime.Now },
                Podmiot1 = new PodmiotPodatnik
                {
                    DaneIdentyfikacyjne = new DaneIdentyfikacyjnePodatnik { NIP = (string)seller["nip"], Nazwa = (string)seller["name"] },
                    Adres = new Adres { KodKraju = TKodKraju.PL, Miejscowosc = (string)seller["city"], Ulica = (string)seller["street"], NrDomu = (string)seller["house"] }
                },
                Podmiot2 = new PodmiotNabywca { DaneIdentyfikacyjne = new DaneIdentyfikacyjneNabywca { NIP = buyer, Nazwa = "Nabywca " + buyer } },
                Fa = new FA
                {
                    KodWaluty = TKodWaluty.PLN,
                    DataWystawienia = DateTime.Today,
                    NumerFaktury = (string)invoice["number"],
                    RodzajFaktury = TRodzajFaktury.VAT,
                    SumaNettoStawkaPodstawowa = net,
                    SumaVATStawkaPodstawowa = vat,
                    SumaBrutto = net + vat,
                    Platnosc = new FAPlatnosc
                    {
                        FormaPlatnosci = (TFormaPlatnosci)Enum.Parse(typeof(TFormaPlatnosci), (string)invoice["payment"]),
                        TerminyPlatnosci = new[] { new FAPlatnoscTerminyPlatnosci { TerminPlatnosci = DateTime.Today.AddDays((int)invoice["dueDays"]) } }
                    }
                }
            };
        }

        /// <summary>The supplier signs in at the service with its own token and sends the invoice; gives its KSeF number.</summary>
        private static async Task<string> Issue(ConnectionMode mode, Faktura invoice)
        {
            var nip = invoice.Podmiot1.DaneIdentyfikacyjne.NIP;
            var seller = new Client(new ClientParameters { ContextIdentifierValue = nip, ConnectionMode = mode });
            (await seller.AuthorizationWithKsefTokenAsync(KsefServer.For(mode).IssueKsefToken(nip))).ThrowIfFailed();
            var session = (await seller.OpenOnlineSessionAsync(InvoiceSchema.FA3)).Value.ReferenceNumber;
            var sent = await seller.SendInvoiceAsync(invoice);
            sent.ThrowIfFailed();
            // The KSeF number comes from the invoice's status within the session, read before the
            // session is closed.
            var status = await seller.GetSessionInvoiceStatusAsync(session, sent.Value.ElementReferenceNumber);
            await seller.CloseOnlineSessionAsync(session);
            // No KSeF number means the invoice was refused, and the exception carries the status
            // details.
            return status.Value.KsefNumber ?? throw new InvalidOperationException($"{invoice.Fa.NumerFaktury} refused: {string.Join(" ", status.Value.Status.Details)}");
        }
    }
}
