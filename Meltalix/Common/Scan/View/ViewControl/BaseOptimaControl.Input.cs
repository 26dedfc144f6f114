/*
 * Handles input on the Optima invoice editor control: it locks the form for read-only use,
 * switches tab order for fast input, reacts to category, reverse-charge and grid edits, and opens
 * dialogs for attributes, category splitting and counterparty creation. Category changes go from
 * the lookup's Leave handler through OnKategoriaChange to the description field and the overload
 * taking the selected item. Grid cell edits pass through the overridable ChangeGridCol hook before
 * reaching the positions control. VAT rates are resolved against the Optima list of rate names,
 * from either an enum value or free text. AutoAddKnt and CreateKontrahentAuto do nothing unless
 * the flyout panel is open, which AfterShow opens for a new counterparty with no Optima
 * counterparty set.
 */
using Common.Enums;
using Common.Scan.Classes;
using Common.Scan.Helpers;
using Common.Scan.View.Dialogs;
using Common.Scan.ViewControl;
using Common.UI;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraSplashScreen;
using Fk.Optima;
using Meltalix.Data;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using MeltalixOCR.DaneFaktury;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CDNRVAT;

namespace Common.Scan.View.ViewControl
{
    public partial class BaseOptimaControl : Common.Scan.ViewControl.CoreView, ICoreControl
    {
        /// <summary>
        /// Matches each VAT attribute in the collection to the source entry with the same ID
        /// (DeAID), writes the attribute's value onto that entry and returns the matches in
        /// collection order. Unmatched attributes are skipped, and an empty collection gives an
        /// empty list. The returned items are the same objects as in source, so source is updated
        /// in place. If two attributes share an ID, that entry is added twice and keeps the later
        /// value.
        /// </summary>
        private List<AttributeOptimaClass> GetAttributesFromFK(CDNBase.ICollection list, List<AttributeOptimaClass> source)
        {
            var re = new List<AttributeOptimaClass>();
            // The foreach cast means every element must be an AtrybutVAT, otherwise an
            // InvalidCastException is thrown.
            foreach (CDNRVAT.AtrybutVAT attr in list)
            {
                var item = source.FirstOrDefault(q => q.ID == attr.DeAID);
                if (item == null) continue;
                item.Wartosc = attr.Wartosc;
                re.Add(item);
            }
            return re;
        }

        /// <summary>
        /// Sets read_only first so that AddAttributes later passes it to the attributes dialog.
        /// </summary>
        public void SetReadOnly()
        {
            this.read_only = true;

            foreach (var group in new[]
            {
                this.layoutControlGroup1,
                this.layoutControlGroup2,
                this.layoutControlGroup3,
                this.layoutControlGroup4,
                this.layoutControlGroup5,
                this.layoutControlGroup6
            })
            {
                foreach (var baseItem in group.Items.Cast<LayoutControlItem>())
                {
                    if (baseItem.Control == null) continue;

                    // Types are compared with ==, so only these exact editor types are locked; a
                    // subclass of a listed type is not matched and stays editable.
                    var type = baseItem.Control.GetType();

                    if (type == typeof(TextEdit))
                        (baseItem.Control as TextEdit).ReadOnly = true;
                    else if (type == typeof(ButtonEdit))
                        (baseItem.Control as ButtonEdit).ReadOnly = true;
                    else if (type == typeof(CheckEdit))
                        (baseItem.Control as CheckEdit).ReadOnly = true;
                    else if (type == typeof(ComboBoxEdit))
                        (baseItem.Control as ComboBoxEdit).ReadOnly = true;
                    else if (type == typeof(LookUpEdit))
                        (baseItem.Control as LookUpEdit).ReadOnly = true;
                    else if (type == typeof(DateEdit))
                        (baseItem.Control as DateEdit).ReadOnly = true;
                    else if (type == typeof(SpinEdit))
                        (baseItem.Control as SpinEdit).ReadOnly = true;
                    else if (type == typeof(Common.Types.YearMonthControl))
                        (baseItem.Control as Common.Types.YearMonthControl).ReadOnly = true;
                    else if (type == typeof(SearchLookUpEdit))
                        (baseItem.Control as SearchLookUpEdit).ReadOnly = true;
                    else if (type == typeof(Inputs.KodyJpkInput))
                        (baseItem.Control as Inputs.KodyJpkInput).ReadOnly = true;
                    else if (type == typeof(Inputs.ZapisyKBInput))
                        (baseItem.Control as Inputs.ZapisyKBInput).ReadOnly = true;
                }
            }

            // The count checks keep this from throwing when a header button or the second lookup
            // button is absent.
            if (this.groupControl1.CustomHeaderButtons.Count > 0)
                this.groupControl1.CustomHeaderButtons[0].Properties.Enabled = false;

            if (this.kategoriaEdit.Properties.Buttons.Count > 1)
                this.kategoriaEdit.Properties.Buttons[1].Enabled = false;

            if (this.dokumentGroup.CustomHeaderButtons.Count > 0)
                this.dokumentGroup.CustomHeaderButtons[0].Properties.Enabled = false;

            // Besides the grid, the buttons for splitting, adding and deleting positions,
            // attributes and category division are disabled, and so is the category hint editor.
            this.pozycjeView.OptionsBehavior.Editable = false;

            this.podzielButton.Enabled = false;
            this.dodajPozButton.Enabled = false;
            this.deletePozButton.Enabled = false;
            this.attrButton.Enabled = false;
            this.dzielKatButton.Enabled = false;
            kategoriaPodpowiedzEdit.Properties.ReadOnly = true;
        }

