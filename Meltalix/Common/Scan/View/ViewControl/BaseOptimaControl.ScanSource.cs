/*
 * Fills the invoice form from a scanned Faktura, keeps the grid of invoice lines in step with the
 * chosen categories, rebuilds a Faktura from the controls and creates the register entry in
 * Optima. SetScanSource sets the shared loading flag while it fills controls. KategoriaGridChange
 * reads that flag to skip category mapping on processed documents and to leave VAT rates alone
 * during loading. A category change runs through OnKategoriaChange into KategoriaGridChange for
 * each line that is not split, and that can in turn call PodzielPozycje. NewFaktura reads the same
 * controls back into a new Faktura, and NewDocument asks the user about a duplicate number or a
 * different VAT period before calling AddRejestr on a new ADO session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.Enums;
using Common.Functions;
using Common.Scan.Classes;
using Common.Scan.View.ViewControl;
using Common.Scan.ViewControl;
using Common.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Fk.Optima;
using MeltalixOCR.DaneFaktury;
using Meltalix.Lang;
using Meltalix.Data.ProgramFkItems;
using Meltalix.Data.Items;
using Meltalix.Data.Interfaces;
using CDNBase;
using CDNRVAT;
using CDNHeal;
using Common.FK.Items;
using Common.FK.Core;
using Common.Scan.View.Inputs;
using Meltalix.Data;
using Meltalix.Business;
using System.Runtime.InteropServices;

namespace Common.Scan.View.ViewControl
{
    public partial class BaseOptimaControl : CoreView, ICoreControl
    {
        #region SetScanSource
        public override void SetScanSource(Faktura faktura)
        {
            // A null source leaves the form and the loading flag untouched.
            if (faktura == null)
                return;
            this.faktura = faktura;
            // Stays true until after base.SetScanSource, so category mapping triggered while
            // filling controls sees a document that is still loading.
            loading = true;
            // The suffix is appended to the current group caption, so each call adds it again.
            if (!string.IsNullOrEmpty(WebKatalog))
                dokumentGroup.Text += " [Katalog on-line: " + WebKatalog + "]";
            fvatNrEdit.Text = faktura.NrFaktury.NrFaktury;
            // Keeps the number exactly as scanned, before any edit in the text box.
            nr_faktury_old = faktura.NrFaktury.NrFaktury;
            // A red background marks a value the scan did not flag as reliable; the same
            // convention is used for dates, payment form and due date below.
            if (!faktura.NrFaktury.FlagaNrFaktury)
                fvatNrEdit.BackColor = Color.Red;

            metodaKasowaCheck.Checked = faktura.MetodaKasowa;

            // Only the first non-empty identifier is used, in the order NIP, Optima id, code. For
            // example, an empty NIP with IdFk "15" selects the contractor with id 15; a
            // non-numeric IdFk makes Convert.ToInt64 throw.
            if (!string.IsNullOrEmpty(faktura.Kontrahent.NIP))
                kontrahentInput.SetSelectedKontahentByNip(faktura.Kontrahent.NIP);
            else if (!string.IsNullOrEmpty(faktura.Kontrahent.IdFk))
                kontrahentInput.SetSelectedKontahent(Convert.ToInt64(faktura.Kontrahent.IdFk));
            else if (!string.IsNullOrEmpty(faktura.Kontrahent.Kod))
                kontrahentInput.SetSelectedKontahentByKod(faktura.Kontrahent.Kod);

            // Categories are re-applied only when a contractor was resolved and the document is
            // not yet processed.
            if (kontrahentOptima != null && StatusDaneFaktury != DaneFakturyStatus.Przetworzony)
                OnKategoriaChange();

            if (!string.IsNullOrEmpty(faktura.Platnik))
                platnikEdit.EditValue = faktura.Platnik;
            if (faktura.Kategoria != null)
            {
                // Only a category that already exists in Optima and carries an id is preselected;
                // a new or id-less one leaves the editor empty.
                if (!faktura.Kategoria.IsNew && !string.IsNullOrEmpty(faktura.Kategoria.IdFk))
                {
                    kategoriaEdit.EditValue = Convert.ToInt32(faktura.Kategoria.IdFk);
                    kategoriaOpisEdit.Text = faktura.Kategoria.Nazwa;
                }
            }
            // With no suggested category code the hint field is hidden; otherwise the code is
            // shown and may also drive the selection.
            if (string.IsNullOrEmpty(faktura.KategoriaEva.Kod))
                kategoriaPodpowiedzLayoutItem.HideToCustomization();
            else
            {
                kategoriaPodpowiedzEdit.Text = faktura.KategoriaEva.Kod;
                // The suggested category is used only when no explicit category id came with the
                // scan, and it is auto-selected only if its code exists in Optima.KategorieAll.
                if (string.IsNullOrEmpty(faktura.Kategoria?.IdFk))
                {
                    popup.KategoriaKod = faktura.KategoriaEva.Kod;
                    popup.KategoriaOpis = faktura.KategoriaEva.Nazwa;
                    var kat = Optima.KategorieAll.FirstOrDefault(q => q.Kod == faktura.KategoriaEva.Kod);
                    if (kat != null && StatusDaneFaktury != DaneFakturyStatus.Przetworzony)
                    {
                        kategoriaEdit.EditValue = kat.ID;
                        OnKategoriaChange();
                    }
                }
            }
            // Captured after every automatic selection above, so it holds the category as loaded
            // rather than as typed by the user.
            kategoria_old = kategoriaEdit.EditValue;
            if (!string.IsNullOrEmpty(faktura.Rejestr))
                rejestrEdit.Text = faktura.Rejestr;

            korektaCheck.Checked = faktura.IsKorekta;
            if (!string.IsNullOrEmpty(faktura.KorektaNumer))
                korektaEdit.Text = faktura.KorektaNumer;
            // An explicit currency id wins; otherwise the currency text is matched
            // case-insensitively against the display value of each Optima currency, and no match
            // leaves the editor unchanged.
            if (faktura.WaluteId != null)
            {
                walutaEdit.EditValue = faktura.WaluteId;
            }
            else if (!string.IsNullOrEmpty(faktura.Currency))
            {
                var wal = Optima.Waluty.FirstOrDefault(x => x.Value.ToString().Equals(faktura.Currency, StringComparison.CurrentCultureIgnoreCase));
                if (wal != null)
                    walutaEdit.EditValue = wal.Id;
            }
            jpkCheck.Checked = faktura.JPK_FA;

            DateTime data_wystawienia;
            // The parsed date is assigned even when parsing fails; the red background is the only
            // signal of the failure.
            if (!Converters.ParseDateFirstMonthDay(faktura.Data.Data, out data_wystawienia))
                dataFvatEdit.BackColor = Color.Red;
            dataFvatEdit.EditValue = data_wystawienia;

            // The purchase date falls back in order: the stored DataZakupu string, then the
            // delivery date, then the issue date.
            DateTime data_zakupu = data_wystawienia;
            if (faktura.DataDostawy != null)
                if (faktura.DataDostawy.DataVal.HasValue)
                    data_zakupu = faktura.DataDostawy.DataVal.Value;
            dataZakupuEdit.EditValue = !string.IsNullOrEmpty(faktura.DataZakupu) ? Converters.StringToDate(faktura.DataZakupu) : data_zakupu;
            // Issue, tax obligation and deduction right dates each fall back to the invoice date
            // when their stored string is empty.
            dataWystEdit.EditValue = !string.IsNullOrEmpty(faktura.DataWystawienia) ? Converters.StringToDate(faktura.DataWystawienia) : data_wystawienia;
            obowPodatEdit.EditValue = !string.IsNullOrEmpty(faktura.ObowiazekPodatkowy) ? Converters.StringToDate(faktura.ObowiazekPodatkowy) : data_wystawienia;
            prawoDoOdlEdit.EditValue = !string.IsNullOrEmpty(faktura.PrawoDoOdliczenia) ? Converters.StringToDate(faktura.PrawoDoOdliczenia) : data_wystawienia;

            // For processed or posted documents the stored flag is kept; for others the box
            // defaults to checked. When IsCorrect is set, the stored flag overrides either case.
            rozlDekVatCheck.Checked = DaneFaktury.Status.GetValueOrDefault() == Enums.DaneFakturyStatus.Przetworzony ||
                DaneFaktury.Status.GetValueOrDefault() == Enums.DaneFakturyStatus.Zaksiegowany ? faktura.RozliczajWDeklaracjiVAT : true;
            if (faktura.IsCorrect)
                rozlDekVatCheck.Checked = faktura.RozliczajWDeklaracjiVAT;
            // The VAT period comes from the stored year-month string only when the invoice is
            // settled in the declaration; otherwise it follows the invoice date.
            if (faktura.RozliczajWDeklaracjiVAT)
                okresVatEdit.YearMonthString = faktura.OkresVAT;
            else
                okresVatEdit.DataValue = data_wystawienia;
            // Without a stored exchange-rate date the control uses the day before the invoice
            // date.
            if (!string.IsNullOrEmpty(faktura.DataKursu))
                dataKursuEdit.DateTime = Converters.StringToDate(faktura.DataKursu);
            else
                dataKursuEdit.DateTime = data_wystawienia.AddDays(-1);
            // The payment form is matched case-insensitively against the combo items and the first
            // match wins; no match keeps the current selection.
            if (faktura.Platnosc.FlagaPlatnosc)
            {
                for (int i = 0; i < formaPlatnosciEdit.Properties.Items.Count; i++)
                {
                    if (formaPlatnosciEdit.Properties.Items[i].ToString().ToLower() == faktura.Platnosc.Platnosc.ToLower())
                    {
                        formaPlatnosciEdit.SelectedIndex = i;
                        break;
                    }

                }
            }
            if (!faktura.Platnosc.FlagaPlatnosc)
                formaPlatnosciEdit.BackColor = Color.Red;
            // The due date defaults to the invoice date and is replaced by the scanned due date
            // when one exists; without one the day count is reset to zero.
            terminEdit.EditValue = data_wystawienia;
            if (faktura.Termin.DataVal.HasValue)
                terminEdit.EditValue = faktura.Termin.DataVal;
            else
            {
                terminEdit.BackColor = Color.Red;
                dniEdit.EditValue = 0;
            }
            nrRejEdit.Text = faktura.NumerRejestracyjny.Text;
            platnoscVatwPlnCheck.Checked = faktura.PlatnoscVatPLN;
            if (!faktura.Data.DataVal.HasValue)
            {
                dataFvatEdit.BackColor = Color.Red;
            }
            podzielnaPlatnoscCheck.Checked = faktura.MPP;

            rodzajTransEdit.EditValue = faktura.Export;

            // Extra values stored in Items are read back here; NewFaktura writes the same two
            // names. The entry named after the split-payment checkbox overrides the MPP value set
            // above.
            var oo = faktura.Items.FirstOrDefault(q => q.Name == "OO");
            if (oo != null)
                odwObcCheck.Checked = Convert.ToBoolean(oo.Item);

            var ppn = faktura.Items.FirstOrDefault(q => q.Name == podzielnaPlatnoscCheck.Name);
            if (ppn != null)
                podzielnaPlatnoscCheck.Checked = Convert.ToBoolean(ppn.Item);

            // JPK codes are selected by their text code.
            kodyJpkInput.SelectItemsByKod(faktura.KodyJpkVAT.Select(a => a.Text).ToList());

            // Called while loading is still true, so base population runs under the same
            // suppression.
            base.SetScanSource(faktura);
            loading = false;
        }
        #endregion
        private void PozycjeView_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // Negative row handles are skipped; a handle of 0 is shown as row 1.
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
            }
        }
        public void AddPozycja()
        {
            // A new line takes the header category when one is selected and gets its mapping, but
            // no VAT rate, because with_stVat is false.
            var newRow = new PozycjaClass(Optima);
            var kat = kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass;
            if (kat != null)
            {
                newRow.Kategoria = kat.Kod;
                KategoriaGridChange(newRow, false);
            }

            pozycjaClassBindingSource.Add(newRow);
        }
        public void DeletePozycja()
        {
            var selectedrow = pozycjeView.GetFocusedRow() as PozycjaClass;
            if (selectedrow == null)
                return;
            // The line is removed only after the user confirms.
            if (CommonDialogs.MessageBoxYesNo(MainLang.delete_row_quest) == DialogResult.Yes)
                pozycjaClassBindingSource.Remove(selectedrow);
        }
        private void PodzielButton_Click(object sender, EventArgs e)
        {
            DividePozycja();
        }
        public void DividePozycja()
        {
            // The focused row is split 50/50; with no selection the user is told to pick a row.
            if (pozycjeView.SelectedRowsCount <= 0)
            {
                CommonDialogs.MessageBoxInfo(MainLang.select_position_to_divide);
                return;
            }
            PodzielPozycje(pozycjeView.GetFocusedRow() as PozycjaClass, 50, true);
        }
        /// <summary>
        /// Podziel pozycje
        /// </summary>
        /// <param name="poz"></param>
        /// <param name="percent">50,67</param>
        protected void PodzielPozycje(PozycjaClass poz, decimal percent, bool show_mgs)
        {
            // percent is a percentage, so 50 becomes a factor of 0.5.
            if (poz == null)
                return;
            // The Podzielono guard prevents a second split and also stops the recursion when
            // KategoriaGridChange is run on the copy, because the copy inherits Podzielono = true.
            if (poz.Podzielono)
            {
                if (show_mgs)
                    CommonDialogs.MessageBoxInfo(MainLang.position_divided);
                return;
            }
            decimal netto_old = poz.Netto;
            decimal vat_old = poz.VAT;
            decimal pr = percent / 100;
            // VAT is rounded to whole units, away from zero, while net amount is rounded to two
            // decimals with banker's rounding. For net 100.01 and VAT 23.01 at 50%: VAT 11.505
            // becomes 12 and net 50.005 becomes 50.00.
            poz.VAT = decimal.Round(poz.VAT * pr, MidpointRounding.AwayFromZero);
            poz.Netto = decimal.Round(poz.Netto * pr, 2);
            poz.Podzielono = true;
            poz.OdliczeniaID = 1;
            var poz_2 = (PozycjaClass)poz.Clone();
            // The copy takes the net remainder, 50.01 in the example, so the two nets always add
            // up to the original.
            poz_2.Netto = netto_old - poz.Netto;
            KategoriaGridChange(poz_2, false);
            // Set after KategoriaGridChange, which may assign the category's deduction id for
            // purchases, so the copy always ends with 0 and the original with 1.
            poz_2.OdliczeniaID = 0;
            // The original takes the VAT remainder, 23.01 − 12 = 11.01 in the example, so the two
            // VAT amounts also add up to the original.
            poz.VAT = vat_old - poz_2.VAT;
            pozycjaClassBindingSource.Add(poz_2);
        }
        private void DeletePozButton_Click(object sender, EventArgs e)
        {
            DeletePozycja();
        }
        private void DodajPozButton_Click(object sender, EventArgs e)
        {
            AddPozycja();
        }
        /// <summary>
        /// Odwzorowanie kategorii
        /// </summary>
        /// <param name="poz"></param>
        protected void KategoriaGridChange(PozycjaClass poz, bool with_stVat)
        {
            try
            {
                // Processed documents keep their stored line mapping while the form is loading.
                if (loading && StatusDaneFaktury == DaneFakturyStatus.Przetworzony)
                    return;
                var kat = Optima.GetKategoria(poz.Kategoria);
                // An unknown code raises an exception so the catch block clears the line's
                // category fields.
                if (kat == null)
                    throw new Exception();
                poz.Kategoria = kat.Kod;
                poz.KategoriaOpis = kat.Opis;
                if (kat.RodzajZakupu > 0)
                    poz.RodzajID = kat.RodzajZakupu;
                // The category's VAT rate is applied only on request and never during loading, and
                // only if a rate with that name exists.
                if (with_stVat && !string.IsNullOrEmpty(kat.StawkaVat) && !loading)
                {
                    var stawka = Optima.NazwyStawekVat.FirstOrDefault(st => st.Nazwa == kat.StawkaVat);
                    if (stawka != null)
                        poz.IDStawkaVat = stawka.ID;
                }
                // Automatic splitting needs both the category's split flag and category mapping
                // being enabled; the split percentage comes from the category.
                if (kat.PodzielOdliczenia == 1 && odwzorowanie_kategorii)
                {
                    PodzielPozycje(poz, kat.PodzielOdliczeniaProcent, false);
                }
                Common.FK.Items.DaneClass col = null;
                // The deduction id is taken from the category only in the purchase register. For
                // any register type other than purchase or sale, col stays null and the exception
                // drops into the catch block.
                if (typ_rejestru == TypRejestru.Zakupu)
                {
                    poz.OdliczeniaID = kat.Odliczenia;
                    col = Optima.GetItemDaneClass(Optima.KolumnyKPRZakup, kat.KolumnaKPIR);
                }
                else if (typ_rejestru == TypRejestru.Sprzedaz)
                    col = Optima.GetItemDaneClass(Optima.KolumnyKPRSprzedaz, kat.KolumnaKPIR);
                // The KPIR column is set only when the looked-up column value is not int.MinValue.
                if (col.Wartosc != int.MinValue)
                    poz.KolumnaID = kat.KolumnaKPIR;
                // For a purchase from a contractor whose PodatekVAT is 0, the rate named "NP"
                // replaces any rate set above.
                if (kontrahentOptima?.PodatekVAT == 0 && typ_rejestru == TypRejestru.Zakupu)
                {
                    var st = Optima.NazwyStawekVat.FirstOrDefault(x => x.Nazwa == "NP");
                    if (st != null)
                        poz.IDStawkaVat = st.ID;
                }
                pozycjeGrid.RefreshDataSource();
            }
            catch
            {
                // Any failure clears only the code and description; fields already assigned before
                // the failure keep their values.
                poz.Kategoria = string.Empty;
                poz.KategoriaOpis = string.Empty;
            }
        }
        /// <summary>
        /// Same lookup as KategoriaGridChange, but for the second category, and it touches only its
        /// code and description.
        /// </summary>
        public void Kategoria2GridChange(PozycjaClass poz)
        {
            try
            {
                if (loading && StatusDaneFaktury == DaneFakturyStatus.Przetworzony)
                    return;
                var kat = Optima.GetKategoria(poz.Kategoria2);
                if (kat == null)
                    throw new Exception();
                poz.Kategoria2 = kat.Kod;
                poz.KategoriaOpis2 = kat.Opis;
            }
            catch
            {
                poz.Kategoria2 = string.Empty;
                poz.KategoriaOpis2 = string.Empty;
            }
        }
        protected override Faktura NewFaktura()
        {
            // IsCorrect is true for every invoice built here, which SetScanSource uses to trust
            // the stored VAT declaration flag.
            var faktura = new Faktura() { IsCorrect = true };
            // A contractor must be selected, since SelectedKnt is dereferenced unconditionally.
            faktura.Kontrahent.NIP = kontrahentInput.SelectedKnt.NIP;
            faktura.Kontrahent.Kod = kontrahentInput.SelectedKnt.Akronim;
            faktura.Kontrahent.IdFk = kontrahentInput.SelectedKnt.ID.ToString();
            // The NIP and payment flags are set true regardless of the scan, so these fields are
            // not shown red when the invoice is loaded again.
            faktura.Kontrahent.FlagaNip = true;
            if (platnikEdit.EditValue != null)
                faktura.Platnik = platnikEdit.EditValue.ToString();
            var kategoria = kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass;
            if (kategoria != null)
                faktura.Kategoria = new KategoriaClass() { Kod = kategoria.Kod, Nazwa = kategoria.Opis, IdFk = kategoria.ID.ToString() };
            faktura.Rejestr = rejestrEdit.Text;
            faktura.NrFaktury.NrFaktury = fvatNrEdit.Text;
            faktura.NumerRejestracyjny.Text = nrRejEdit.Text;
            faktura.IsKorekta = korektaCheck.Checked;
            faktura.KorektaNumer = korektaEdit.Text;
            if (walutaEdit.EditValue != null)
                faktura.WaluteId = walutaEdit.EditValue;
            if (dataKursuEdit.EditValue != null)
                faktura.DataKursu = Converters.DateToString(dataKursuEdit.DateTime);
            faktura.JPK_FA = jpkCheck.Checked;
            faktura.MetodaKasowa = metodaKasowaCheck.Checked;
            // The invoice date uses the current culture's short date format, while the other dates
            // go through Converters.DateToString.
            faktura.Data.Data = dataFvatEdit.DateTime.ToShortDateString();
            faktura.DataZakupu = Converters.DateToString(dataZakupuEdit.DateTime);
            faktura.DataWystawienia = Converters.DateToString(dataWystEdit.DateTime);
            faktura.ObowiazekPodatkowy = Converters.DateToString(obowPodatEdit.DateTime);
            faktura.PrawoDoOdliczenia = Converters.DateToString(prawoDoOdlEdit.DateTime);
            faktura.RozliczajWDeklaracjiVAT = rozlDekVatCheck.Checked;
            faktura.OkresVAT = Converters.DateToString(okresVatEdit.DataValue);
            faktura.Platnosc.Platnosc = formaPlatnosciEdit.Text;
            faktura.Platnosc.FlagaPlatnosc = true;
            // A transaction type must be selected; otherwise the cast yields null and reading
            // Wartosc throws.
            faktura.Export = (rodzajTransEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass).Wartosc;
            faktura.MPP = podzielnaPlatnoscCheck.Checked;
            faktura.PlatnoscVatPLN = platnoscVatwPlnCheck.Checked;
            faktura.Termin = new TerminClass() { Name = terminEdit.DateTime.ToShortDateString() };
            faktura.Zaplacono = zaplaconoCheck.Checked;

            // Written under the same names SetScanSource reads, so reverse charge and split
            // payment survive a round trip.
            faktura.Items.Add(new ValuesItems()
            {
                Name = "OO",
                Item = odwObcCheck.Checked
            });

            faktura.Items.Add(new ValuesItems()
            {
                Name = podzielnaPlatnoscCheck.Name,
                Item = podzielnaPlatnoscCheck.Checked
            });

            foreach (Meltalix.Data.Items.KodJPKVatItem kod in kodyJpkInput.SelectedKodyJpk)
                faktura.KodyJpkVAT.Add(new KodJpkVatClass() { Text = kod.Kod });

            faktura.PozycjeFvat = new PozycjeFvat();
            // Lines are numbered from 1 in binding-source order. The rate text and mobile rate are
            // filled only when the line has a rate object.
            var poz = pozycjaClassBindingSource.List.Cast<PozycjaClass>().ToList();
            faktura.PozycjeFvat.PozycjaNr = new NrPozycjiClass[poz.Count];
            int i = 0;
            foreach (var item in poz)
            {
                faktura.PozycjeFvat.PozycjaNr[i] = new NrPozycjiClass()
                {
                    LpPozycji = i + 1,
                    KwotaNetto = item.Netto,
                    KwotaVat = item.VAT,
                    Kategoria = item.Kategoria,
                    KategoriaOpis = item.KategoriaOpis,
                    KolumnaKPR = item.KolumnaID,
                    OdlcizeniaVatId = item.OdliczeniaID,
                    RodzajZakupId = item.RodzajID,
                    StawkaVatId = item.IDStawkaVat.ToString(),
                    Podzielono = item.Podzielono
                };
                if (item.StawkaVat != null)
                {
                    faktura.PozycjeFvat.PozycjaNr[i].StawkaVat = item.StawkaVat.Wartosc.ToString();
                    faktura.PozycjeFvat.PozycjaNr[i].StawkaVatMob = item.StawkaVatMob;
                }
                i++;
            }
            return faktura;
        }
        protected void OnKategoriaChange(KategoriaKodOpisClass kategoria)
        {
            // The list is a snapshot, so lines added by automatic splits inside the loop are not
            // visited.
            var items = pozycjaClassBindingSource.List.Cast<PozycjaClass>().ToList();
            foreach (var poz in items)
            {
                // Lines that are already split keep their own categories.
                if (poz.Podzielono)
                    continue;
                poz.Kategoria = kategoria.Kod;
                KategoriaGridChange(poz, false);
                // The second line control is told about each changed line after its mapping is
                // applied.
                pozycjeFakturyControl1.ChangeCategory(poz);
            }
        }
        public bool NewDocument()
        {
            try
            {
                // In edit mode the user must confirm creating a document whose number and
                // contractor NIP already exist in Optima; for a sale register the check covers
                // sales documents.
                if (edit)
                    if (this.Optima.DocumetnExist(NumerFaktury, KontrahentNIP, typ_rejestru == TypRejestru.Sprzedaz))
                    {
                        if (CommonDialogs.MessageBoxYesNo(MainLang.doc_name_exist_fk_quest) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                // A VAT-settled document whose period month differs from the working period also
                // needs confirmation.
                if (RozliczajVAT)
                    if (OkresVat.Year != okres_roboczy.Year || OkresVat.Month != okres_roboczy.Month)
                    {
                        if (CommonDialogs.MessageBoxYesNo(MainLang.doc_date_no_period_quest) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                Cursor.Current = Cursors.WaitCursor;
                var session = this.Optima.CreateAdoSession();
                // A null result from AddRejestr counts as failure and leaves id_wpis and
                // data_dokumentu unchanged.
                var vat = AddRejestr(session);
                if (vat == null)
                    return false;
                id_wpis = vat.ID.ToString();
                data_dokumentu = vat.DataZap;
                return true;
            }
            catch (COMException exc)
            {
                // COM errors show the inner message when there is one, plus the Optima message id
                // derived from the error code. Every failure returns false.
                if (exc.InnerException != null)
                    CommonDialogs.MessageBoxError($"{MainLang.error} Optima: {exc.InnerException.Message}\n{OptimaClass.ToOptimaMessageId(exc.ErrorCode)}");
                else
                    CommonDialogs.MessageBoxError($"{MainLang.error} Optima: {exc.Message}\n{OptimaClass.ToOptimaMessageId(exc.ErrorCode)}");
                return false;
            }
            catch (Exception exc)
            {
                CommonDialogs.MessageBoxError(exc);
                return false;
            }
        }
    }
}
