/*
 * Builds and saves purchase-register documents from a scanned invoice through the program's
 * session. LoadDataSources fills the header and grid editors from the Optima dictionaries.
 * SetScanSource turns each numbered scan line into a grid row in pozycjaClassBindingSource, and
 * AddRejestr writes those rows as VAT register documents. With reverse charge on, AddRejestr saves
 * the purchase document first, then an internal sales document generated from it, then an internal
 * purchase document generated from that, saving after each. The grid rows, the header editors and
 * the OdwrotneObciazenie flag are the state these methods share. SetScanSource reads the header
 * category editor, so LoadDataSources is expected to have run before it.
 */
using CDNBase;
using CDNRVAT;
using Common.FK.Items;
using Common.Functions.Extensions;
using Common.Scan.View.Dialogs;
using Common.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using MeltalixOCR.DaneFaktury;
using Meltalix.Data;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.Lang;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;

namespace Common.Scan.View.ViewControl
{
    public class OptimaZakupControl : BaseOptimaControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.Columns.GridColumn colOdliczenia;
        private DevExpress.XtraGrid.Columns.GridColumn colRodzaj;
        private DevExpress.XtraGrid.Columns.GridColumn colKategoria;
        private DevExpress.XtraGrid.Columns.GridColumn colKategoriaOpis;
        private DevExpress.XtraGrid.Columns.GridColumn colKolumna;
        /// <summary>
        /// Has no VisibleIndex in InitializeComponent, so it starts hidden.
        /// OdwrotneOdciazenieChange shows and hides it.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colOdwrotneObciazenie;
        private DevExpress.XtraGrid.Columns.GridColumn colKwotaNetto;
        private DevExpress.XtraGrid.Columns.GridColumn colKwotaVat;
        private DevExpress.XtraGrid.Columns.GridColumn colKwotaBrutto;
        private DevExpress.XtraGrid.Columns.GridColumn colStawkaVat;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        /// <summary>
        /// Bound to Kategoria2 and shares kategoriaItem with colKategoria, but starts hidden
        /// because no VisibleIndex is set. Edits in it go to Kategoria2GridChange through
        /// ChangeGridCol.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colKategoria2;
        private DevExpress.XtraGrid.Columns.GridColumn colKategoriaOpis2;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;

        public OptimaZakupControl(FkViewParams p) : base(p)
        {
            // Must run before the visibility check below, because it is what creates colKolumna.
            InitializeComponent();
            // Books kept as a simplified KPiR ledger have no ledger column to choose, so it is
            // hidden.
            if (p.ProgramFk.Firma.RodzajKsiegowosci == Common.Enums.RodzajKsiegowosci.UproszczonaWKsiedzeKPiR)
                colKolumna.Visible = false;
        }




        public override void LoadDataSources()
        {
            // The base call comes first so the shared editors are set up before this control adds
            // the purchase-specific lists.
            base.LoadDataSources();
            // Only JPK codes for the purchase register type are offered.
            kodyJpkInput.SetKodyJpkSource(Optima.GetKodyJpkByType(Common.Enums.TypRejestru.Zakupu));

            rodzajTransEdit.Properties.DataSource = Optima.StatusyDostawcy;
            rodzajTransEdit.Properties.ForceInitialize();

            rejestrEdit.Properties.Items.AddRange(Optima.RejestryZakup);


            kategoriaEdit.Properties.DataSource = Optima.KategorieListZakup;
            kategoriaEdit.Properties.ForceInitialize();
            // The grid cell editor gets plain category codes, so a grid row stores a code string,
            // while the header editor is bound to the full category objects.
            kategoriaItem.Items.AddRange(Optima.KategorieListZakup.Select(k => k.Kod).ToList());

            odliczeniaItem.DataSource = Optima.OdliczeniaVAT;
            odliczeniaItem.ForceInitialize();

            rodzajItem.DataSource = Optima.RodzajZakup;
            rodzajItem.ForceInitialize();

            kolumnaItem.DataSource = Optima.KolumnyKPRZakup;
            kolumnaItem.ForceInitialize();

            // Register "ZAKUP" is preferred when it exists; otherwise the first register is
            // selected.
            if (Optima.RejestryZakup.Where(b => b == "ZAKUP").Count() > 0)
            {
                rejestrEdit.SelectedItem = "ZAKUP";
            }
            else if (Optima.RejestryZakup.Count >= 0)
            {

                rejestrEdit.SelectedIndex = 0;
            }

        }

