using Common.Core;
using Common.FK.Items;
using Common.Functions;
using Common.Scan.ViewControl;
using Common.UI;
using Fk.Insert;
using Fk.Insert.Classes;
using Fk.Insert.DB.V180;
using Meltalix.Data.Interfaces;
using Meltalix.DB.Model;
using Meltalix.Lang;
using MeltalixOCR.DaneFaktury;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Common.Scan.View.ViewControl.Insert
{
    /// <summary>
    /// The base of InsERT GT's posting controls: the register, document, dates, settlement period,
    /// contractor and VAT lines of an entry. The register's control builds and saves the entry
    /// (OnNewDocument) and adds its own fields through the On* hooks.
    /// </summary>
    public partial class BaseInsertControl : CoreView, ICoreControl
    {
        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        protected DateTime data_faktury;

        protected InsertClass Insert
        {
            get { return (InsertClass)program; }
        }

        /// <summary>
        /// The register chosen; setting it is ignored.
        /// </summary>
        public string DefaultRejestr
        {
            get { return ewidencjaEdit.Text; }
            set { }
        }

        protected string DataOtrzymaniaLayoutItemText
        {
            set { dataOtrzymaniaItem.Text = value; }
        }

        protected string DataWystawieniaLayoutControlText
        {
            set { dataWystawieniaItem.Text = value; }
        }

        public BaseInsertControl(FkViewParams p) : base(p)
        {
            InitializeComponent();
            // Only a non-null contractor reaches the hook, so clearing the selection leaves the
            // fields the hook filled untouched.
            kontrahentInput.KontrahentChangeEventHandler += e =>
            {
                if (e.Kontrahent != null)
                    OnKontrahentChange(Insert.GetKontrahentDane(e.Kontrahent.ID));
            };
        }

        public override void LoadDataSources()
        {
            // The rate list is loaded before any line is built, because every PozycjaVat is
            // constructed from this same list.
            stawkaVatItem.DataSource = Insert.NazwyStawekVat;
            stawkaVatItem.ForceInitialize();
            kontrahentInput.SetKontrahentSource(Insert.KontrahenciList);
            kontrahentInput.Init(program);
            kodyJpkInput.Init(program);
            // PLN is the only currency offered.
            walutaEdit.Properties.Items.Add("PLN");
            walutaEdit.Text = "PLN";
            // The settlement period starts at the working period; a change of issue date later
            // moves it (OnData2Changed).
            rokRozlEdit.Text = okres_roboczy.Year.ToString();
            miesiacRozlEdit.Text = okres_roboczy.Month.ToString();
            LoadPozycjeView(pozycjeGrid);
        }

        /// <summary>
        /// Fills the form from the scanned invoice: contractor by NIP (else by code), number, the
        /// invoice date in every date field, the due date and one line per scanned VAT line.
        /// </summary>
        public override void SetScanSource(Faktura f)
        {
            base.SetScanSource(f);
            // Keeps the number as scanned, before any edit in fvatNrEdit.
            nr_faktury_old = f.NrFaktury.NrFaktury;
            if (!string.IsNullOrEmpty(f.Kontrahent.NIP))
                kontrahentInput.SetSelectedKontahentByNip(f.Kontrahent.NIP);
            else if (!string.IsNullOrEmpty(f.Kontrahent.Kod))
                kontrahentInput.SetSelectedKontahentByKod(f.Kontrahent.Kod);
            fvatNrEdit.Text = f.NrFaktury.NrFaktury;
            Converters.ParseDateFirstMonthDay(f.Data.Data, out var data);
            // One scanned date fills all six date fields.
            foreach (var edit in new[] { dataOtrzymaniaEdit, dataWystawieniaEdit, dataZakupuEdit, dataZaplatyEdit, dataKursyEdit, dataDekretacjiEdit })
                edit.DateTime = data;
            // Without a scanned due date the box is off, but the editor still holds the invoice
            // date, so ticking it starts from there.
            terminCheck.Checked = f.Termin.DataVal.HasValue;
            terminEdit.DateTime = f.Termin.DataVal ?? data;
            foreach (var line in f.PozycjeFvat.PozycjaNr)
            {
                var poz = new PozycjaVat(Insert.NazwyStawekVat);
                // Rate names match ignoring case, e.g. "23%" and "23%" or "zw" and "ZW"; an
                // unknown name leaves the ID null.
                poz.IDStawkaVat = Insert.NazwyStawekVat.FirstOrDefault(s => string.Equals(s.Nazwa, line.StawkaVat, StringComparison.OrdinalIgnoreCase))?.ID;
                poz.Netto = line.KwotaNetto;
                OnSetScanSourcePoz(poz);
                // VAT is set after the hook, so the scanned amount replaces any VAT set by then.
                poz.VAT = line.KwotaVat;
                pozycjaVatBindingSource.Add(poz);
            }
            // The register's hook runs last, with every scanned line already in the grid.
            OnSetScanSource(f);
        }

        /// <summary>
        /// Shows the program's entry of a posted document, read-only.
        /// </summary>
        public void GetDataFromFK(DaneFaktury df)
        {
            id_wpis = df.IdDokProgramFK;
            using (var db = Insert.InitEntities())
            {
                // The program's id is held as text, so the entry id is compared as text.
                var rVat = db.vat__EwidVAT.FirstOrDefault(e => e.ev_Id.ToString() == df.IdDokProgramFK);
                // When no entry matches, the fields keep their values and the form still goes
                // read-only below.
                if (rVat != null)
                {
                    ewidencjaEdit.EditValue = rVat.ev_EwidencjaId;
                    fvatNrEdit.Text = rVat.ev_NrDokumentu;
                    dataWystawieniaEdit.DateTime = rVat.ev_DataWystawienia;
                    opisEdit.Text = rVat.ev_Opis;
                    kontrahentInput.SetSelectedKontahent(rVat.ev_KontrahentId);
                    OnGetDataFromFK(rVat);
                }
            }
            SetReadOnly();
        }

        public bool CheckForm()
        {
            // Clears the marks from an earlier check so only current errors show.
            errorProvider.ClearErrors();
            string msg = string.Empty;
            bool check = true;
            if (kontrahentInput.SelectedKnt == null)
            {
                errorProvider.SetError(kontrahentInput, MainLang.customer_check);
                msg += MainLang.customer_check + "\n";
                check = false;
            }
            if (string.IsNullOrEmpty(fvatNrEdit.Text))
            {
                errorProvider.SetError(fvatNrEdit, MainLang.invoice_number_empty);
                msg += MainLang.invoice_number_empty + "\n";
                check = false;
            }
            // The register's hook gets the collected messages and may add its own; one box then
            // lists them all.
            OnCheckForm(ref msg, ref check);
            if (!check)
                CommonDialogs.MessageBoxError(MainLang.error + ":\n" + msg.TrimEnd('\n'));
            return check;
        }

        /// <summary>
        /// Asks before posting a number the register already holds, then saves through the
        /// register's control.
        /// </summary>
        public bool NewDocument()
        {
            try
            {
                // Asks only when the number already exists; Yes posts it again.
                if (Insert.RejestrExist(fvatNrEdit.Text) && CommonDialogs.MessageBoxYesNo(MainLang.doc_name_exist_fk_quest) == DialogResult.No)
                    return false;
                // With no register chosen the hook gets null.
                return OnNewDocument((EwidencjaItem)ewidencjaEdit.GetSelectedDataRow());
            }
            catch (Exception ex)
            {
                // Any failure while posting is logged, shown and counts as not saved.
                ErrorsLog.AddErrorLog(ex);
                CommonDialogs.MessageBoxError(ex);
                return false;
            }
        }

        /// <summary>
        /// A register that doesn't override this can't post anything.
        /// </summary>
        protected virtual bool OnNewDocument(EwidencjaItem ewidencja)
        {
            return false;
        }

        /// <summary>
        /// An entry needs a contractor and lines, each with a VAT rate.
        /// </summary>
        protected bool DocumentValid(RejestrVatInsertItem rv)
        {
            // Checked in this order and only the first failure is shown.
            string error = rv.Podmiot == null ? MainLang.customer_check
                : rv.Pozycje.Count == 0 ? MainLang.InvoiceNoItems
                : rv.Pozycje.Any(p => p.StawkaVat == null) ? MainLang.select_vat_rate : null;
            if (error != null)
                CommonDialogs.MessageBoxError(error);
            return error == null;
        }

        /// <summary>
        /// A correction is posted with negative amounts.
        /// </summary>
        protected void KorektaVoid(RejestrVatInsertItem rv)
        {
            // Only a correction is changed; with no invoice held, nothing is.
            if (faktura == null || !faktura.IsKorekta)
                return;
            // Only lines with positive net flip, so lines already negative stay, and a second call
            // changes nothing. E.g. 100 / 23 becomes -100 / -23.
            foreach (var p in rv.Pozycje.Where(p => p.Netto > 0))
            {
                // VAT is taken before Netto changes and set after it, so it ends as the negated
                // original even if setting Netto alters it.
                var vat = p.VAT;
                p.Netto = -p.Netto;
                p.VAT = -vat;
            }
        }

        protected IKontrahentItem GetKontrahent()
        {
            return kontrahentInput.SelectedKnt;
        }

        protected void SetRodzajItemSource(List<DaneClass> rodzaje)
        {
            rodzajItem.DataSource = rodzaje;
            rodzajItem.ForceInitialize();
        }

        protected void SetRodzajColumnReadOnly(bool readOnly)
        {
            colRodzaj.OptionsColumn.ReadOnly = readOnly;
        }

        protected void AddPozycja()
        {
            var p = new PozycjaVat(Insert.NazwyStawekVat);
            OnAddPozycje(p);
            pozycjaVatBindingSource.Add(p);
        }

        /// <summary>
        /// Splits the focused line: it keeps percent of its net and VAT, a copy gets the rest.
        /// </summary>
        protected void DividePozycja(decimal percent = 50)
        {
            // Nothing focused, or a row that isn't a line: nothing happens.
            if (!(pozycjeView.GetFocusedRow() is PozycjaVat poz))
                return;
            decimal netto = poz.Netto, vat = poz.VAT;
            // Math.Round rounds halves to even. E.g. 100.01 / 23.01 at 50: this line keeps 50.00 /
            // 11.50, the copy gets 50.01 / 11.51, so the two still sum to the original.
            poz.Netto = Math.Round(netto * percent / 100, 2);
            poz.VAT = Math.Round(vat * percent / 100, 2);
            // Cloned after scaling, so the copy carries the line's other fields; its amounts are
            // then overwritten with the remainder.
            var poz2 = (PozycjaVat)poz.Clone();
            poz2.Netto = netto - poz.Netto;
            poz2.VAT = vat - poz.VAT;
            pozycjaVatBindingSource.Add(poz2);
        }

        /// <summary>
        /// The index of the first line at the rate of the name (any case), or -1.
        /// </summary>
        protected int GetRowFromDataSourceByStawka(string stawka)
        {
            var list = pozycjaVatBindingSource.List.Cast<PozycjaVat>().ToList();
            // A line with no rate never matches a name that isn't null.
            return list.FindIndex(p => string.Equals(p.StawkaVat?.Nazwa, stawka, StringComparison.OrdinalIgnoreCase));
        }

        public virtual void SetReadOnly()
        {
            // Also locks the add and remove buttons and the lines grid.
            SetReadOnly2(new[] { layoutControlGroup1, daneLayoutGroup }, new List<DevExpress.XtraEditors.SimpleButton> { dodajButton, usunButton }, gridViews: new List<DevExpress.XtraGrid.Views.Grid.GridView> { pozycjeView });
            kontrahentInput.ReadOnly();
            OnSetReadOnly();
        }

        protected virtual void OnSetReadOnly()
        {
        }

        /// <summary>
        /// The receipt date changed: the purchase date follows it.
        /// </summary>
        protected virtual void OnData1Changed()
        {
            dataZakupuEdit.DateTime = dataOtrzymaniaEdit.DateTime;
        }

        /// <summary>
        /// The issue date changed: the settlement period follows it.
        /// </summary>
        protected virtual void OnData2Changed()
        {
            // The month has no leading zero, e.g. March gives "3".
            rokRozlEdit.Text = dataWystawieniaEdit.DateTime.Year.ToString();
            miesiacRozlEdit.Text = dataWystawieniaEdit.DateTime.Month.ToString();
        }

        /// <summary>
        /// The invoice as the form holds it: contractor, number, issue date and lines.
        /// </summary>
        protected override Faktura NewFaktura()
        {
            var f = new Faktura();
            // With no contractor chosen, both NIP and code are null.
            f.Kontrahent.NIP = GetKontrahent()?.NIP;
            f.Kontrahent.Kod = GetKontrahent()?.Akronim;
            f.NrFaktury.NrFaktury = fvatNrEdit.Text;
            // Only the issue date is carried, as day-month-year with dashes.
            f.Data.Data = dataWystawieniaEdit.DateTime.ToString("dd-MM-yyyy");
            // The correction flag comes from the held invoice; with none it is false.
            f.IsKorekta = faktura?.IsKorekta ?? false;
            // Lines are numbered from 1 in grid order.
            f.PozycjeFvat.PozycjaNr = pozycjaVatBindingSource.List.Cast<PozycjaVat>().Select((p, i) => new NrPozycjiClass
            {
                LpPozycji = i + 1,
                KwotaNetto = p.Netto,
                KwotaVat = p.VAT,
                StawkaVat = p.StawkaVat?.Nazwa
            }).ToArray();
            return f;
        }

        protected virtual void OnSetScanSource(Faktura f)
        {
        }

        protected virtual void OnSetScanSourcePoz(PozycjaVat poz)
        {
        }

        protected virtual void OnAddPozycje(PozycjaVat p)
        {
        }

        protected virtual void OnGetDataFromFK(vat__EwidVAT rVat)
        {
        }

        protected virtual void OnCheckForm(ref string msg, ref bool check)
        {
        }

        protected virtual void OnKontrahentChange(KontrahentDaneInsert di)
        {
        }

        public void OnClose()
        {
        }

        public override void AfterShow()
        {
            // Focus starts on the contractor field.
            kontrahentInput.SetStartFocus();
        }
    }
}