        /// <summary>
        /// Empty by default; derived controls override it to react to reverse-charge changes.
        /// </summary>
        protected virtual void OdwrotneOdciazenieChange()
        {
        }

        /// <summary>
        /// Empty by default; it is called for every grid cell edit before the category handling in
        /// PozycjeView_CellValueChanged.
        /// </summary>
        protected virtual void ChangeGridCol(DevExpress.XtraGrid.Columns.GridColumn col, int row_handle)
        {
        }

        /// <summary>
        /// Runs the column hook first. Then, only when the edited row is a PozycjaClass and the
        /// column is named colKategoria, the new category is pushed to the positions control.
        /// </summary>
        private void PozycjeView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            this.ChangeGridCol(e.Column, e.RowHandle);
            var pozycja = pozycjeView.GetRow(e.RowHandle) as PozycjaClass;
            if (pozycja != null && e.Column.Name.Equals("colKategoria"))
            {
                pozycjeFakturyControl1.ChangeCategory(pozycja);
            }
        }

        /// <summary>
        /// With IsFastInput true, auto tab order is turned off in the four layouts and secondary
        /// fields leave the tab chain, so Tab moves only between the essential fields. False
        /// restores them.
        /// </summary>
        public override void FastInput()
        {
            this.mainLayout.OptionsFocus.EnableAutoTabOrder = !this.IsFastInput;
            this.documentLayout.OptionsFocus.EnableAutoTabOrder = !this.IsFastInput;
            this.datyLayout.OptionsFocus.EnableAutoTabOrder = !this.IsFastInput;
            this.platnosciLayout.OptionsFocus.EnableAutoTabOrder = !this.IsFastInput;
            // ResumeLayout is called only when leaving fast input.
            if (!this.IsFastInput)
                this.mainLayout.ResumeLayout();
            this.rodzajTransEdit.TabStop = !this.IsFastInput;
            this.odwObcCheck.TabStop = !this.IsFastInput;
            this.jpkCheck.TabStop = !this.IsFastInput;
            // Correction fields are touched only while correction is unchecked; when it is checked
            // they keep their current tab stops.
            if (!this.korektaCheck.Checked)
            {
                this.korektaCheck.TabStop = !this.IsFastInput;
                this.korektaEdit.TabStop = !this.IsFastInput;
            }
            this.dataZakupuEdit.TabStop = !this.IsFastInput;
            this.dataWystEdit.TabStop = !this.IsFastInput;
            this.obowPodatEdit.TabStop = !this.IsFastInput;
            this.prawoDoOdlEdit.TabStop = !this.IsFastInput;
            this.rozlDekVatCheck.TabStop = !this.IsFastInput;
            this.okresVatEdit.TabStop = !this.IsFastInput;
            this.walutaEdit.TabStop = !this.IsFastInput;
            this.dniEdit.TabStop = !this.IsFastInput;
            this.zaplaconoCheck.TabStop = !this.IsFastInput;
            this.platnikEdit.TabStop = !this.IsFastInput;
            this.metodaKasowaCheck.TabStop = !this.IsFastInput;
            this.platnikEdit.TabStop = !this.IsFastInput;
            this.podzielnaPlatnoscCheck.TabStop = !this.IsFastInput;
            this.kodyJpkInput.TabStop = !this.IsFastInput;
            this.Refresh();
        }