        public override void SetScanSource(MeltalixOCR.DaneFaktury.Faktura faktura)
        {
            // A scan without numbered lines adds no lines; the header is still applied by
            // base.SetScanSource.
            if (faktura.PozycjeFvat.PozycjaNr == null) { base.SetScanSource(faktura); return; }
            foreach (NrPozycjiClass pozycja in faktura.PozycjeFvat.PozycjaNr)
            {
                PozycjaClass k = new PozycjaClass(Optima)
                {
                    PositionItem = pozycja.GetPositionItem()
                };
                // When the scan has not yet been confirmed as correct, the header category and a
                // rate looked up by name are used. A confirmed scan keeps the per-line category,
                // deduction, column and kind it already carries.
                if ((faktura.IsCorrect || StatusDaneFaktury == Common.Enums.DaneFakturyStatus.SkanDokCorrect || StatusDaneFaktury == Common.Enums.DaneFakturyStatus.NotCorrectExportXL) == false)
                {
                    if (kategoriaEdit.EditValue != null)
                    {
                        k.Kategoria = kategoriaEdit.Text;
                        k.KategoriaOpis = kategoriaOpisEdit.Text;
                    }
                    // A null result leaves IDStawkaVat at whatever PozycjaClass starts with.
                    StawkaVat sv = GetStawkaVatByName(pozycja);

                    k.Netto = pozycja.KwotaNetto;
                    if (sv != null)
                        k.IDStawkaVat = sv.ID;
                    k.VAT = pozycja.KwotaVat;
                }
                else
                {
                    k.Kategoria = pozycja.Kategoria;
                    k.KategoriaOpis = pozycja.KategoriaOpis;
                    k.Netto = pozycja.KwotaNetto;
                    // Only SkanDokCorrect trusts the stored rate id. A scan that is confirmed
                    // through IsCorrect or NotCorrectExportXL still looks the rate up by name.
                    if (StatusDaneFaktury == Common.Enums.DaneFakturyStatus.SkanDokCorrect)
                    {

                        int idStawka = 0;
                        // A stored rate id is used only if the program knows it, and otherwise the
                        // rate is looked up by name. A non-numeric id leaves the rate unset.
                        if (int.TryParse(pozycja.StawkaVatId, out idStawka))
                        {
                            if (Optima.NazwyStawekVat.Any(a => (int)a.ID == idStawka))
                            {
                                k.IDStawkaVat = idStawka;
                            }
                            else
                            {
                                StawkaVat sv = GetStawkaVatByName(pozycja);
                                if (sv != null)
                                    k.IDStawkaVat = sv.ID;
                            }
                        }
                    }
                    else
                    {
                        StawkaVat sv = GetStawkaVatByName(pozycja);
                        if (sv != null)
                            k.IDStawkaVat = sv.ID;
                    }
                    k.VAT = pozycja.KwotaVat;
                    // The ?? keeps the value PozycjaClass was constructed with when the scan has
                    // no deduction or column.
                    k.OdliczeniaID = pozycja.OdlcizeniaVatId ?? k.OdliczeniaID;
                    k.KolumnaID = pozycja.KolumnaKPR ?? k.KolumnaID;
                    k.RodzajID = pozycja.RodzajZakupId;
                    k.Podzielono = pozycja.Podzielono;
                }



                // Lines are appended, so calling this twice duplicates them in the grid.
                pozycjaClassBindingSource.Add(k);


            }
            base.SetScanSource(faktura);
        }

