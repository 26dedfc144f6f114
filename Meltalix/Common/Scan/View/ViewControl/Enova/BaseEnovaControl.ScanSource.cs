/*
 * Loads a scanned invoice into the Enova document editor and builds an invoice object back from
 * what the editor holds. SetScanSource fills in the counterparty, number, dates, VAT rows and a
 * single payment. While it runs, the virtual hooks OnSetScanSource and OnSetScanSourcePoz let
 * derived controls adjust the header and each row. Two binding sources are shared by everything
 * here: the VAT rows in pozycjaVatEnovaBindingSource and the payments in
 * platnoscItemBindingSource. The edit handlers keep the dependent dates, the first payment's
 * amount and the correction fields in step with what the user types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using Common.Enova.Dialogs;
using Common.FK.Items;
using Common.Scan.Classes;
using Common.Scan.ViewControl;
using Common.Scan.View.Dialogs;
using Common.Scan.View.Inputs;
using Fk.Enova;
using Fk.Enova.Classes;
using MeltalixOCR.DaneFaktury;
using Meltalix.Data.Items;
using DevExpress.XtraGrid.Views.Grid;
using Common.Enums;
using Common.Core.View;
using Common.UI;

namespace Common.Scan.View.ViewControl.Enova
{
    public partial class BaseEnovaControl : CoreView, ICoreControl
    {
        /// <summary>
        /// Maps the scanned invoice into the editor in a fixed order: header fields, then the hook,
        /// then one VAT row per scanned position, then one payment covering the gross total.
        /// </summary>
        public override void SetScanSource(Faktura faktura)
        {
            // Keeps the invoice number exactly as it was read from the scan, since the text box
            // set below can later be edited.
            nr_faktury_old = faktura.NrFaktury.NrFaktury;

            // NIP takes precedence, and the code (Kod) is used only when NIP is empty. If both are
            // empty, no counterparty is selected.
            if (!string.IsNullOrEmpty(faktura.Kontrahent.NIP))
                kontrahentInput.SetSelectedKontahentByNip(faktura.Kontrahent.NIP);
            else if (!string.IsNullOrEmpty(faktura.Kontrahent.Kod))
                kontrahentInput.SetSelectedKontahentByKod(faktura.Kontrahent.Kod);

            nrFvatEdit.Text = faktura.NrFaktury.NrFaktury;

            // A false FlagaNrFaktury marks the scanned number as uncertain, and the red background
            // draws the user's attention to it.
            if (!faktura.NrFaktury.FlagaNrFaktury)
                nrFvatEdit.BackColor = Color.Red;

            DateTime New_Data_Wplywu;
            if (!Common.Functions.Converters.ParseDateFirstMonthDay(faktura.Data.Data, out New_Data_Wplywu))
                dataWplywuEdit.BackColor = Color.Red;

            // If DataWplywuEdit_EditValueChanged is attached to this editor, this assignment also
            // copies the date into the evidence, issue and registration date editors.
            dataWplywuEdit.DateTime = New_Data_Wplywu;

            // Runs after the header fields are filled and before any VAT row is added.
            OnSetScanSource();

            // When IsInverted is set, every scanned rate is replaced with "np" before mapping, so
            // every row gets the Enova rate named np.
            if(faktura.IsInverted)
            {
                faktura.PozycjeFvat.PozycjaNr.ToList().ForEach(q => q.StawkaVat = "np");
            }

            for (int i = 0; i < faktura.PozycjeFvat.PozycjaNr.Length; i++)
            {
                var poz = new PozycjaVatEnova(Enova.NazwyStawekVat);
                StawkaVat stawka = null;
                // Converts the scanned rate text to an Enova rate by its name. For example, "23"
                // maps to the rate named "23%", and "ZW" is lowercased so it matches "zw" in any
                // case. Any other text, such as "23%" or "7", leaves stawka null, and the row
                // keeps no rate ID.
                switch (faktura.PozycjeFvat.PozycjaNr[i].StawkaVat.ToLower())
                {
                    case "23":
                        {
                            stawka = Enova.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "23%");
                            break;
                        }
                    case "8":
                        {
                            stawka = Enova.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "8%");
                            break;
                        }
                    case "5":
                        {
                            stawka = Enova.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "5%");
                            break;
                        }
                    case "0":
                        {
                            stawka = Enova.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "0%");
                            break;
                        }
                    case "zw":
                        {
                            stawka = Enova.NazwyStawekVat.FirstOrDefault(t => t.Nazwa.ToLower() == "zw");
                            break;
                        }
                    case "np":
                        {
                            stawka = Enova.NazwyStawekVat.FirstOrDefault(t => t.Nazwa.ToLower() == "np");
                            break;
                        }
                }
                poz.Netto = faktura.PozycjeFvat.PozycjaNr[i].KwotaNetto;

                // For a correction invoice the net amount is negated, so 100.00 becomes -100.00.
                // The VAT amount is negated the same way below.
                if (faktura.IsKorekta)
                {
                    poz.Netto *= -1;
                }

                if (stawka != null)
                    poz.IDStawkaVat = stawka.ID;

                // The hook sees the net amount and the rate but runs before the VAT is assigned,
                // so any VAT value it sets is overwritten by the scanned amount on the next line.
                OnSetScanSourcePoz(poz);

                poz.VAT = faktura.PozycjeFvat.PozycjaNr[i].KwotaVat;
                if (faktura.IsKorekta)
                {
                    poz.VAT *= -1;
                }

                pozycjaVatEnovaBindingSource.Add(poz);
            }

            // The "F" format uses the culture's default number of decimal digits, so 1230.5 is
            // usually shown as "1230.50".
            wartoscEdit.Text = faktura.PozycjeFvat.BruttoRazem.ToString("F");
            // A single payment is created for the whole gross total of the invoice.
            PlatnoscItem poz1 = new PlatnoscItem();
            poz1.Kwota = faktura.PozycjeFvat.BruttoRazem;

            // A purchase register gives a liability and a sales register a receivable. Any other
            // register type leaves Rodzaj at its default.
            if (this.typ_rejestru == TypRejestru.Zakupu)
                poz1.Rodzaj = PlatnoscRodzaj.Zobowiazania;
            else if (this.typ_rejestru == TypRejestru.Sprzedaz)
                poz1.Rodzaj = PlatnoscRodzaj.Naleznosci;

            // Matches the scanned payment method to an Enova payment method by name, ignoring
            // case. If nothing matches, the method falls back to the one named "gotówka".
            poz1.SposobZaplaty = Enova.SposobZaplaty.FirstOrDefault(q => q.Nazwa.ToUpper() == faktura.Platnosc.Platnosc.ToUpper());

            if (poz1.SposobZaplaty == null)
                poz1.SposobZaplaty = Enova.SposobZaplaty.FirstOrDefault(q => q.Nazwa.ToLower().Equals("gotówka"));

            // The cash register is looked up from the chosen method's Wartosc. If none is found,
            // or no method was found at all, the Enova default register is used.
            if (poz1.SposobZaplaty != null)
                poz1.EwidencjaSP = Enova.SearchEwidencjaSPBySposobZapl(poz1.SposobZaplaty.Wartosc);

            if (poz1.EwidencjaSP == null)
                poz1.EwidencjaSP = Enova.EwidencjaSPDefault();

            // Uses the scanned due date when one was parsed, and otherwise the issue date
            // currently shown in the editor.
            if (faktura.Termin.DataVal.HasValue)
                poz1.Termin = faktura.Termin.DataVal.Value;
            else
                poz1.Termin = dataWystawieniaEdit.DateTime;

            platnoscItemBindingSource.Add(poz1);
        }

        /// <summary>
        /// Extension point for derived controls, called once per SetScanSource after the header is
        /// filled. It does nothing by default.
        /// </summary>
        protected virtual void OnSetScanSource()
        {

        }

        /// <summary>
        /// Called for each VAT row before it is added to the grid, with its net amount and rate ID
        /// already set. It does nothing by default.
        /// </summary>
        protected virtual void OnSetScanSourcePoz(PozycjaVatEnova poz)
        {

        }

        /// <summary>
        /// Shows a 1-based row number in the grid's indicator column, so row handle 0 is shown as
        /// "1". Negative handles, which are not data rows, are skipped.
        /// </summary>
        private void PozycjeView_CustomDrawRowIndicator_1(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
            }
        }
        /// <summary>
        /// Builds an invoice from the current editor state, roughly the reverse of SetScanSource.
        /// It takes the issue date formatted as dd-MM-yyyy, marks a correction when the
        /// corrected-document field is not empty, and numbers the rows from 1 with their net amount
        /// and rate value. VAT amounts are not copied into the rows.
        /// </summary>
        protected override Faktura NewFaktura()
        {
            Faktura zwracany = new Faktura();
            // Expects a counterparty to be selected in kontrahentInput, because SelectedKnt is
            // read directly.
            zwracany.Kontrahent.NIP = kontrahentInput.SelectedKnt.NIP;
            zwracany.Kontrahent.Kod = kontrahentInput.SelectedKnt.Akronim;
            zwracany.Data.Data = dataWystawieniaEdit.DateTime.ToString("dd-MM-yyyy");
            zwracany.NrFaktury.NrFaktury = nrFvatEdit.Text;
            zwracany.Platnosc.Platnosc = "";
            zwracany.Platnosc.FlagaPlatnosc = true;
            zwracany.PozycjeFvat = null;

            zwracany.PozycjeFvat = new PozycjeFvat();

            zwracany.IsKorekta = !string.IsNullOrEmpty(korekdaDoEdit.Text);

            zwracany.Termin = new TerminClass { Name = string.Empty };

            List<PozycjaVatEnova> pozc = pozycjaVatEnovaBindingSource.List.Cast<PozycjaVatEnova>().ToList();
            zwracany.PozycjeFvat.PozycjaNr = new NrPozycjiClass[pozc.Count];
            int pz = 0;
            foreach (var poz in pozc)
            {
                zwracany.PozycjeFvat.PozycjaNr[pz] = new NrPozycjiClass { 
                    LpPozycji = pz + 1, 
                    KwotaNetto = poz.Netto,
                };
                // A row with no rate chosen keeps the default StawkaVat of NrPozycjiClass.
                if(poz.StawkaVat!=null)
                    zwracany.PozycjeFvat.PozycjaNr[pz].StawkaVat = poz.StawkaVat.Wartosc.ToString();
                pz++;
            }
            return zwracany;
        }

        /// <summary>
        /// The button's Tag decides the action. "KntList" opens a modal list of the counterparties,
        /// and any other or missing tag does nothing.
        /// </summary>
        private void GroupControl3_CustomButtonClick(object sender, DevExpress.XtraBars.Docking2010.BaseButtonEventArgs e)
        {
            if (e.Button.Properties.Tag == null)
                return;

            if (e.Button.Properties.Tag.ToString() == "KntList")
            {
                ListaKntDialog Dialog = new ListaKntDialog(this.Enova.KontrahenciList);
                Dialog.ShowDialog();
                return;
            }
        }

        /// <summary>
        /// Only a button tagged "AddKnt" starts creating a new counterparty.
        /// </summary>
        private void KontrahentEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Tag == null)
                return;

            if (e.Button.Tag.ToString() == "AddKnt")
            {
                CreateKontrahent();
                return;
            }
        }

        /// <summary>
        /// Prepares every lookup editor and must run before the editors are used. ForceInitialize
        /// makes each repository item load its list right away, so values already bound are
        /// resolved to display text.
        /// </summary>
        public override void LoadDataSources()
        {
            this.SetPlatnoscButton();
            // The register's document definitions and columns, as the register's own control would set them.
            this.definicjaEdit.Properties.DataSource = Enova.GetDefinicjeDok(typ_rejestru == TypRejestru.Zakupu ? TypDefinicjiDok.Zakup : TypDefinicjiDok.Sprzedaz);
            this.SetTypDocument(typ_rejestru);

            this.stawkaVatItem.DataSource = Enova.NazwyStawekVat;

            this.stawkaVatItem.ForceInitialize();

            this.rodzajPodmiotuEdit.Properties.DataSource = Enova.RodzajPodmiotu;
            this.rodzajPodmiotuEdit.Properties.ForceInitialize();
            // Kind and status of the entity both start at key 0.
            this.rodzajPodmiotuEdit.EditValue = 0;

            this.statusPomiotuEdit.Properties.DataSource = Enova.StatusPodmiotu;
            this.statusPomiotuEdit.Properties.ForceInitialize();
            this.statusPomiotuEdit.EditValue = 0;

            this.sposobZaplatyItem.DataSource = Enova.SposobZaplaty;

            this.sposobZaplatyItem.ForceInitialize();

            this.ewidencjaSpItem.DataSource = this.Enova.EwidencjeSP;

            this.ewidencjaSpItem.ForceInitialize();

            // The counterparty list is given to the input before Init, so the input starts with
            // its data already loaded.
            this.kontrahentInput.SetKontrahentSource(Enova.KontrahenciList);
            this.kontrahentInput.Init(program);

            this.kodyJpkInput.Init(program);

            this.grupaItem.DataSource = Enova.GrupyPoz;
            grupaItem.ForceInitialize();
            // Processes pending window messages, so the bindings and layout changes above are
            // applied before the method returns.
            Application.DoEvents();
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            DeletePozycja();
        }
        private void AddButton_Click(object sender, EventArgs e)
        {
            AddPozycja();
        }
        private void BaseEnovaControl_Load(object sender, EventArgs e)
        {
            LoadPozycjeView(pozycjeGrid);
        }

        private void Control_Enter(object sender, EventArgs e)
        {
            ControlEnter(sender, e);
        }
        /// <summary>
        /// Hides the grid columns that do not apply to the register: colNss and colPsd for
        /// purchases, colOdliczenia for sales. Any other type keeps every column visible.
        /// </summary>
        protected void SetTypDocument(TypRejestru typ)
        {
            switch (typ)
            {
                case TypRejestru.Zakupu:
                    {
                        this.colNss.Visible = false;
                        this.colPsd.Visible = false;
                        break;
                    }
                case TypRejestru.Sprzedaz:
                    {
                        this.colOdliczenia.Visible = false;
                        break;
                    }
            }
        }
        
        protected void SetOdliczeniaSource(List<DaneClass> odliczenia_source)
        {
            this.odliczeniaItem.DataSource = odliczenia_source;
            odliczeniaItem.ForceInitialize();
        }

        protected void SetRodzajSource(List<DaneClass> rodzaj)
        {
            this.rodzajItem.DataSource = rodzaj;
            rodzajItem.ForceInitialize();
        }

        /// <summary>
        /// AddRange appends, so calling this twice lists each description twice.
        /// </summary>
        protected void SetOpisySource(List<string> source)
        {
            this.opisEdit.Properties.Items.AddRange(source);
        }

        /// <summary>
        /// The default value is set after ForceInitialize so it resolves against the new source.
        /// </summary>
        protected void SetPowstanieObowSource(List<Meltalix.Data.Items.DaneIdKodClass> source, object _default)
        {
            this.powstanieObowEdit.Properties.DataSource = source;
            this.powstanieObowEdit.Properties.ForceInitialize();
            this.powstanieObowEdit.EditValue = _default;
        }

        /// <summary>
        /// The inflow date drives the evidence, issue and registration dates, which are overwritten
        /// on every change.
        /// </summary>
        private void DataWplywuEdit_EditValueChanged(object sender, EventArgs e)
        {
            DateTime data = this.dataWplywuEdit.DateTime;
            this.dataEwidencjiEdit.DateTime = data;
            this.dataWystawieniaEdit.DateTime = data;
            this.dataZaewidencjonowaniaEdit.DateTime = data;
        }

        /// <summary>
        /// Fills the document number from the selected definition. Rows that are not
        /// DaneIdKodClass, or no selection at all, leave the number unchanged.
        /// </summary>
        private void DefinicjaEdit_EditValueChanged(object sender, EventArgs e)
        {
            var selected = this.definicjaEdit.GetSelectedDataRow() as Meltalix.Data.Items.DaneIdKodClass;

            if (selected == null)
                return;

            numerEdit.Text = this.Enova.GetDocumentNumerFromDef(selected);
        }

        /// <summary>
        /// Every payment's due date is reset to the issue date, so a scanned due date survives only
        /// until the issue date is edited.
        /// </summary>
        private void DataWystawieniaEdit_EditValueChanged(object sender, EventArgs e)
        {
            dataOperacjiEdit.DateTime = dataWystawieniaEdit.DateTime;
            foreach (PlatnoscItem item in platnoscItemBindingSource.List)
            {
                item.Termin = dataWystawieniaEdit.DateTime;
            }
        }

        private void ZobNalBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.NewPlatnosc(e.Item.Tag.ToString());
        }
        
        /// <summary>
        /// The key must be "zobowiazanie" or "naleznosc", matching the tags set by
        /// SetPlatnoscButton. Any other key leaves Rodzaj at its default. A new payment starts with
        /// the "gotówka" method and no amount set here.
        /// </summary>
        private void NewPlatnosc(string k)
        {
            var item = new PlatnoscItem();
            switch (k)
            {
                case "zobowiazanie":
                    item.Rodzaj = PlatnoscRodzaj.Zobowiazania;
                    break;
                case "naleznosc":
                    item.Rodzaj = PlatnoscRodzaj.Naleznosci;
                    break;
            }
            item.SposobZaplaty = Enova.SposobZaplaty.FirstOrDefault(q => q.Nazwa.ToLower().Equals("gotówka"));
            if (item.SposobZaplaty != null)
            {
                item.EwidencjaSP = this.Enova.SearchEwidencjaSPBySposobZapl(item.SposobZaplaty.Wartosc);
            }
            this.platnoscItemBindingSource.Add(item);
        }
        /// <summary>
        /// Sets the tag that NewPlatnoscBtn_Click passes to NewPlatnosc, along with a matching
        /// caption. Other register types leave the button unchanged.
        /// </summary>
        private void SetPlatnoscButton()
        {
            if(this.typ_rejestru == Common.Enums.TypRejestru.Zakupu)
            {
                this.newPlatnoscBtn.Tag = "zobowiazanie";
                this.newPlatnoscBtn.Text = "Nowy (Zobowiązanie)";
                return;
            }

            if(this.typ_rejestru == Common.Enums.TypRejestru.Sprzedaz)
            {
                this.newPlatnoscBtn.Tag = "naleznosc";
                this.newPlatnoscBtn.Text = "Nowy (Należność)";
            }
        }

        private void NewPlatnoscBtn_Click(object sender, EventArgs e)
        {
            this.NewPlatnosc(this.newPlatnoscBtn.Tag.ToString());
        }

        private void DeletePlanoscBtn_Click(object sender, EventArgs e)
        {
            // A negative handle means no data row has focus, so nothing is removed.
            if(this.platnosciView.FocusedRowHandle < 0)
            {
                return;
            }

            platnoscItemBindingSource.Remove(this.platnosciView.GetFocusedRow());
        }

        /// <summary>
        /// When a gross, net or VAT cell changes, only the first payment's amount is recomputed as
        /// the sum of every row's Brutto. For example, rows of 123.00 and 61.50 give 184.50. Other
        /// payments keep their amounts, and with no payments nothing happens.
        /// </summary>
        private void PozycjeView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if(e.Column == colBrutto || e.Column == colNetto || e.Column == colVat)
            {
                if (this.platnoscItemBindingSource.Count == 0)
                    return;

                PlatnoscItem item = this.platnoscItemBindingSource.List[0] as PlatnoscItem;

                item.Kwota = 0;
                foreach(PozycjaVatEnova poz in pozycjaVatEnovaBindingSource.List)
                {
                    item.Kwota += poz.Brutto;
                }

                this.platnosciView.RefreshData();
            }
        }

        /// <summary>
        /// Clearing the corrected-document field drops the linked document and unlocks manual entry
        /// of the original number.
        /// </summary>
        private void KorekdaDoEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(korekdaDoEdit.Text))
            {
                korekta_doc = null;
                nrKorygowanegoEdit.Enabled = true;
                nrKorygowanegoEdit.Text = string.Empty;
            }
        }

        /// <summary>
        /// On OK, the chosen document is linked, its numbers are shown, and the original-number
        /// field is locked. Cancelling changes nothing.
        /// </summary>
        private void KorekdaDoEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            Common.Enova.Dialogs.DocumentsCorrectDialog dialog = new Common.Enova.Dialogs.DocumentsCorrectDialog(DateTime.Today, Enova,typ_rejestru);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                korekta_doc = dialog.Document;
                korekdaDoEdit.Text = korekta_doc.NumerDokumentu;
                nrKorygowanegoEdit.Text = korekta_doc.Dokument;
                nrKorygowanegoEdit.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the five VAT-related layout items when the box is checked and hides them
        /// otherwise.
        /// </summary>
        private void PodlegaVatCheck_CheckedChanged(object sender, EventArgs e)
        {
            DevExpress.XtraLayout.Utils.LayoutVisibility v = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            if (podlegaVatCheck.Checked == false)
                v = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            List<DevExpress.XtraLayout.LayoutControlItem> itemsList = new List<DevExpress.XtraLayout.LayoutControlItem>
            {
                layoutControlItem30, layoutControlItem27, layoutControlItem35, layoutControlItem36, layoutControlItem31
            };

            itemsList.ForEach(q => q.Visibility = v);
        }

        private void PodzielButton_Click(object sender, EventArgs e)
        {
            DividePozycja();
        }

        public void DivideKategoria()
        {

        }

        public void CreateDekret()
        {
            
        }

        /// <summary>
        /// After the base behaviour runs, focus goes to the counterparty input so the user can
        /// start there.
        /// </summary>
        public override void AfterShow()
        {
            base.AfterShow();
            kontrahentInput.SetStartFocus();
        }

        /// <summary>
        /// Hands the application context to both inputs after the base class has stored it.
        /// </summary>
        protected override void OnContextSet()
        {
            base.OnContextSet();
            kontrahentInput.Context = context_app;
            kodyJpkInput.Context = context_app;
        }

        /// <summary>
        /// Releases the designer's component container only when called with disposing true, then
        /// lets the base class dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