        /// <summary>
        /// Clearing the text typed into the category lookup sets EditValue to null instead of
        /// leaving the previous value.
        /// </summary>
        private void KategoriaEdit_ProcessNewValue(object sender, ProcessNewValueEventArgs e)
        {
            if (string.IsNullOrEmpty(e.DisplayValue.ToString()))
            {
                this.kategoriaEdit.EditValue = null;
            }
        }


        /// <summary>
        /// Saves the positions grid layout to pozycjeGridFileName so that column changes persist
        /// between sessions.
        /// </summary>
        public void OnClose()
        {
            Common.Core.View.GridTools.SaveGridLayout(this.pozycjeGrid, this.pozycjeGridFileName);
        }

        private void PlatnikEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only a button tagged "delete" clears the payer; untagged buttons are ignored.
            if (e.Button.Tag == null) return;
            if (e.Button.Tag.ToString() == "delete")
                this.platnikEdit.EditValue = null;
        }

        /// <summary>
        /// kategoria_old holds the last value processed, so leaving the editor without a change
        /// skips the update. EditValue is an object, so == here compares references.
        /// </summary>
        private void KategoriaEdit_Leave(object sender, EventArgs e)
        {
            if (this.kategoria_old == this.kategoriaEdit.EditValue) return;

            this.OnKategoriaChange();
            this.kategoria_old = this.kategoriaEdit.EditValue;
        }

        /// <summary>
        /// With no selected row the description is cleared and nothing else happens; otherwise the
        /// description is filled and the overload taking the selected item runs.
        /// </summary>
        private void OnKategoriaChange()
        {
            KategoriaKodOpisClass kat = this.kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass;
            if (kat == null)
            {
                this.kategoriaOpisEdit.Text = string.Empty;
                return;
            }

            this.kategoriaOpisEdit.Text = kat.Opis;
            this.OnKategoriaChange(kat);
        }

        /// <summary>
        /// Checking sets transaction type 5, then gives every position the rate named "np"
        /// (case-insensitive) and resets OdliczeniaID to 0. If no such rate exists, the positions
        /// stay unchanged but the transaction type is already set. Unchecking does nothing.
        /// </summary>
        private void OdwObcCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (this.odwObcCheck.Checked)
            {
                this.rodzajTransEdit.EditValue = 5;
                var vat = this.Optima.NazwyStawekVat.FirstOrDefault(q => q.Nazwa.ToLower().Equals("np"));
                if (vat == null) return;
                foreach (PozycjaClass poz in this.pozycjaClassBindingSource.List)
                {
                    poz.IDStawkaVat = vat.ID;
                    poz.OdliczeniaID = 0;
                }
                this.pozycjeGrid.RefreshDataSource();
            }
        }

        /// <summary>
        /// The dialog gets the current attributes and the read-only flag. On OK the collection is
        /// cleared and refilled under the three keys: document, JPK VAT and JPK FA. On cancel it is
        /// left unchanged.
        /// </summary>
        public void AddAttributes()
        {
            OptimaAttributesDialog dlg = new OptimaAttributesDialog(this.Optima, this.atrybuty_optima, this.read_only);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.atrybuty_optima.Clear();
                this.atrybuty_optima.Add(AtrybutOptima.Document, dlg.AtrybutyDok);
                this.atrybuty_optima.Add(AtrybutOptima.JpkVAT, dlg.AtrybutyJPK_VAT);
                this.atrybuty_optima.Add(AtrybutOptima.JpkFA, dlg.AtrybutyJPK_FA);
            }
        }

        private void AttrButton_Click(object sender, EventArgs e)
        {
            this.AddAttributes();
        }

        /// <summary>
        /// Needs a focused position; on OK only the dialog's new position is added to the binding
        /// source, and the grid is refreshed to show it.
        /// </summary>
        public void DivideKategoria()
        {
            PozycjaClass focused = this.pozycjeView.GetFocusedRow() as PozycjaClass;
            if (focused == null) return;
            var dlg = new DzielKategorieOptimaDialog(this.Optima, focused, this.typ_rejestru);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.pozycjaClassBindingSource.Add(dlg.Pozycja);
                this.pozycjeView.RefreshData();
            }
        }

        private void DzielKatButton_Click(object sender, EventArgs e)
        {
            this.DivideKategoria();
        }

        /// <summary>
        /// Replaces the default lookup search with an OR of Contains conditions over every property
        /// of the data source items. A row is kept when any column contains the text; for example,
        /// "pal" keeps a row whose Opis contains it even if its Kod does not.
        /// SuppressSearchCriteria stops the built-in criteria from being applied as well.
        /// </summary>
        private void KategoriaEdit_Properties_PopupFilter(object sender, PopupFilterEventArgs e)
        {
            if (string.IsNullOrEmpty(e.SearchText)) return;
            IEnumerable<FunctionOperator> list = ListBindingHelper.GetListItemProperties((sender as LookUpEdit).Properties.DataSource).OfType<PropertyDescriptor>().Select<PropertyDescriptor, FunctionOperator>((PropertyDescriptor t) => new FunctionOperator(FunctionOperatorType.Contains, new CriteriaOperator[]
            {
                new OperandProperty(t.Name),
                new OperandValue(e.SearchText)
            }));
            e.Criteria = new GroupOperator(GroupOperatorType.Or, list);
            e.SuppressSearchCriteria = true;
        }

        /// <summary>
        /// Two paths. For Inna the free text decides: "23", "8", "7" and "5" match by numeric
        /// Wartosc, "0" matches the name "0.00  %", and anything else matches the name
        /// case-insensitively (for example "ZW" finds "zw"). Other enum values map to fixed rates,
        /// and an unhandled one throws. Returns null when the Optima list has no match.
        /// </summary>
        protected Meltalix.Data.Items.StawkaVat GetStawkaVatByName(NrPozycjiClass poz)
        {
            if (poz.StawkaVatMob == StawkaVatMob.Inna)
            {
                switch (poz.StawkaVat.ToLower())
                {
                    case "23":
                    case "8":
                    case "7":
                    case "5":
                        return this.Optima.NazwyStawekVat.FirstOrDefault(t => t.Wartosc == Convert.ToInt32(poz.StawkaVat));
                    case "0":
                        return this.Optima.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "0.00  %");
                    default:
                        return this.Optima.NazwyStawekVat.FirstOrDefault(t => t.Nazwa.ToLower() == poz.StawkaVat.ToLower());
                }
            }

            switch (poz.StawkaVatMob)
            {
                case StawkaVatMob.vat23: return this.Optima.NazwyStawekVat.FirstOrDefault(t => t.Wartosc == 23);
                case StawkaVatMob.vat08: return this.Optima.NazwyStawekVat.FirstOrDefault(t => t.Wartosc == 8);
                case StawkaVatMob.vat07: return this.Optima.NazwyStawekVat.FirstOrDefault(t => t.Wartosc == 7);
                case StawkaVatMob.vat05: return this.Optima.NazwyStawekVat.FirstOrDefault(t => t.Wartosc == 5);
                case StawkaVatMob.vat00: return this.Optima.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "0.00  %");
                case StawkaVatMob.NP: return this.Optima.NazwyStawekVat.FirstOrDefault(t => t.Nazwa.ToLower() == "np");
                case StawkaVatMob.ZW: return this.Optima.NazwyStawekVat.FirstOrDefault(t => t.Nazwa.ToLower() == "zw");
                default: throw new Exception(string.Format("Brak stawki VAT {0}", poz.StawkaVatMob));
            }
        }

        /// <summary>
        /// Runs the base localization first, then localizes layout groups 2 to 5, the grid column
        /// captions and the group control headers.
        /// </summary>
        protected override void InitLang()
        {
            base.InitLang();
            this.resLoader.ProcessLayoutControlGroup(new LayoutControlGroup[]
                {
                    this.layoutControlGroup2,
                    this.layoutControlGroup3,
                    this.layoutControlGroup4,
                    this.layoutControlGroup5
                });
            this.resLoader.InitGridColumns(this.pozycjeView);
            this.resLoader.SetLangText((new Control[]
                {
                    this.groupControl1,
                    this.dokumentGroup,
                    this.groupControl3,
                    this.groupControl4,
                    this.groupControl5
                }));
        }

        /// <summary>
        /// Tab index 1 is the positions page. Each time it is selected, the positions control is
        /// reloaded with the invoice data, rate names, binding source and counterparty, then given
        /// the category text. Null-conditionals pass null when the input or Optima is absent.
        /// </summary>
        protected void XtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (this.xtraTabControl1.SelectedTabPageIndex == 1)
            {
                var knt_kod_nip = this.kontrahentInput?.KontrahentKodNip;
                var stawa_vat = this.Optima?.NazwyStawekVat;
                pozycjeFakturyControl1.LoadPosition(DaneFaktury, stawa_vat, pozycjaClassBindingSource, knt_kod_nip);
                pozycjeFakturyControl1.ChangeCategory(kategoriaEdit.Text);
            }
        }

        /// <summary>
        /// A null tag returns without hiding the panel. Any other tag, including an unknown one,
        /// ends with the panel hidden after the matching action.
        /// </summary>
        private void FlyoutPanel1_ButtonClick(object sender, FlyoutPanelButtonClickEventArgs e)
        {
            if (e.Button.Tag == null) return;

            switch (e.Button.Tag.ToString())
            {
                case "add":
                    this.AutoAddKnt();
                    break;
                case "open":
                    this.CreateKontrahentAuto();
                    break;
            }

            this.flyoutPanel1.HidePopup();
        }

        /// <summary>
        /// Opens creation for the recognised invoice counterparty only while the flyout is open,
        /// then hides it.
        /// </summary>
        public override void CreateKontrahentAuto()
        {
            if (!this.flyoutPanel1.IsPopupOpen) return;
            this.CreateKontrahent(this.faktura.Kontrahent);
            this.flyoutPanel1.HidePopup();
        }

        /// <summary>
        /// Focus goes to the counterparty input before the invoice check, so it is set even with no
        /// invoice. The flyout is prefilled with the recognised NIP and name.
        /// </summary>
        public override void AfterShow()
        {
            base.AfterShow();

            this.kontrahentInput.SetStartFocus();
            if (this.faktura == null) return;
            if (this.faktura.Kontrahent.IsNew && this.kontrahentOptima == null)
            {
                this.tmpNipKntEdit.Text = this.faktura.Kontrahent.NIP;
                this.tmpNazwaKntEdit.Text = this.faktura.Kontrahent.Nazwa;
                this.flyoutPanel1.ShowPopup();
            }
        }

        /// <summary>
        /// The worker creates the counterparty, which is then added to the input and selected by
        /// its ID. A failure is shown in an error box. This method does not hide the flyout;
        /// FlyoutPanel1_ButtonClick does that after calling it.
        /// </summary>
        public override void AutoAddKnt()
        {
            if (!this.flyoutPanel1.IsPopupOpen) return;

            Scan.Workers.KntCreatorWorker worker = new Scan.Workers.KntCreatorWorker();
            try
            {
                worker.Create(this.faktura.Kontrahent, this.program, this.context_app);

                this.kontrahentInput.AddKontrahent(worker.Kontrahent);
                this.kontrahentInput.SetSelectedKontahent(worker.Kontrahent.ID);
            }
            catch (Exception ex)
            {
                CommonDialogs.MessageBoxError(ex);
            }
        }

        /// <summary>
        /// Shift+Tab on the first visible column is handled through BeginInvoke, so the focus
        /// change happens after the grid finishes processing the key. Focus then moves to the
        /// control after terminEdit in tab order in fast input, or after podzielButton otherwise.
        /// </summary>
        private void PozycjeGrid_ProcessGridKey(object sender, KeyEventArgs e)
        {
            var view = (sender as DevExpress.XtraGrid.GridControl).FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView;
            if (view.FocusedColumn.VisibleIndex == 0)
                if (e.KeyCode == Keys.Tab && e.Shift)
                    BeginInvoke((MethodInvoker)(() =>
                    {
                        if (this.IsFastInput)
                            this.SelectNextControl(this.terminEdit, true, true, true, true);
                        else
                            this.SelectNextControl(this.podzielButton, true, true, true, true);
                    }));
        }

        /// <summary>
        /// Ctrl+O opens the basic tab and Ctrl+P the positions tab; returning true consumes the
        /// keystroke so it goes no further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case (Keys.Control | Keys.O):
                    this.xtraTabControl1.SelectedTabPage = this.basicTabPage1;
                    return true;
                case (Keys.Control | Keys.P):
                    this.xtraTabControl1.SelectedTabPage = this.pozycjeTabPage2;
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Designer components are disposed only when called with disposing true; the base class is
        /// disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