        /// <summary>
        /// Returns null without saving when no transaction kind is selected, the dialog is
        /// cancelled, the currency prompt is declined, or the kind and reverse-charge option
        /// conflict.
        /// </summary>
        public override VAT AddRejestr(CDNBase.AdoSession Sesja)
        {
            // The selected transaction kind's Wartosc drives every branch below: kinds 1, 3, 4 and
            // 5 in the reverse-charge check, and 3 for the currency switch.
            DaneClass kontr_optima = rodzajTransEdit.GetSelectedDataRow() as DaneClass;
            if (kontr_optima == null)
                return null;
            CDNRVAT.VAT vat = null;

            // These are the grid's own row objects, so later edits to dok_1 would show in the
            // grid.
            List<PozycjaClass> dok_1 = pozycjaClassBindingSource.List.Cast<PozycjaClass>().ToList();


            string rejestr_sprzed = string.Empty;
            List<PozycjaClass> dok_2 = null;
            var kategoriaWNT = kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass;
            KategoriaKodOpisClass kategoria_2 = null;
            string kategoriaOpis = string.Empty;
            // Starts as the header register, but only the internal purchase document uses it, and
            // the dialog may replace it. The main purchase document always takes rejestrEdit.Text.
            string rejestr_zakupu = rejestrEdit.Text;

            // Only lines whose VAT rate is named "NP" are first offered for reverse charge.
            // CheckIsOdwrotneObciazenie may replace this list through ref with the zero-rate
            // lines.
            var tmp_source = dok_1.Where(a => a.StawkaVat.Nazwa.Equals("NP")).ToList();
            // A true result means the user must confirm the reverse-charge dialog. Cancelling it
            // aborts the whole save and returns null.
            if (CheckIsOdwrotneObciazenie(ref tmp_source, kontr_optima))
            {// jesli przekazano pozycje na odwrotne obciazenie

                List<PozycjaClass> pozycje_pom = new List<PozycjaClass>();
                // The dialog gets clones, so changes made in it reach dok_2 without touching the
                // grid rows in dok_1.
                foreach (var p in tmp_source)
                    pozycje_pom.Add((PozycjaClass)p.Clone());

                var OOOptimaDialog = new OOOptimaDialog(Optima, pozycje_pom, kategoriaWNT, rejestrEdit.Text);

                if (OOOptimaDialog.ShowDialog() != DialogResult.OK)
                    return null;
                else
                {
                    odwrotne_obciazenie = OOOptimaDialog.OdwrotneObciazenie;
                    rejestr_sprzed = OOOptimaDialog.RejestrSprzedazy;
                    dok_2 = OOOptimaDialog.Pozycje;
                    kategoria_2 = OOOptimaDialog.Kategoria;
                    kategoriaOpis = OOOptimaDialog.Opis;
                    rejestr_zakupu = OOOptimaDialog.RejestrZakupu;
                }
            }

            if (dok_1 == null)
                throw new Exception(MainLang.InvoiceNoItems);

            // Transaction kind 3 is never saved as an ordinary purchase. It needs the
            // reverse-charge option, and otherwise falls to the final branch, which explains this
            // to the user.
            if (OdwrotneObciazenie == false && kontr_optima.Wartosc != 3) //jak nie jest odwrotne obciazenie
            {

                vat = NewDocument(Sesja, 0, null, rejestrEdit.Text,
                    Convert.ToInt32(RozliczajVAT), JPK, 1, Export, 0,
                    Waluta, kategoriaWNT, kategoriaOpisEdit.Text);
                DodajElementyDoRejestru(vat, dok_1);



                Sesja.Save();




            }
            else if (OdwrotneObciazenie)//jak jest odwrotne obciazenie
            {

                // zmiana_waluty is true only for kind 3. Example: an invoice in EUR with kind 3
                // gives a purchase document in EUR, while both internal documents use the default
                // currency and copy their lines from vat.
                bool zmiana_waluty = false;
                ValueItem waluta_glowna = Waluta; // waluta faktury

                // For kind 3 the internal sales and purchase documents are kept in the default
                // currency. If the invoice is already in that currency, the user is asked whether
                // to go on, and "No" saves nothing.
                if (kontr_optima.Wartosc == 3)
                {
                    if (Waluta == Optima.WalutaDomyslna && CommonDialogs.MessageBoxYesNo(string.Format(MainLang.SelectDefaultCurrencySaveDifferent, Optima.WalutaDomyslna.Value.ToString())) == DialogResult.No)
                        return null;
                    zmiana_waluty = true;
                    waluta_glowna = Optima.WalutaDomyslna;
                }
                // Nothing has been saved yet at this point. Example: kind 5, no "NP" lines and no
                // domestic-export zero-rate lines means the dialog is skipped, dok_2 stays null,
                // and this throws.
                if (!zmiana_waluty && dok_2 == null)
                    throw new Exception(MainLang.InvoiceNoItems);


                // The purchase document is saved before the internal documents are built, because
                // the sales document is generated from it.
                vat = NewDocument(Sesja, 0, null, rejestrEdit.Text,
                    0, JPK, 1, kontr_optima.Wartosc,
                    1, Waluta, kategoriaWNT, kategoriaOpisEdit.Text);

                DodajElementyDoRejestru(vat, dok_1);
                Sesja.Save();



                // The internal sales document references vat and uses the register and category
                // picked in the dialog, not the header fields.
                CDNRVAT.VAT vat_sp = NewDocument(Sesja, 1, vat, rejestr_sprzed, 1, false, 2, kontr_optima.Wartosc,
                   0, waluta_glowna, kategoria_2, kategoriaOpis);
                vat_sp.GenerujFSW(vat, rejestr_sprzed, NumerFaktury, 0);
                if (zmiana_waluty)
                {

                    // When the currency is switched, the lines are taken from the saved purchase
                    // document rather than from the dialog's list.
                    this.ZmienPozycjeWNT(vat_sp, vat);
                }
                else
                    DodajElementyDoRejestru(vat_sp, dok_2);

                // The currency is set after the lines are added, using waluta_glowna and the rate
                // date DataKursu.
                UstawWalute(vat_sp, waluta_glowna, DataKursu);

                Sesja.Save();
                // The internal purchase document is generated from the internal sales document, so
                // it must be created only after vat_sp has been saved.
                CDNRVAT.VAT vat_zw = NewDocument(Sesja, 1, vat_sp, rejestr_zakupu, 1, false, 1,
                    kontr_optima.Wartosc, 0, waluta_glowna, kategoriaWNT, kategoriaOpisEdit.Text);
                // vat_zw is generated from the saved vat_sp, not from vat, which chains the three
                // documents in the order they were saved.
                vat_zw.GenerujFZW(vat_sp, rejestr_zakupu, NumerFaktury);
                if (zmiana_waluty)
                {
                    this.ZmienPozycjeWNT(vat_zw, vat);
                }
                else
                {
                    // This overwrites the dialog's copies in place. The header category and
                    // description apply when a category is chosen, and the column is reset to 0
                    // and the deduction to 1.
                    foreach (var el in dok_2)
                    {
                        if (kategoriaWNT != null)
                        {
                            el.Kategoria = kategoriaWNT.Kod;
                            el.KategoriaOpis = kategoriaOpisEdit.Text;
                        }
                        el.KolumnaID = 0;
                        el.OdliczeniaID = 1;
                    }
                    DodajElementyDoRejestru(vat_zw, dok_2);
                }



                Sesja.Save();
            }
            else
            {
                if (kontr_optima.Wartosc == 3 && OdwrotneObciazenie == false)
                    CommonDialogs.MessageBoxInfo("Zaznacz opcję odwrotne obciążenie, aby móc zaksięgować fakturę z wybranym rodzajem transakcji");
                return null;
            }

            // Only the purchase document is returned; the internal documents exist only in the
            // session.
            return vat;
        }



