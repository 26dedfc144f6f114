using System;
using System.Linq;
using Common.ApiServices;
using Common.ApiServices.Results;
using Common.Enums;
using Common.Scan;
using Common.Scan.Items;
using Common.Scan.View.ViewControl.InsertNexo;
using Fk.InsertNexo.ApiItems;
using Meltalix.Business;
using MeltalixOCR.DaneFaktury;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The nexo posting control as the document window drives it, on connector V2 and the nexo API
    /// stand-in: the scanned invoice is shown, the form checked and the entry saved into nexo.
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public class NexoPostingTests : IClassFixture<NexoV2Tests.Server>
    {
        readonly NexoV2Tests.Server server;

        public NexoPostingTests(NexoV2Tests.Server server)
        {
            this.server = server;
            ContextApp.PROGRAM_TYP = ProgramFKTyp.InsertNexo2;
        }

        static Faktura Skan(string nip, object walutaId = null) => new Faktura
        {
            NrFaktury = { NrFaktury = "FZ/" + Guid.NewGuid().ToString("N").Substring(0, 6) },
            Data = { Data = "06-05-2024" },
            Kontrahent = { NIP = nip },
            WaluteId = walutaId,
            PozycjeFvat = { PozycjaNr = new[] { new NrPozycjiClass { LpPozycji = 1, StawkaVat = "23", KwotaNetto = 100, KwotaVat = 23 } } }
        };

        BaseInsertNexoControl Pokaz(Faktura skan)
        {
            var control = new BaseInsertNexoControl(new FkViewParams { ProgramFk = server.Nexo, TypRejestru = TypRejestru.Zakupu, Edit = true, OkresRoboczy = new DateTime(2024, 5, 1) }, false);
            control.InitView(new ScanViewParams { Context = server.Context });
            control.Context = server.Context;
            control.LoadDataSources();
            control.SetScanSource(skan);
            return control;
        }

        /// <summary>
        /// A purchase in euro takes the rate last published on or before the day before its date.
        /// </summary>
        [Fact]
        public void PurchaseScan_IsPostedInItsCurrency_AtTheRateOfTheDayBefore()
        {
            NBPRestApi.Tabele["http://localhost:5124"] = new[] { (2, 4.31m), (6, 4.40m) }
                .Select(k => new KursWalutyResult { Waluta = "EUR", Data = new DateTime(2024, 5, k.Item1), Kurs = k.Item2 }).ToList();
            var skan = Skan("1132853869", 2);
            var control = Pokaz(skan);

            Assert.True(control.CheckForm());
            Assert.True(control.NewDocument());

            var read = (RejestrVatInsertNexoItem)server.Nexo.GetRVatByID(control.id_wpis);
            Assert.Equal((skan.NrFaktury.NrFaktury, "ZAK", "1132853869", 123m), (read.NumerDokumentu, read.Rejestr.Kod, read.Kontrahent.NIP, read.Pozycje.Single().Brutto));
            Assert.Equal(4.31m, read.KursWaluty);
            Assert.True(server.Nexo.DocumentExist(skan.NrFaktury.NrFaktury, "1132853869"));
        }

        [Fact]
        public void ScanOfAnUnknownContractor_FailsTheCheck()
        {
            Assert.False(Pokaz(Skan("0000000000")).CheckForm());
        }
    }
}
