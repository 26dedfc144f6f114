using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Common.Enums;
using Fk.InsertNexo.ApiItems;
using Fk.InsertNexoV2;
using Fk.InsertNexoV2.Creators;
using Fk.InsertNexoV2.Deklaracje;
using Meltalix.Business;
using Meltalix.Data.DeklItems;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The nexo connector (V2) against a local HTTP service answering as the test tells it.
    /// </summary>
    public class NexoV2Tests : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly ConcurrentDictionary<string, (int status, string json)> answers = new ConcurrentDictionary<string, (int, string)>();
        readonly ConcurrentQueue<(string path, string body)> requests = new ConcurrentQueue<(string, string)>();
        readonly InsertNexoV2Class nexo = new InsertNexoV2Class();

        public NexoV2Tests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            typeof(InsertNexoV2Class).GetProperty("Client").SetValue(nexo, new RestClient($"http://localhost:{port}"));
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                try { Answer(listener.GetContext()); } catch (Exception) { }
            }
        }

        void Answer(HttpListenerContext c)
        {
            var path = c.Request.Url.AbsolutePath.TrimStart('/');
            requests.Enqueue((path, new StreamReader(c.Request.InputStream).ReadToEnd()));
            var (status, json) = answers.TryGetValue(path, out var a) ? a : (path.StartsWith("GetParam/") ? (200, "[]") : (404, ""));
            var bytes = Encoding.UTF8.GetBytes(json);
            c.Response.StatusCode = status;
            c.Response.ContentType = "application/json";
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        public void Dispose() => listener.Close();

        JObject Sent(string path) => JObject.Parse(requests.Last(r => r.path == path).body);

        void LogIn()
        {
            answers["Zaloguj"] = (200, "\"ok\"");
            answers["GetParam/Firma"] = (200, "{\"Nazwa\":\"Biuro\"}");
            answers["GetParam/NazwyStawekVat"] = (200, "[{\"ID\":1,\"Nazwa\":\"23\",\"Wartosc\":23},{\"ID\":2,\"Nazwa\":\"8\",\"Wartosc\":8}]");
            answers["GetParam/RejestryVatSprzedazy"] = (200, "[{\"ID\":4,\"Kod\":\"SPR\"}]");
            answers["GetParam/GrupyAsortymentuJpk"] = (200, "[{\"Id\":1,\"Kod\":\"GTU_01\"}]");
            answers["GetParam/ProceduryJpk"] = (200, "[{\"Id\":9,\"Kod\":\"TP\"}]");
            answers["GetParam/Waluty"] = (200, "[{\"Id\":2,\"Value\":\"EUR\"}]");
            Assert.True(nexo.Zaloguj("", "Firma1", "jan", "haslo", false, null, out string err), err);
        }

        static FakturyOnline Faktura(string waluta)
        {
            var f = new FakturyOnline { Numer = "FV/1/2024", Waluta = waluta, WalutaKurs = 4.3M, DataSprzedazy = new DateTime(2024, 3, 1), DataWystawienia = new DateTime(2024, 3, 2), KodyGTU = "GTU_01|GTU_12", ProceduryVat = "TP" };
            void Line(StawkaVatSymbol s, decimal netto, decimal vat, decimal nettoW) => f.PozycjeVatOnline.Add(new PozycjeVatOnline
            {
                StawkaVat = s, WartoscNetto = netto, WartoscVat = vat, WartoscBrutto = netto + vat,
                WartoscNettoWaluta = nettoW, WartoscVatWaluta = nettoW / 4, WartoscBruttoWaluta = nettoW + nettoW / 4
            });
            Line(StawkaVatSymbol.p23, 100, 23, 20);
            Line(StawkaVatSymbol.p23, 50, 11.5M, 5);
            Line(StawkaVatSymbol.p8, 10, 0.8M, 2);
            return f;
        }

        [Fact]
        public void OnlineInvoice_IsPostedAsOneRegisterLinePerVatRate()
        {
            LogIn();
            answers["RejestrVatCreate"] = (200, "{\"Id\":\"77\"}");
            var entry = (RejestrVatInsertNexoItem)nexo.FakturyOnlineToRvatItem(Faktura("PLN"), new KontrahentItem { ID = 5, NIP = "1234563218" }, new ImportParams { RejestrId = 4, Opis = "Import" });

            var creator = new RejestrVatInsertNexoCretor(nexo, new ContextApp());
            Assert.True(creator.Create(entry), creator.Error);

            Assert.Equal(77, entry.ID);
            var sent = Sent("RejestrVatCreate");
            Assert.Equal("FV/1/2024", (string)sent["NumerDokumentu"]);
            Assert.Equal("SPR", (string)sent["Rejestr"]["Kod"]);
            Assert.Equal(new[] { 150M, 10M }, sent["Pozycje"].Select(p => (decimal)p["Netto"]).ToArray());
            Assert.Equal(new[] { 1, 2 }, sent["Pozycje"].Select(p => (int)p["IDStawkaVat"]).ToArray());
            Assert.All(sent["Pozycje"], p => Assert.False((bool)p["Policz"]));
            Assert.Equal(new[] { "GTU_01", "TP" }, sent["KodyJpkVat"].Select(k => (string)k["Kod"]).ToArray());
        }

        [Theory]
        [InlineData("PLN", 150, null)]
        [InlineData("", 150, null)]
        [InlineData("EUR", 25, "EUR")]
        [InlineData("USD", 25, null)]
        public void OnlineInvoice_TakesAmountsInItsCurrency(string waluta, decimal netto23, string walutaWpisu)
        {
            LogIn();
            var entry = (RejestrVatInsertNexoItem)nexo.FakturyOnlineToRvatItem(Faktura(waluta), new KontrahentItem(), new ImportParams());

            Assert.Equal(netto23, entry.Pozycje[0].NettoRazem);
            Assert.Equal(walutaWpisu, entry.Waluta?.Value);
            Assert.Equal(walutaWpisu == null ? 0 : 4.3M, entry.KursWaluty);
        }

        [Fact]
        public void ServiceError_FailsTheCreationWithTheServiceMessage()
        {
            answers["RejestrVatCreate"] = (500, "{\"Error\":\"Brak rejestru VAT\"}");
            var creator = new RejestrVatInsertNexoCretor(nexo, new ContextApp());

            Assert.False(creator.Create(new RejestrVatInsertNexoItem()));
            Assert.Equal("Brak rejestru VAT", creator.Error);
        }

        [Theory]
        [InlineData(200, StatusDodaniarejestruVAT.Dodano, "FS 1/2024")]
        [InlineData(500, StatusDodaniarejestruVAT.BladDodania, "")]
        public void SalesInvoice_RecordsWhetherItWasAdded(int status, StatusDodaniarejestruVAT expected, string numer)
        {
            answers["FakturaCreate"] = (status, status == 200 ? "{\"Id\":\"12\",\"NumerFvat\":\"FS 1/2024\"}" : "{\"Error\":\"Brak towaru\"}");
            var invoice = new RejestrVatItem();

            new FakturaNexoCreator(nexo, new ContextApp()).Create(invoice);

            Assert.Equal(expected, invoice.StatusDodania);
            Assert.Equal(numer, invoice.NumerDokumentu);
        }

        [Fact]
        public void CreatedContractor_JoinsTheProgramsList()
        {
            answers["PodmiotCreate"] = (200, "{\"ID\":31,\"NIP\":\"1234563218\",\"Akronim\":\"ACME\"}");
            var creator = new PodmiotInsertNexoCreator(nexo, new ContextApp());

            Assert.True(creator.Create(new KontrahentItem { NIP = "1234563218", Akronim = "ACME" }), creator.Error);

            Assert.Equal("1234563218", (string)Sent("PodmiotCreate")["NIP"]);
            Assert.Equal(31, ((IKontrahentItem)creator.ReturnObject).ID);
            Assert.Equal(31, nexo.GetKontrahentItemByAkronim("ACME").ID);
        }

        [Theory]
        [InlineData("{\"typ\":0}", typeof(Vat7Deklaracja))]
        [InlineData("{\"typ\":3}", typeof(CitDeklaracja))]
        [InlineData("{\"typ\":4}", typeof(Pit5Deklaracja))]
        [InlineData("{\"typ\":9}", null)]
        [InlineData("{}", null)]
        public void Declaration_IsReadAsTheClassOfItsType(string json, Type expected)
        {
            var podatek = JsonConvert.DeserializeObject<Podatek>("{\"Deklaracja\":" + json + "}", new JsonSerializerSettings { Converters = { new DeklaracjaItemConverter() } });

            Assert.Equal(expected, podatek.Deklaracja?.GetType());
        }
    }
}
