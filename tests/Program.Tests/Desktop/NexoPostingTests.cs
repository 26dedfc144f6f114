using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.ApiServices;
using Common.ApiServices.Results;
using Common.Enums;
using Common.Scan;
using Common.Scan.Items;
using Common.Scan.View.Inputs;
using Common.Scan.View.ViewControl.InsertNexo;
using Common.Scan.View.ViewControl.InsertNexo.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Fk.InsertNexo.ApiItems;
using Meltalix.Business;
using Meltalix.DB.Model;
using Meltalix.Lang;
using MeltalixOCR.DaneFaktury;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The nexo posting control in the document window of the scanned-documents module, on
    /// connector V2 and the nexo API stand-in: the scanned invoice is shown, the form checked and
    /// the entry saved into nexo.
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

        BaseInsertNexoControl Pokaz(Faktura skan, DateTime? okresRoboczy = null)
        {
            var control = new BaseInsertNexoControl(new FkViewParams { ProgramFk = server.Nexo, TypRejestru = TypRejestru.Zakupu, Edit = true, OkresRoboczy = okresRoboczy ?? new DateTime(2024, 5, 1) }, false);
            control.InitView(new ScanViewParams { Context = server.Context });
            control.Context = server.Context;
            control.LoadDataSources();
            control.SetScanSource(skan);
            return control;
        }

        static IEnumerable<Control> Wszystkie(Control c) => c.Controls.Cast<Control>().SelectMany(d => new[] { d }.Concat(Wszystkie(d)));

        static void Klik(Control c, string tekst) => Wszystkie(c).OfType<SimpleButton>().Single(b => b.Text == tekst).PerformClick();

        /// <summary>
        /// A purchase in euro, posted from the document window, takes the rate last published on
        /// or before the day before its date.
        /// </summary>
        [Fact]
        public void PurchaseScan_IsPostedInItsCurrency_AtTheRateOfTheDayBefore()
        {
            NBPRestApi.Tabele["http://localhost:5124"] = new[] { (2, 4.31m), (6, 4.40m) }
                .Select(k => new KursWalutyResult { Waluta = "EUR", Data = new DateTime(2024, 5, k.Item1), Kurs = k.Item2 }).ToList();
            var skan = Skan("1132853869", 2);
            using (var window = new ScanWindow(server.Context, "Firma1", "5260250274"))
            {
                var df = window.Document(skan);
                window.Login(server.Nexo);

                window.Open(df);

                Assert.Equal(DaneFakturyStatus.Zatwierdzono, df.Status);
                var read = (RejestrVatInsertNexoItem)server.Nexo.GetRVatByID(df.IdDokProgramFK);
                Assert.Equal((skan.NrFaktury.NrFaktury, "ZAK", "1132853869", 123m), (read.NumerDokumentu, read.Rejestr.Kod, read.Kontrahent.NIP, read.Pozycje.Single().Brutto));
                Assert.Equal(4.31m, read.KursWaluty);
                Assert.True(server.Nexo.DocumentExist(skan.NrFaktury.NrFaktury, "1132853869"));
            }
        }

        /// <summary>
        /// A purchase switched from euro to zloty in the window is posted at rate 1.
        /// </summary>
        [Fact]
        public void PurchaseScanSwitchedToPln_IsPostedAtRateOne()
        {
            NBPRestApi.Tabele["http://localhost:5124"] = new List<KursWalutyResult> { new KursWalutyResult { Waluta = "EUR", Data = new DateTime(2024, 5, 2), Kurs = 4.31m } };
            using (var window = new ScanWindow(server.Context, "Firma1", "5260250274"))
            {
                var df = window.Document(Skan("1132853869", 2));
                window.Login(server.Nexo);
                window.BeforeSave = c => ((LookUpEdit)typeof(WalutaControl).GetField("walutaEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(Wszystkie(c).OfType<WalutaControl>().Single())).EditValue = server.Nexo.Waluty.First(w => w.Value.Equals("PLN")).Id;

                window.Open(df);

                Assert.Equal(1m, ((RejestrVatInsertNexoItem)server.Nexo.GetRVatByID(df.IdDokProgramFK)).KursWaluty);
            }
        }

        /// <summary>
        /// An issue date in another month of the working year asks whether to post outside the period.
        /// </summary>
        [Fact]
        public void IssueDateInAnotherMonthOfTheWorkingYear_AsksThePeriodQuestion()
        {
            using (var window = new ScanWindow(server.Context, "Firma1", "5260250274"))
            {
                window.Login(server.Nexo);

                Pokaz(Skan("1132853869"), new DateTime(2024, 6, 1)).NewDocument();

                Assert.Contains(MainLang.doc_date_no_period_quest, window.Messages);
            }
        }

        /// <summary>
        /// A scan whose lines were not read, of a contractor nexo doesn't know, opens in the window,
        /// where the user creates the contractor and adds a line before it is posted.
        /// </summary>
        [Fact]
        public void ScanWithoutLinesOfAnUnknownContractor_GetsBothInTheWindow_AndIsPosted()
        {
            var skan = Skan("7010001454");
            skan.PozycjeFvat.PozycjaNr = null;
            Assert.False(Pokaz(skan).CheckForm());
            using (var window = new ScanWindow(server.Context, "Firma1", "5260250274"))
            {
                var df = window.Document(skan);
                window.Login(server.Nexo);
                
                window.BeforeSave = c =>
                {
                    Klik(c, "Dodaj kontrahenta");
                    Klik(c, "Dodaj pozycję");
                    ((IList<PozycjaVatInsertNexo>)Wszystkie(c).OfType<GridControl>().Single(g => g.DataSource is IList<PozycjaVatInsertNexo>).DataSource)[0].Netto = 100;
                };

                window.Open(df);

                var read = (RejestrVatInsertNexoItem)server.Nexo.GetRVatByID(df.IdDokProgramFK);
                Assert.Equal(("7010001454", 123m), (read.Kontrahent.NIP, read.Pozycje.Single().Brutto));
            }
        }

        /// <summary>
        /// A line's rate is picked from nexo's rates in the line grid, and a reopened entry shows it.
        /// </summary>
        [Fact]
        public void LineRate_IsPickedFromTheProgramsRates_AndShownWhenTheEntryIsReopened()
        {
            var skan = Skan("1132853869");
            using (var window = new ScanWindow(server.Context, "Firma1", "5260250274"))
            {
                var df = window.Document(skan);
                window.Login(server.Nexo);
                window.BeforeSave = c => ScanWindow.Cells(c, "IDStawkaVat")[0].Value = "8";

                window.Open(df);

                var read = (RejestrVatInsertNexoItem)server.Nexo.GetRVatByID(df.IdDokProgramFK);
                Assert.Equal(108m, read.Pozycje.Single().Brutto);
                object shown = null;
                window.BeforeSave = c => shown = ScanWindow.Cells(c, "IDStawkaVat")[0].FormattedValue;
                window.Open(df);
                Assert.Equal("8", shown);
            }
        }

        /// <summary>
        /// A contractor whose text the user erased is no longer chosen: the form's check stops the
        /// save and nothing is posted.
        /// </summary>
        [Fact]
        public void ErasedContractor_StopsTheSave()
        {
            var skan = Skan("1132853869");
            using (var window = new ScanWindow(server.Context, "Firma1", "5260250274"))
            {
                var df = window.Document(skan);
                window.Login(server.Nexo);
                window.BeforeSave = c => Wszystkie(c).OfType<KontrahentInput>().Single().Controls.OfType<ComboBox>().Single().Text = "";

                window.Open(df);

                Assert.Equal(DaneFakturyStatus.OPEN, df.Status);
                Assert.False(server.Nexo.DocumentExist(skan.NrFaktury.NrFaktury, "1132853869"), string.Join("\n", window.Messages));
            }
        }
    }
}