        /// <summary>
        /// Turning reverse charge off only hides the column. Lines keep OdwrotneObciazenie true and
        /// the transaction kind stays as it was.
        /// </summary>
        protected override void OdwrotneOdciazenieChange()
        {
            if (OdwrotneObciazenie)
            {
                // Turning reverse charge on forces transaction kind 5 and flags every current
                // line.
                rodzajTransEdit.EditValue = 5;
                // Index 9 places the column after colKolumna, which is at index 8.
                colOdwrotneObciazenie.VisibleIndex = 9;
                foreach (PozycjaClass p in pozycjaClassBindingSource.List)
                    p.OdwrotneObciazenie = true;
                // The flags were set on the bound objects directly, not through the view, so the
                // view must reload to show them.
                pozycjeView.RefreshData();
            }
            else
                colOdwrotneObciazenie.VisibleIndex = -1;
        }

        /// <summary>
        /// Only the two category columns trigger follow-up handling, and a handle without a row is
        /// ignored.
        /// </summary>
        protected override void ChangeGridCol(GridColumn col, int row_handle)
        {
            // GetRow returns null for handles that are not data rows, such as group rows.
            var row = pozycjeView.GetRow(row_handle) as PozycjaClass;
            if (row == null)
                return;
            if (col == colKategoria)
                KategoriaGridChange(row, false);
            else if (col == colKategoria2)
                Kategoria2GridChange(row);
         

        }

