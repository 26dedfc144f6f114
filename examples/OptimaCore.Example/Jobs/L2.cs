using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports;
using Optima.Core.KSeF.Services;
using OptimaCore.Example.Host;

namespace OptimaCore.Example.Jobs
{
    /// <summary>
    /// L2, KSeF send: a sales invoice of the host's database, issued offline, passes the pre-send
    /// check, gets its verification links (QR codes I and II, signed with the operator's KSeF
    /// certificate) with its XML kept, is sent to KSeF, and its receipt (UPO) gives its KSeF number;
    /// its HTML view is written beside the database.
    /// </summary>
    public static class L2
    {
        /// <summary>
        /// Returns 1 at the first failed step (pre-send check or links), or when the receipt's
        /// status code is not 200.
        /// </summary>
        public static async Task<int> Run(IServiceProvider services, string[] args)
        {
            if (args.Length != 1)
            {
                return Output.Usage("L2 samples/L2.json");
            }

            using (var scope = services.CreateScope())
            {
                var provider = scope.ServiceProvider;
                var (sample, _) = await L4.Company(provider, args[0]);
                var database = provider.GetRequiredService<HostDatabase>();
                var id = (int)sample["invoiceId"];
                // The sample's invoice starts without an XML kept from an earlier run.
                database.Execute("DELETE FROM CDN.DaneBinarne WHERE DAB_TwAID = @p0 AND DAB_Typ = 99", id);
                var certificate = sample["operator"]["ksefCertificate"];
                // The certificate is optional. Without it, the operator's stored certificate is
                // left as it is.
                if (certificate != null)
                {
                    var key = Convert.FromBase64String((string)certificate["pfx"]);
                    var password = (string)certificate["password"];
                    // Loading the PFX checks the password, and a wrong one throws before anything
                    // is stored.
                    var stored = new X509Certificate2(key, password);
                    // The certificate's public data and the whole PFX go to the signed-in
                    // operator's row. The password is kept by the host, keyed by thumbprint.
                    database.Execute("UPDATE CDN.Operatorzy SET Ope_KSeFCertificate = @p0, Ope_KSeFCertificateKey = @p1 WHERE Ope_OpeId = @p2",
                        stored.RawData, key, provider.GetRequiredService<IOptimaApplication>().Login.OperatorID);
                    HostCertificatePasswordProvider.Store(stored.Thumbprint, password);
                }

                Console.Write($"Pre-send check of {id}: ");
                var check = await provider.GetRequiredService<IHaMagExportService>().CanSendDocument(id);
                // Stops before any links are generated or anything is sent.
                if (Output.Print(check) != 0)
                {
                    return 1;
                }

                var ksef = provider.GetRequiredService<IKSeFService>();
                Console.Write("Verification links: ");
                var links = await ksef.GenerateVerificationUrls(id);
                if (Output.Print(links) != 0)
                {
                    return 1;
                }

                using (var connection = database.OpenConnection())
                {
                    // The links are read back from the invoice's row. QuerySingle throws unless
                    // exactly one row matches.
                    var row = connection.QuerySingle("SELECT TrN_KSeFLinkWeryfikacyjny AS Invoice, TrN_KSeFQRCertyfikat AS Certificate FROM CDN.TraNag WHERE TrN_TrNID = @id", new { id });
                    Console.WriteLine($"Verification link (QR I): {row.Invoice}");
                    Console.WriteLine($"Certificate link (QR II): {row.Certificate}");
                }

                var envelope = await ksef.SendInvoice(id);
                Console.WriteLine($"Sent: element reference {envelope.ElementReferenceNumber}");
                var upo = await ksef.GetUpo(id);
                Console.WriteLine($"Status: {upo.InvoiceStatus.Code} {upo.InvoiceStatus.Description}");
                using (var connection = database.OpenConnection())
                {
                    var row = connection.QuerySingle("SELECT TrN_NumerPelny, TrN_NrKSeF, TrN_KSeFStatusId, TrN_KSeFDataPrzyjecia, TrN_KSeFLinkWeryfikacyjny FROM CDN.TraNag WHERE TrN_TrNID = @id", new { id });
                    Console.WriteLine($"Receipt (UPO): {row.TrN_NumerPelny} has KSeF number {row.TrN_NrKSeF}, status {row.TrN_KSeFStatusId}, accepted {row.TrN_KSeFDataPrzyjecia:yyyy-MM-dd HH:mm}");
                    Console.WriteLine($"Verification link kept: {row.TrN_KSeFLinkWeryfikacyjny}");
                    // The newest kept XML comes first, and QueryFirst throws if none is kept.
                    var xml = connection.QueryFirst<byte[]>("SELECT DAB_Wartosc FROM CDN.DaneBinarne WHERE DAB_TwAID = @id AND DAB_Typ = 99 ORDER BY DAB_DABID DESC", new { id });
                    // The file is written in the database file's folder, e.g. L2-7.html for
                    // invoice 7.
                    var html = Path.Combine(Path.GetDirectoryName(database.FilePath), $"L2-{id}.html");
                    File.WriteAllText(html, ksef.TransformInvoiceXMLToHTML(Encoding.UTF8.GetString(xml)));
                    Console.WriteLine($"HTML view of the {xml.Length}-byte XML: {html}");
                }

                return upo.InvoiceStatus.Code == 200 ? 0 : 1;
            }
        }
    }
}
