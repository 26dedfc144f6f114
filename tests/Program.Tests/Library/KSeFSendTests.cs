/*
 * Drives the KSeF services of a host built for a seller's tax number. Each test scripts answers
 * for queries whose text contains a given fragment, then calls a service. It then checks the
 * statements the host recorded, found by a fragment of their text, with their named values. The
 * tests cover sending by document id and as a COM document, and mapping a description. They also
 * cover offline verification links signed with a bundled certificate, and the pre-send check that
 * refuses documents it may not send.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using CDNHlmn;
using KSeFConnector.ApiKsef.Models.Status;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.KSeF.Abstractions;
using Optima.Core.KSeF.Exports;
using Optima.Core.KSeF.Exports.Resources;
using Optima.Core.KSeF.Services;
using Xunit;

namespace Program.Tests.Library
{
    /// <summary>
    /// xUnit never runs tests of one collection in parallel with each other, so the KSeF tests do
    /// not overlap.
    /// </summary>
    [Collection("KSeF")]
    public class KSeFSendTests
    {
        /// <summary>The XML of an invoice of the seller, as the host keeps it for sending.</summary>
        private static byte[] InvoiceXml(string sellerNip, string number)
        {
            var xml = new MemoryStream();
            // The writer is never flushed or disposed, so AutoFlush is what puts the bytes into
            // the stream before ToArray reads it. UTF8Encoding(false) leaves out the byte order
            // mark, so the bytes are exactly what a test later hashes and compares.
            new XmlSerializer(typeof(KSeFConnector.Entity.Faktura.FA3.Faktura)).Serialize(new StreamWriter(xml, new UTF8Encoding(false)) { AutoFlush = true },
                KSeFImportTests.Invoice(sellerNip, "5213017228", number));
            return xml.ToArray();
        }

        [Fact]
        public async Task AnInvoiceSentById_GetsItsNumberStatusAndReceipt()
        {
            var host = new KSeFTestHost("3250019485");
            host.SaveIssuedKsefToken();
            var xml = InvoiceXml(host.Nip, "FV/55/2026");
            // Every read from DaneBinarne returns this XML as DAB_Wartosc, so it is what gets sent
            // for document 55.
            host.Answer("FROM [CDN].[DaneBinarne]", _ => KSeFTestHost.Row(("DAB_Wartosc", xml)));
            // The reference-number query is answered from the last statement that set status 1, so
            // GetUpo reads back the numbers SendInvoice has just written. The match includes the
            // newline and tabs in the query text.
            host.Answer("TrN_KSeFSessionReferenceNumber \n\t\t\tFROM CDN.TraNag", _ =>
            {
                var sent = host.Statements("TrN_KSeFStatusId = 1").Last();
                return KSeFTestHost.Row(("TrN_KSeFReferenceNumber", sent["invoiceRefNumber"]), ("TrN_KSeFSessionReferenceNumber", sent["invoiceSessionRefNumber"]));
            });
            var ksef = host.Services.GetRequiredService<IKSeFService>();

            await ksef.SendInvoice(55);
            var upo = await ksef.GetUpo(55);

            // There is exactly one status-1 statement: the send of document 55 in connection mode
            // 1, with a KSeF number that starts with the seller's tax number and a dash.
            var sentRow = Assert.Single(host.Statements("TrN_KSeFStatusId = 1"));
            Assert.Equal(55, sentRow["invoiceId"]);
            Assert.Equal(1, sentRow["connectionMode"]);
            Assert.StartsWith(host.Nip + "-", (string)sentRow["ksefNumber"]);
            // No statement in this run touches CDN.RejestrOperacji.
            Assert.Empty(host.Statements("CDN.RejestrOperacji"));
            Assert.Equal(InvoiceStatusEnum.Success, upo.InvoiceStatus.StatusEnum);
            // Fetching the UPO records a status-2 statement with the same KSeF number as the send,
            // which also appears on the UPO's last document. Its verification link holds the
            // seller's tax number and today's date in dd-MM-yyyy form.
            var received = Assert.Single(host.Statements("TrN_KSeFStatusId = 2"));
            Assert.Equal(sentRow["ksefNumber"], received["KsefNumber"]);
            Assert.Equal(sentRow["ksefNumber"], upo.Result.Dokument.Last().NumerKSeFDokumentu);
            Assert.StartsWith($"https://qr-test.ksef.mf.gov.pl/invoice/{host.Nip}/{DateTime.Today:dd-MM-yyyy}/", (string)received["VerificationLink"]);
        }

        /// <summary>A sales invoice of the host as its COM document, with one line at 23%.</summary>
        private static DokumentHaMag ComDocument()
        {
            // Worked totals: 2 units at 100 give net 200, and 23% VAT on that is 46. So 246 gross
            // appears on the line, in the header and as net plus VAT in the VAT table. Lines and
            // VAT rows are added through ItemCollection casts.
            var document = new DokumentHaMag
            {
                ID = 77, TypDokumentu = 302, Rodzaj = 302000, NumerPelny = "FS 77/2026", DataWys = DateTime.Today, DataSprzedazy = DateTime.Today, Termin = DateTime.Today.AddDays(7),
                WalutaSymbol = "PLN", Waluta = new CDNHeal.Waluta { Symbol = "PLN" }, TypNB = 1, RazemBruttoWal = 246m, KwotaCalkowita = 246m,
                PlatnikRachunekNr = "PL61109010140000071219812874", PodNazwa1 = "Odbiorca", PodNipE = "5213017228", PodNipKraj = "PL", PodAdres = new CDNHeal.Adres { Miasto = "Łódź", Ulica = "Piotrkowska", NrDomu = "3" },
                Podmiot = new CDNHeal.Kontrahent(), Platnik = new CDNHeal.Kontrahent(), Odbiorca = new CDNHeal.Kontrahent()
            };
            ((ItemCollection)document.Elementy).Add(new ElementHaMag { Lp = 1, TowarNazwa = "Usługa", JM = "szt", IloscJM = 2, CenaWWD = 100m, Cena0WD = 100m, Stawka = 23m, Flaga = 2, TypNB = 1, WartoscNettoWal = 200m, WartoscBruttoWal = 246m, SymbolWalutyZNaglowka = "PLN" });
            ((ItemCollection)document.VatElementy).Add(new ElementTraVat { Stawka = 23m, Flaga = 2, NettoWal = 200m, VAT = 46m, VatWal = 46m });
            return document;
        }

        [Fact]
        public async Task AnInvoiceSentAsItsComDocument_IsMappedAndAccepted()
        {
            var host = new KSeFTestHost("6222743519");
            host.SaveIssuedKsefToken();
            var document = ComDocument();
            var ksef = host.Services.GetRequiredService<IKSeFService>();

            // The envelope returned for the document object carries the ElementReferenceNumber
            // that is recorded as invoiceRefNumber for ID 77.
            var envelope = await ksef.SendInvoice(document);

            var sent = Assert.Single(host.Statements("TrN_KSeFStatusId = 1"));
            Assert.Equal(77, sent["invoiceId"]);
            Assert.Equal(envelope.ElementReferenceNumber, sent["invoiceRefNumber"]);
            Assert.StartsWith(host.Nip + "-", (string)sent["ksefNumber"]);
        }

        [Fact]
        public async Task TheDescriptionOfAComDocumentWithoutRemarks_IsMapped()
        {
            // Only the mapper runs here, resolved from a new scope of the host's services, and no
            // token is saved.
            var host = new KSeFTestHost("6222743519");
            var document = ComDocument();
            document.Opis = "Dostawa towaru";

            var invoice = (KSeFConnector.Entity.Faktura.FA3.Faktura)await host.Services.CreateScope().ServiceProvider
                .GetRequiredService<IKSeFInvoiceMapper<DokumentHaMag>>().MapKsefInvoice(document);

            // With no remarks set, the description Opis becomes the single extra-description entry
            // keyed "Opis faktury".
            var description = Assert.Single(invoice.Fa.DodatkowyOpis, d => d.Klucz == "Opis faktury");
            Assert.Equal("Dostawa towaru", description.Wartosc);
        }

        /// <summary>A self-signed certificate with its RSA key, under the password "haslo".</summary>
        private const string OfflineCertificate = "MIIJZQIBAzCCCS8GCSqGSIb3DQEHAaCCCSAEggkcMIIJGDCCA88GCSqGSIb3DQEHBqCCA8AwggO8AgEAMIIDtQYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQMwDgQIKwGuF35WKQQCAggAgIIDiI9CK7OTpUotd6iCtboHLvlLPXKKZ9hDv+xUIgPtMHHxquqFNM/AwhGAHzI+BDh6DPyDdTKbQ1Cb8txMUIbx4mHypC7YOGfaUuWDnGN9Xs0RfLtbkPhEuuOmWIwumedffOYDouZLbXRqX2nxEbgMOGk8Tu0QIdaQsys1YcGNS9mS6sxtg7N8icCNwLo1gd6GelWbpmP1gVPBkSpQ7VfMxm9kok83WzXb0oIWr0mlLfvs8V3L3MMXhWG7FlyrbI7avu5rl9H6uf1aSK86PL184parBxmE7f+oFa1MmKb3pTgPr5fJonfTWevqdPwx5zPWWFbuaxOLOGHv7x1esOR1eTbsq2g6TK1+VrP30zDJ8Ef9mrlSpCx0S4ydEF6gaAsBk2kaF2nmfgil4SUg5J4RwktfKaylDzmCnylNJ/gRP0BtNRQBxE7gWOWg1IGZMgBGyO6NOyRzZyNAfBNmX+SkL77dy9tH5UqwbAC8g0IfQTJWnA3+jM0fcm/2SvRC504agkJynxdcYvk/noRFOnmyM5wXcYy8Xar6DLymsiZo91qSKIUmb+BPX2aYGUEc5JI4byQanrLJvG3QuHisTC4ETqYMARfwwT7bHVWPXOqibQuK6qNM1CBk7Pn0kCXWABbJlsSC5hKtWvdCZP9ILQeNaA81WtFWKmqeaL3XBRCrpN4Zv5zR74XKWDpd4PgXqj+sDv0R4Z5O+RWLTRVt6pWfDZO2JTlmTY6dQyfYHX9C55KJtE3JYLP38ZBQr9RbwgpoWKXIRzx59s7aaoAmeh+8EyRdmoMbjPnhLrj/+rOV33pVKzPhIYHMkYhxcGi6UBY1o6SAbxMp/YiD0MwH0NoRiQfXiJgpy4B3BXyW0RKYeIftNZ0UQ34JLci/cuh1XiFSvbH5Jkj1QmbfVvMzuL4MqS4+9mZq5YwLliCX4wgDLzQ+AG+ckMJzyouLCIKuNqvmxrAu7MzGlIjBqmr+KZDWIx+b71654UhdB0j3Ad/yZ0m1EXMiYBQJi3gHqlW0a8XvMeihmIDQG+BBLSh70YTgitMD42MY3WWJrP094dARUuW8INQalnVSnbippOqKDrEH2Va6KmJnUj3udVBeJu3yoFph8ALynKVzPGPTLTny6l8xJs5LdfqYXpULTRoV+wVtSw8mhFFO/+P3tYpJ2Ac3/nsGkm4SgB8SgJLT4fNTdD1z2Eo33f3oMfAwggVBBgkqhkiG9w0BBwGgggUyBIIFLjCCBSowggUmBgsqhkiG9w0BDAoBAqCCBO4wggTqMBwGCiqGSIb3DQEMAQMwDgQI1F++gSKVXrECAggABIIEyHpCX17AiiUCNTK2dwLf5Rjkx8JSAyK/Bn1kJY/bnhhfwHHUaoi2Xm+HiCRXOeyn2jyaRf7jmpr3Hk5HM07ZvRuKl4Y9DtMUZbNuGcjqBrjzFkjWDsCGl230X2GXsRP6gxZriw6cAgo+M0lggDzQ0yl3c/qeXYDPoaW87Yzxg9+SEh8FlWSr2tyWZ0ZFTyxZbGLgGi5CKGJkSDl3GLD0V7ADifdXTtTUrDn2hUAWhQQhCNLZsxjPVKvAXjU7r3CwVzmOi102wt6wJZJGKC7pNsk6BywGllaDhjVJcHgw24pDXVYP7qpVBN0gCo/zxn6olWHBZ/sk/7UgnB0/rH7bGg69r7TKv5BljqI1bYpIgpg3FpWKYol/JvCSZoadBhmEqIFacotT/XiC7I/jpCUOLsM95V/OM8onoPb4bTa2TE3nvq5yaInhyfzcJfL0MpFGnFojxa6okzcRza1sD3vkJ+48unPolWvqEdI0lrEvgdJt9lB4XYSDxOigty+/FRV+4FJxhdi+sC+H6+WnVsPWlokrXpmz8hCyxBFyhdMj6XUdl0pu+P5IllOFzz/L8uIJyC3EkOKSib1F+0UVN7YPdrAnzc8pHcYLZSyiT6ov3iem6Q624/6obm4jE0tTsKdmiFti7Re7GotLfheaI5TixQcuK+6MvTH5f7tkv32FmrZEwUWnTPY0gajGceYkEFKc8e60p1qzjPNXuWZBfZI/XNb6AgJ+0QZNHFYyUAV/HUmDvYXk4wTJBd/EnPndjL6N56z1SaIkwmzPbiNTFhXNLdi91plmDjRm0gZO8Z9S0R+dxfZve0zJNi+9aX4RqpYrJ9eu3xLApCU4z7ErfUtjAKHmo8zUs7m9Vk1FEMI+XhC0Cej2znjMcW0La9yF4skciuqrgSMteXqNxsnVvBhx/QF7UJppWIzq0HeVJWOP8mxrI0bBRd7QC2ILiAyqGRLzRzey/nRe/1h+Xlcpa9sEOouDiXT35OaJOf4k6bXfFWEjsuPEq+G7+A62WAgO7psdKDI3vPFw0Ja7RMJPyKfHKARHq6JmJJtoWN58HUdyQqQ4LdQZbTdqePYYvfQnYYfW++G6YwiEXqLQ76Aq625zUXNd8HYJuogB6tHna/IbK1kf9tX3l0z6oIqsYsrvpzH6yDiDZcbFIr5QKUGfWIgVZEmwesasGWxL/2ld1NxBk7m8PTB6G1BYufCy0UwRY58dWCrg3Hp09lyNLYqoNvK9IbTGgRq5tTkqSEVJkMBvZPdbwmFPycm4GNmAco9WzqDrxLSAkPZsylCkIf4rPuc+cM4dpz0m8B0QoVIQTGCKkREbwYPAOCyiTQhz0QTSXzGKjIxp+09hpH/X8yRCq5TCGkUr3D1H4yWt2706e7Wx48xh66t+dkFFrMLg2EB11IWotefQEuQeb5UGiemo8uuq+kMj0tDarxVoz/f6ch3ijaysSDPKXLYuUKcRLWMh8rwK6DDJVDUyv2DEs8XYLNkztU+MlBM7cQVZh9V/NWYTuDCaJeLcYYcRoFWt2cMJiTqrBWNke5P4W4JSA1hSPwZbxFhrozemcLLDjxaM+xYJTx8DqEBJk6Nw2zxwFM8uz2Np5Xc7ZQxWGfRHL54xH8p4riyMcZ5Zmui9kzElMCMGCSqGSIb3DQEJFTEWBBRkLTq3CakaJ7d+sRfJn90Kel51mjAtMCEwCQYFKw4DAhoFAAQUXYoIi6deOap5KqjulQFdl4ni0gIECPgb/xBtM46c";

        [Fact]
        public async Task TheVerificationLinksOfAnOfflineInvoice_AreSavedWithItsXml()
        {
            var host = new KSeFTestHost("3250019485");
            host.SaveIssuedKsefToken();
            var xml = InvoiceXml(host.Nip, "FV/88/2026");
            // The same PKCS#12 bytes open the certificate and are returned as CertKey, next to the
            // certificate's raw data.
            var key = Convert.FromBase64String(OfflineCertificate);
            var certificate = new X509Certificate2(key, "haslo");
            host.Answer("FROM [CDN].[DaneBinarne]", _ => KSeFTestHost.Row(("DAB_Wartosc", xml)));
            host.Answer("Ope_KSeFCertificateKey", _ => KSeFTestHost.Row(("Certificate", certificate.RawData), ("CertKey", key)));

            // Reads the XML and the certificate key through the scripted answers. If the result
            // fails, the assertion message joins its errors.
            var result = await host.Services.GetRequiredService<IKSeFService>().GenerateVerificationUrls(88);

            Assert.True(result.IsSuccess, string.Join(" ", result.Errors.Select(e => e.Message)));
            // The expected hash is the SHA-256 of the XML bytes in Base64url form: padding
            // trimmed, + turned into - and / turned into _.
            var hash = Convert.ToBase64String(SHA256.Create().ComputeHash(xml)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            // One statement stores both links. The invoice link ends with the seller's tax number,
            // today's date and that hash.
            var links = Assert.Single(host.Statements("TrN_KSeFQRCertyfikat = @certificateUrl"));
            Assert.Equal($"https://qr-test.ksef.mf.gov.pl/invoice/{host.Nip}/{DateTime.Today:dd-MM-yyyy}/{hash}", links["invoiceUrl"]);
            // Splitting on / gives the scheme, an empty segment, the host, "certificate", "NIP",
            // the tax number twice, the certificate's serial number and the hash. A tenth segment
            // of 342 characters follows.
            var certificateLink = ((string)links["certificateUrl"]).Split('/');
            Assert.Equal(new[] { "https:", "", "qr-test.ksef.mf.gov.pl", "certificate", "NIP", host.Nip, host.Nip, certificate.SerialNumber, hash },
                certificateLink.Take(9));
            Assert.Equal(342, certificateLink[9].Length);
            // The XML itself is inserted into DaneBinarne unchanged.
            Assert.Equal(xml, Assert.Single(host.Statements("INSERT INTO [CDN].[DaneBinarne]"))["invoiceXmlBytes"]);
        }

        /// <summary>
        /// A draft (Bufor 1) is refused under Default, and a canceled document (Bufor -1) is
        /// refused even with IgnoreDraft. Type 301 is refused as an incorrect type, and a draft
        /// passes with IgnoreDraft.
        /// </summary>
        [Theory]
        [InlineData(1, 302, KsefCheckDocumentOptions.Default, nameof(KsefExportCheckDocument.InvoiceIsDraft))]
        [InlineData(-1, 302, KsefCheckDocumentOptions.IgnoreDraft, nameof(KsefExportCheckDocument.InvoiceIsCanceled))]
        [InlineData(0, 301, KsefCheckDocumentOptions.Default, nameof(KsefExportCheckDocument.IncorrectDocumentType))]
        [InlineData(1, 302, KsefCheckDocumentOptions.IgnoreDraft, null)]
        public async Task ThePreSendCheck_RefusesADocumentItMayNotSend(int bufor, int type, KsefCheckDocumentOptions options, string refusal)
        {
            var host = new KSeFTestHost("9930028751");
            // The activation date is written while holding the lock on HostStore.Configuration, so
            // the write never runs alongside other code that holds that lock.
            lock (HostStore.Configuration)
            {
                host.Configuration.SetValue("DataAktywacjiWymianuDanychZKSeF", "2026-02-01");
            }

            // The issue date of 2026-03-01 is after the activation date of 2026-02-01.
            var document = new DokumentHaMag { ID = 5, Bufor = bufor, TypDokumentu = type, Rodzaj = 302000, NumerPelny = "FS 5/2026", DataWys = new DateTime(2026, 3, 1) };

            var result = await host.Services.GetRequiredService<IHaMagExportService>().CanSendDocument(document, options);

            Assert.Equal(refusal == null, result.IsSuccess);
            if (refusal != null)
            {
                // The expected refusal is read from the resource manager by name, so the
                // comparison uses the same culture's text that the check returns.
                Assert.Equal(KsefExportCheckDocument.ResourceManager.GetString(refusal), Assert.Single(result.Messages).Message);
            }
        }
    }
}