        /// <summary>
        /// Sprawdza czy pozycje powinny byc na odwrotne obciazenie
        /// </summary>
        private bool CheckIsOdwrotneObciazenie(ref List<PozycjaClass> tmp_source, DaneClass rodzaj_transakacji)
        {
            if (rodzaj_transakacji == null)
                return false;
            // The "NP" list the caller passed in is checked first. With a matching kind it returns
            // true and leaves that list unchanged.
            if (tmp_source.Count > 0)
            {
                // Kinds 1, 3, 4 and 5 make any "NP" line a reverse-charge candidate.
                if (rodzaj_transakacji.Wartosc == 5 || rodzaj_transakacji.Wartosc == 3 || rodzaj_transakacji.Wartosc == 4 || rodzaj_transakacji.Wartosc == 1)
                {
                    return true;
                }
            }

            // A null counterparty returns false before the caller's list is replaced.
            if (kontrahentOptima == null)
                return false;

            // This replaces the caller's list, so the dialog then receives the zero-rate lines
            // instead of the "NP" ones.
            tmp_source = pozycjaClassBindingSource.Cast<PozycjaClass>()
                                        .Where(a => a.StawkaVat.Wartosc == 0).ToList();
            // Zero-rate lines count only for a counterparty marked as domestic export.
            if (tmp_source.Count > 0 && kontrahentOptima.Export == (int)Common.Enums.ExportPozycjaSlownik.EKSPORT_PL)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// The designer container is disposed only on explicit disposal, and the base is called on
        /// every path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adjusts fonts, sizes and positions of controls inherited from the base, then adds this
        /// control's grid columns inside BeginInit/EndInit pairs. The visible columns run from
        /// category (0) to column (8), and net, VAT and gross show sums in the footer.
        /// </summary>
        private void InitializeComponent()
        {
            this.repositoryItemLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colOdliczenia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRodzaj = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKategoria = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKategoriaOpis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKolumna = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdwrotneObciazenie = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKwotaNetto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKwotaVat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKwotaBrutto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStawkaVat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKategoria2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKategoriaOpis2 = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stawkaVatItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaNettoItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaVatItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaBruttoEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rejestrEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.odliczeniaItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rodzajItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kolumnaItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaOpisEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kontrahentLayout)).BeginInit();
            this.kontrahentLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjaClassBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataWplywuItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataZakSprzedItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataWystawieniaItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.obowPodatItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.prawoDoOdlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rodzajTransEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.walutaEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaPodpowiedzEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.basicTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeLayoutControl)).BeginInit();
            this.pozycjeLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoria2Item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayout
            // 
            this.mainLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(850, 186, 770, 681);
            this.mainLayout.Size = new System.Drawing.Size(747, 553);
            // 
            // groupControl5
            // 
            this.groupControl5.AppearanceCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.groupControl5.AppearanceCaption.Options.UseFont = true;
            this.groupControl5.CaptionImageOptions.Image = global::Common.Scan.View.Properties.Resources.pozycje_szczegółowe;
            this.groupControl5.Size = new System.Drawing.Size(749, 293);
            // 
            // stawkaVatItem
            // 
            this.stawkaVatItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.stawkaVatItem.AppearanceDropDown.Options.UseFont = true;
            this.stawkaVatItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.stawkaVatItem.AppearanceFocused.Options.UseBackColor = true;
            this.stawkaVatItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.stawkaVatItem.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // cenaNettoItem
            // 
            this.cenaNettoItem.Mask.EditMask = "f2";
            this.cenaNettoItem.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.cenaNettoItem.Mask.UseMaskAsDisplayFormat = true;
            // 
            // cenaVatItem
            // 
            this.cenaVatItem.Mask.EditMask = "f2";
            this.cenaVatItem.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.cenaVatItem.Mask.UseMaskAsDisplayFormat = true;
            // 
            // cenaBruttoEdit
            // 
            this.cenaBruttoEdit.Mask.EditMask = "f2";
            this.cenaBruttoEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.cenaBruttoEdit.Mask.UseMaskAsDisplayFormat = true;
            // 
            // pozycjeGrid
            // 
            this.pozycjeGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.kategoriaItem,
            this.odliczeniaItem,
            this.rodzajItem,
            this.kolumnaItem,
            this.stawkaVatItem,
            this.cenaNettoItem,
            this.cenaVatItem,
            this.cenaBruttoEdit,
            this.kategoria2Item,
            this.repositoryItemLookUpEdit2});
            this.pozycjeGrid.Size = new System.Drawing.Size(745, 262);
            // 
            // pozycjeView
            // 
            this.pozycjeView.Appearance.FooterPanel.Font = new System.Drawing.Font("Nunito SemiBold", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pozycjeView.Appearance.FooterPanel.Options.UseFont = true;
            this.pozycjeView.Appearance.HeaderPanel.Font = new System.Drawing.Font("Nunito SemiBold", 10F, System.Drawing.FontStyle.Bold);
            this.pozycjeView.Appearance.HeaderPanel.Options.UseFont = true;
            this.pozycjeView.Appearance.Row.Font = new System.Drawing.Font("Nunito", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pozycjeView.Appearance.Row.Options.UseFont = true;
            this.pozycjeView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKategoria,
            this.colKategoriaOpis,
            this.colKwotaNetto,
            this.colStawkaVat,
            this.colKwotaVat,
            this.colKwotaBrutto,
            this.colRodzaj,
            this.colOdliczenia,
            this.colKolumna,
            this.colKategoria2,
            this.colKategoriaOpis2});
            this.pozycjeView.OptionsBehavior.FocusLeaveOnTab = true;
            this.pozycjeView.OptionsView.ShowFooter = true;
            this.pozycjeView.OptionsView.ShowGroupPanel = false;
            // 
            // kategoriaEdit
            // 
            this.kategoriaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kategoriaEdit.Properties.Appearance.Options.UseFont = true;
            this.kategoriaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kategoriaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.kategoriaEdit.Size = new System.Drawing.Size(205, 32);
            // 
            // rejestrEdit
            // 
            this.rejestrEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.rejestrEdit.Properties.Appearance.Options.UseFont = true;
            this.rejestrEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.rejestrEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.rejestrEdit.Size = new System.Drawing.Size(225, 32);
            // 
            // kategoriaItem
            // 
            this.kategoriaItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kategoriaItem.AppearanceDropDown.Options.UseFont = true;
            this.kategoriaItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.kategoriaItem.AppearanceFocused.Options.UseBackColor = true;
            this.kategoriaItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.kategoriaItem.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // odliczeniaItem
            // 
            this.odliczeniaItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.odliczeniaItem.AppearanceDropDown.Options.UseFont = true;
            this.odliczeniaItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.odliczeniaItem.AppearanceFocused.Options.UseBackColor = true;
            this.odliczeniaItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.odliczeniaItem.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // rodzajItem
            // 
            this.rodzajItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rodzajItem.AppearanceDropDown.Options.UseFont = true;
            this.rodzajItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.rodzajItem.AppearanceFocused.Options.UseBackColor = true;
            this.rodzajItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.rodzajItem.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // kolumnaItem
            // 
            this.kolumnaItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kolumnaItem.AppearanceDropDown.Options.UseFont = true;
            this.kolumnaItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.kolumnaItem.AppearanceFocused.Options.UseBackColor = true;
            this.kolumnaItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.kolumnaItem.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // kategoriaOpisEdit
            // 
            this.kategoriaOpisEdit.Location = new System.Drawing.Point(329, 43);
            this.kategoriaOpisEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kategoriaOpisEdit.Properties.Appearance.Options.UseFont = true;
            this.kategoriaOpisEdit.Size = new System.Drawing.Size(198, 32);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.AppearanceItemCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.layoutControlGroup2.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlGroup2.Size = new System.Drawing.Size(737, 113);
            // 
            // kontrahentLayout
            // 
            this.kontrahentLayout.Size = new System.Drawing.Size(737, 113);
            this.kontrahentLayout.Controls.SetChildIndex(this.kategoriaPodpowiedzEdit, 0);
            this.kontrahentLayout.Controls.SetChildIndex(this.rodzajTransEdit, 0);
            this.kontrahentLayout.Controls.SetChildIndex(this.kategoriaEdit, 0);
            this.kontrahentLayout.Controls.SetChildIndex(this.kategoriaOpisEdit, 0);
            // 
            // dataWplywuItem
            // 
            this.dataWplywuItem.Size = new System.Drawing.Size(217, 38);
            // 
            // dataZakSprzedItem
            // 
            this.dataZakSprzedItem.Location = new System.Drawing.Point(217, 0);
            this.dataZakSprzedItem.Size = new System.Drawing.Size(218, 38);
            // 
            // dataWystawieniaItem
            // 
            this.dataWystawieniaItem.Location = new System.Drawing.Point(435, 0);
            this.dataWystawieniaItem.Size = new System.Drawing.Size(302, 38);
            // 
            // obowPodatItem
            // 
            this.obowPodatItem.Size = new System.Drawing.Size(217, 43);
            // 
            // prawoDoOdlItem
            // 
            this.prawoDoOdlItem.Location = new System.Drawing.Point(217, 38);
            this.prawoDoOdlItem.Size = new System.Drawing.Size(218, 43);
            // 
            // rodzajTransEdit
            // 
            this.rodzajTransEdit.Location = new System.Drawing.Point(447, 77);
            this.rodzajTransEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rodzajTransEdit.Properties.Appearance.Options.UseFont = true;
            this.rodzajTransEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.rodzajTransEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.rodzajTransEdit.Size = new System.Drawing.Size(286, 32);
            // 
            // walutaEdit
            // 
            this.walutaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.walutaEdit.Properties.Appearance.Options.UseFont = true;
            this.walutaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.walutaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.walutaEdit.Size = new System.Drawing.Size(123, 32);
            // 
            // layoutControlItemOO
            // 
            this.layoutControlItemOO.Location = new System.Drawing.Point(460, 104);
            this.layoutControlItemOO.Size = new System.Drawing.Size(95, 37);
            // 
            // kategoriaPodpowiedzEdit
            // 
            this.kategoriaPodpowiedzEdit.Location = new System.Drawing.Point(610, 43);
            this.kategoriaPodpowiedzEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kategoriaPodpowiedzEdit.Properties.Appearance.Options.UseFont = true;
            this.kategoriaPodpowiedzEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kategoriaPodpowiedzEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.kategoriaPodpowiedzEdit.Size = new System.Drawing.Size(123, 32);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AppearancePage.Header.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xtraTabControl1.AppearancePage.Header.Options.UseFont = true;
            this.xtraTabControl1.AppearancePage.HeaderActive.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold);
            this.xtraTabControl1.AppearancePage.HeaderActive.Options.UseFont = true;
            this.xtraTabControl1.AppearancePage.HeaderDisabled.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold);
            this.xtraTabControl1.AppearancePage.HeaderDisabled.Options.UseFont = true;
            this.xtraTabControl1.AppearancePage.HeaderHotTracked.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold);
            this.xtraTabControl1.AppearancePage.HeaderHotTracked.Options.UseFont = true;
            this.xtraTabControl1.SelectedTabPage = this.basicTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(749, 555);
            this.xtraTabControl1.Controls.SetChildIndex(this.basicTabPage1, 0);
            // 
            // basicTabPage1
            // 
            this.basicTabPage1.Size = new System.Drawing.Size(747, 553);
            // 
            // pozycjeLayoutControl
            // 
            this.pozycjeLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1041, 229, 692, 637);
            this.pozycjeLayoutControl.Size = new System.Drawing.Size(747, 553);
            this.pozycjeLayoutControl.Controls.SetChildIndex(this.pozycjeFakturyControl1, 0);
            // 
            // pozycjeFakturyControl1
            // 
            this.pozycjeFakturyControl1.Appearance.Font = new System.Drawing.Font("Ubuntu", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pozycjeFakturyControl1.Appearance.Options.UseFont = true;
            this.pozycjeFakturyControl1.Size = new System.Drawing.Size(715, 521);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Location = new System.Drawing.Point(3, 863);
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(826, 470, 650, 400);
            this.layoutControl1.Size = new System.Drawing.Size(749, 53);
            // 
            // kodyJpkInput
            // 
            this.kodyJpkInput.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kodyJpkInput.Appearance.Options.UseFont = true;
            this.kodyJpkInput.Location = new System.Drawing.Point(557, 35);
            this.kodyJpkInput.Size = new System.Drawing.Size(179, 34);
            // 
            // kategoria2Item
            // 
            this.kategoria2Item.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kategoria2Item.AppearanceDropDown.Options.UseFont = true;
            // 
            // repositoryItemLookUpEdit2
            // 
            this.repositoryItemLookUpEdit2.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.repositoryItemLookUpEdit2.AppearanceDropDown.Options.UseFont = true;
            this.repositoryItemLookUpEdit2.AutoHeight = false;
            this.repositoryItemLookUpEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit2.Name = "repositoryItemLookUpEdit2";
            // 
            // colOdliczenia
            // 
            this.colOdliczenia.Caption = "Odliczenia";
            this.colOdliczenia.ColumnEdit = this.odliczeniaItem;
            this.colOdliczenia.FieldName = "OdliczeniaID";
            this.colOdliczenia.Name = "colOdliczenia";
            this.colOdliczenia.Visible = true;
            this.colOdliczenia.VisibleIndex = 7;
            // 
            // colRodzaj
            // 
            this.colRodzaj.Caption = "Rodzaj";
            this.colRodzaj.ColumnEdit = this.rodzajItem;
            this.colRodzaj.FieldName = "RodzajID";
            this.colRodzaj.Name = "colRodzaj";
            this.colRodzaj.Visible = true;
            this.colRodzaj.VisibleIndex = 6;
            // 
            // colKategoria
            // 
            this.colKategoria.ColumnEdit = this.kategoriaItem;
            this.colKategoria.FieldName = "Kategoria";
            this.colKategoria.Name = "colKategoria";
            this.colKategoria.Visible = true;
            this.colKategoria.VisibleIndex = 0;
            // 
            // colKategoriaOpis
            // 
            this.colKategoriaOpis.Caption = "Opis";
            this.colKategoriaOpis.FieldName = "KategoriaOpis";
            this.colKategoriaOpis.Name = "colKategoriaOpis";
            this.colKategoriaOpis.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "KategoriaOpis", "RAZEM:")});
            this.colKategoriaOpis.Visible = true;
            this.colKategoriaOpis.VisibleIndex = 1;
            // 
            // colKolumna
            // 
            this.colKolumna.Caption = "Kolumna";
            this.colKolumna.ColumnEdit = this.kolumnaItem;
            this.colKolumna.FieldName = "KolumnaID";
            this.colKolumna.Name = "colKolumna";
            this.colKolumna.Visible = true;
            this.colKolumna.VisibleIndex = 8;
            // 
            // colOdwrotneObciazenie
            // 
            this.colOdwrotneObciazenie.FieldName = "OdwrotneObciazenie";
            this.colOdwrotneObciazenie.Name = "colOdwrotneObciazenie";
            // 
            // colKwotaNetto
            // 
            this.colKwotaNetto.ColumnEdit = this.cenaNettoItem;
            this.colKwotaNetto.FieldName = "Netto";
            this.colKwotaNetto.Name = "colKwotaNetto";
            this.colKwotaNetto.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Netto", "{0:n2}")});
            this.colKwotaNetto.Visible = true;
            this.colKwotaNetto.VisibleIndex = 2;
            // 
            // colKwotaVat
            // 
            this.colKwotaVat.ColumnEdit = this.cenaVatItem;
            this.colKwotaVat.FieldName = "VAT";
            this.colKwotaVat.Name = "colKwotaVat";
            this.colKwotaVat.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "VAT", "{0:n2}")});
            this.colKwotaVat.Visible = true;
            this.colKwotaVat.VisibleIndex = 4;
            // 
            // colKwotaBrutto
            // 
            this.colKwotaBrutto.ColumnEdit = this.cenaBruttoEdit;
            this.colKwotaBrutto.FieldName = "Brutto";
            this.colKwotaBrutto.Name = "colKwotaBrutto";
            this.colKwotaBrutto.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Brutto", "{0:n2}")});
            this.colKwotaBrutto.Visible = true;
            this.colKwotaBrutto.VisibleIndex = 5;
            // 
            // colStawkaVat
            // 
            this.colStawkaVat.Caption = "Stawka VAT";
            this.colStawkaVat.ColumnEdit = this.stawkaVatItem;
            this.colStawkaVat.FieldName = "IDStawkaVat";
            this.colStawkaVat.Name = "colStawkaVat";
            this.colStawkaVat.Visible = true;
            this.colStawkaVat.VisibleIndex = 3;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "gridColumn1";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // colKategoria2
            // 
            this.colKategoria2.Caption = "Kategoria 2";
            this.colKategoria2.ColumnEdit = this.kategoriaItem;
            this.colKategoria2.FieldName = "Kategoria2";
            this.colKategoria2.Name = "colKategoria2";
            // 
            // colKategoriaOpis2
            // 
            this.colKategoriaOpis2.Caption = "Opis 2";
            this.colKategoriaOpis2.FieldName = "KategoriaOpis2";
            this.colKategoriaOpis2.Name = "colKategoriaOpis2";
            // 
            // OptimaZakupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OptimaZakupControl";
            this.Size = new System.Drawing.Size(755, 919);
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stawkaVatItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaNettoItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaVatItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaBruttoEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rejestrEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.odliczeniaItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rodzajItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kolumnaItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaOpisEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kontrahentLayout)).EndInit();
            this.kontrahentLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pozycjaClassBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataWplywuItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataZakSprzedItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataWystawieniaItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.obowPodatItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prawoDoOdlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rodzajTransEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.walutaEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaPodpowiedzEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.basicTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeLayoutControl)).EndInit();
            this.pozycjeLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoria2Item)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
