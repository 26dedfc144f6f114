/*
 * Provides the purchase variant of the VAT register entry form. It adds a purchase type, a
 * deduction method and VAT and PIT special-case editors to the base insert control.
 * LoadDataSources fills the lookups. Scan data, stored records and counterparty defaults then set
 * the editors, and the change handlers rewrite the grid items bound to pozycjaVatBindingSource. On
 * save, OnNewDocument builds a RejestrVatInsertItem from the editors, validates it and creates it,
 * and for two registers also creates a linked sales entry. NewFaktura and OnSetScanSource write
 * and read the same editor values, so a change to one needs the matching change in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Fk.Insert;
using Fk.Insert.Classes;
using Fk.Insert.Creators;
using Meltalix.Lang;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using SpyService.Wrapper;

namespace Common.Scan.View.ViewControl.Insert
{
   public class InsertZakupControl : BaseInsertControl
   {
      /// <summary>
      /// Holds designer components; Dispose releases it only when it has been set.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private DevExpress.XtraLayout.LayoutControl layoutControl2;
      private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
      /// <summary>
      /// Lookup keyed by Wartosc. The selected row's Wartosc becomes the purchase type of the items
      /// it is copied into, both in the grid and in new or scanned items.
      /// </summary>
      private DevExpress.XtraEditors.LookUpEdit rodzajEdit;
      /// <summary>
      /// Three fixed items. The selected index, not the text, is cast to SposobOdliczenia and
      /// stored, so reordering the items changes the saved values.
      /// </summary>
      private DevExpress.XtraEditors.ComboBoxEdit odliczenieEdit;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
      /// <summary>
      /// Both special-case lookups are keyed by Wartosc; OnNewDocument unboxes their EditValue
      /// straight into the enums.
      /// </summary>
      private DevExpress.XtraEditors.LookUpEdit przypadekSzczEdit;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
      private DevExpress.XtraEditors.LookUpEdit przypadekSzczPitEdit;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

      #region Constructor

      /// <summary>
      /// The base constructor runs before InitializeComponent adds this control's editors to the
      /// inherited layout. Data sources are not loaded here; that happens in LoadDataSources.
      /// </summary>
      public InsertZakupControl(FkViewParams p) : base(p)
      {
         InitializeComponent();
      }

      #endregion

      #region Methods

      /// <summary>
      /// Returns true as soon as the purchase entry is created, whatever happens to the linked
      /// sales entry. It returns false when validation or the purchase save fails.
      /// </summary>
      protected override bool OnNewDocument(EwidencjaItem ewidencja)
      {
         // A missing purchase type ends the save with an exception rather than a false return.
         if (rodzajEdit.EditValue == null)
            throw new Exception(MainLang.select_type_transaction);

         // The creator keeps Error and ErrorSource from its last failed Create, and the error
         // branches at the end read them.
         var insertFk = new RejestrVatInsertCretor(Insert, Context);
         // RokVat and MiesiacVat come from Convert.ToInt32 on the editors' text, so text that is
         // not a whole number throws here before DocumentValid runs. An empty deduction combo
         // gives SelectedIndex -1, which is cast as it is.
         var rvInsert = new RejestrVatInsertItem()
         {
            EwidencjaID = ewidencja.ID,
            TypRejestru = Common.Enums.TypRejestru.Zakupu,
            NumerDokumentu = fvatNrEdit.Text,
            Opis = opisEdit.Text,
            Uwagi = uwagiEdit.Text,
            DataWystawienia = dataWystawieniaEdit.DateTime,
            Podmiot = GetKontrahent(),
            Kategoria = kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass,
            OdliczajVatPoZaplaceniu = odliczajPoZaplaceniuEdit.Checked,
            DataOtrzymania = dataOtrzymaniaEdit.DateTime,
            RokVat = Convert.ToInt32(rokRozlEdit.Text),
            MiesiacVat = Convert.ToInt32(miesiacRozlEdit.Text),
            DataZakDostawy = dataZakupuEdit.DateTime,
            Termin = terminEdit.DateTime,
            TerminCheck = terminCheck.Checked,
            NiePodlegaKsiegowaniu = niePodlegaKsiegowaniuCheck.Checked,
            Rodzaj = rodzajEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass,
            SposobOdliczenia = (SposobOdliczenia)odliczenieEdit.SelectedIndex,
            PrzypadekSzczegolny = (Fk.Insert.PrzypadekSzczegolny)przypadekSzczEdit.EditValue,
            PrzypadekSzczegolnyPit = (Fk.Insert.PrzypadekSzczegolnyPit)przypadekSzczPitEdit.EditValue,
            Waluta = new ValueItem(walutaEdit.Text, walutaEdit.Text),
            VatRozliczanyPrzezUslugobiorce = vatRozlPrzezUslugobiorceCheck.Checked,
            TransakcjaVat = ewidencja.TransakcjaVat,
            Pozycje = pozycjaVatBindingSource.List.Cast<PozycjaVat>().ToList(),
            KodyJpkVat = kodyJpkInput.SelectedKodyJpk,
            OznaczenieDokumentu = oznaczenieLookUpEdit.EditValue?.ToString()
         };

         if (!DocumentValid(rvInsert))
            return false;

         // The payment date is set only when deduction after payment is checked, and this happens
         // after validation, so DocumentValid never sees it.
         if (odliczajPoZaplaceniuEdit.Checked)
         {
            rvInsert.DataZaplaty = dataZaplatyEdit.DateTime;
         }

         // Runs on the finished item after validation and after the payment date is set, just
         // before it is saved.
         KorektaVoid(rvInsert);

         if (insertFk.Create(rvInsert))
         {
            // The base fields id_wpis and data_faktury are set only after a successful save, and
            // id_wpis is reused below as one end of the links.
            id_wpis = rvInsert.ID.ToString();
            data_faktury = dataWystawieniaEdit.DateTime;

            // Purchase registers 13 and 6 also get a linked sales entry in sales registers 9 and
            // 7; any other register ID saves only the purchase entry.
            var ewPowiazane = new Dictionary<int, int>() { { 13, 9 }, { 6, 7 } };
            if (ewPowiazane.ContainsKey(ewidencja.ID))
            {
               // The sales entry starts as a clone of the saved purchase entry, so number, dates,
               // counterparty and items match; only the register, transaction, type, payment date
               // and purchase type are overridden below.
               var rvInsert2 = (RejestrVatInsertItem)rvInsert.Clone();
               // Throws if the paired sales register is absent from the program's sales registers,
               // after the purchase entry has already been saved.
               var ew = ((InsertClass)program).EwidencjeSprzedaz.FirstOrDefault(q => q.ID == ewPowiazane[ewidencja.ID])
                          ?? throw new Exception(MainLang.error_no_get_sales_retrieve);
               // Register ID and transaction type both come from the matched sales register, so
               // the clone cannot keep the purchase register's transaction.
               rvInsert2.EwidencjaID = ew.ID;
               rvInsert2.TransakcjaVat = ew.TransakcjaVat;
               rvInsert2.TypRejestru = Common.Enums.TypRejestru.Sprzedaz;
               rvInsert2.DataZaplaty = null;
               rvInsert2.Rodzaj = null;
               // Sales items carry no purchase type, so every item's type ID is reset to 0.
               rvInsert2.Pozycje.ForEach(x => x.RodzajID = 0);

               // The links are written only when the sales entry was created; otherwise its
               // error is shown.
               if (insertFk.Create(rvInsert2))
               {
                  // The sales entry's ID is read after Create, which fills it in the same way it
                  // did for the purchase entry.
                  var idWpis2 = rvInsert2.ID.ToString();
                  // The link is added in both directions, purchase to sales and sales to purchase.
                  insertFk.DodajPowiazania(id_wpis, idWpis2);
                  insertFk.DodajPowiazania(idWpis2, id_wpis);
               }
               else
                  CommonDialogs.MessageBoxError(insertFk.Error);
            }

            // A failed sales entry still ends here with true; the user sees only its error
            // message.
            return true;
         }
         else if (string.IsNullOrEmpty(insertFk.ErrorSource))
            CommonDialogs.MessageBoxError(insertFk.Error);
         else
            CommonDialogs.MessageBoxError(new Exception(insertFk.ErrorSource), insertFk.Error);

         return false;
      }

      /// <summary>
      /// Each field is applied only when the scan data holds it. A missing value leaves the editor
      /// as it is, except the deduction combo, which falls back to index 0. Setting rodzajEdit and
      /// przypadekSzczEdit here raises their change handlers, so the grid items are rewritten as
      /// well.
      /// </summary>
      protected override void OnSetScanSource(MeltalixOCR.DaneFaktury.Faktura f)
      {
         if (f.RodzajId != null)
            rodzajEdit.EditValue = Convert.ToInt32(f.RodzajId);

         // The deduction method is set by its text here, but NewFaktura stores the combo index, so
         // the stored value must read as one of the combo item texts to be selected.
         if (f.Odliczenia != null)
            odliczenieEdit.Text = f.Odliczenia.ToString();
         else
            odliczenieEdit.SelectedIndex = 0;

         if (f.PrzypadekSzczegolny != null)
            przypadekSzczEdit.EditValue = Convert.ToInt32(f.PrzypadekSzczegolny);

         // The PIT special case has no field of its own in the scan data; it is stored in Items
         // under the editor's Name, which NewFaktura writes the same way.
         var pitItem = f.Items.FirstOrDefault(q => q.Name == przypadekSzczPitEdit.Name);
         if (pitItem != null)
            przypadekSzczPitEdit.EditValue = (int)pitItem.Item;
      }

      /// <summary>
      /// A scanned item takes the form's purchase type only when a row is selected; otherwise its
      /// RodzajID is left untouched.
      /// </summary>
      protected override void OnSetScanSourcePoz(PozycjaVat poz)
      {
         var row = rodzajEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass;
         if (row != null)
            poz.RodzajID = row.Wartosc;
      }

      /// <summary>
      /// Same rule as for scanned items: a newly added grid item copies the selected purchase type,
      /// if any.
      /// </summary>
      protected override void OnAddPozycje(PozycjaVat p)
      {
         var rodzaj = rodzajEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass;
         if (rodzaj != null)
            p.RodzajID = rodzaj.Wartosc;
      }

      /// <summary>
      /// The base sources are loaded first; this method then points the shared editors at the
      /// purchase lists.
      /// </summary>
      public override void LoadDataSources()
      {
         base.LoadDataSources();

         ewidencjaEdit.Properties.DataSource = Insert.EwidencjeZakup;
         ewidencjaEdit.Properties.ForceInitialize();
         // Purchase register 2 is preselected; ForceInitialize loads the data source first so that
         // the value resolves to a row.
         ewidencjaEdit.EditValue = 2;

         // Gives the grid's item-type column the purchase item types instead of the sales ones.
         SetRodzajItemSource(Insert.RodzajPozycjeZakup);

         // No value is preselected here, so the purchase type stays empty until the user, the scan
         // or the counterparty sets one. OnCheckForm and OnNewDocument then reject the entry.
         rodzajEdit.Properties.DataSource = Insert.Rodzaj;
         rodzajEdit.Properties.ForceInitialize();

         przypadekSzczEdit.Properties.DataSource = Insert.PrzypadkiSzczegiolne;
         przypadekSzczEdit.Properties.ForceInitialize();
         // 0 selects the "none" special case in both lookups; it must exist as a Wartosc in their
         // data sources.
         przypadekSzczEdit.EditValue = 0;

         przypadekSzczPitEdit.Properties.DataSource = Insert.PrzypadkiSzczegolnePit;
         przypadekSzczPitEdit.Properties.ForceInitialize();
         przypadekSzczPitEdit.EditValue = 0;

         // The JPK code list joins two groups, sales/WNT/import and purchase/WNT/import, both
         // taken for the purchase register type.
         var kodyJpk = Insert.GetKodyJpkByType(
            Common.Enums.JpkKodRodzaj.Sprzedaz_WNT_Import,
            Common.Enums.TypRejestru.Zakupu);
         // The purchase group is appended after the sales group, so the list order follows that.
         kodyJpk.AddRange(
            Insert.GetKodyJpkByType(
               Common.Enums.JpkKodRodzaj.Zakup_WNT_Import,
               Common.Enums.TypRejestru.Zakupu));
         kodyJpkInput.SetKodyJpkSource(kodyJpk);

         oznaczenieLookUpEdit.Properties.DataSource = 
            Insert.GetKodyJpkByType(
               Common.Enums.JpkKodRodzaj.Oznaczenie,
               Common.Enums.TypRejestru.Zakupu);
      }

      /// <summary>
      /// Loads the purchase-only fields from a stored register record. The deduction method changes
      /// only when the record has one, and the special case takes ev_MalyPojazd as it is.
      /// </summary>
      protected override void OnGetDataFromFK(Fk.Insert.DB.V180.vat__EwidVAT rVat)
      {
         // ev_RodzajZakupu.Value throws when the stored record has no purchase type.
         rodzajEdit.EditValue = rVat.ev_RodzajZakupu.Value;
         if (rVat.ev_SposobOdliczania.HasValue)
            odliczenieEdit.SelectedIndex = rVat.ev_SposobOdliczania.Value;

         przypadekSzczEdit.EditValue = rVat.ev_MalyPojazd;
      }

      /// <summary>
      /// Appends to the shared message and clears the flag, so results from other checks are kept.
      /// </summary>
      protected override void OnCheckForm(ref string msg, ref bool check)
      {
         // This check reads the displayed text, so it fails when no row is selected.
         if (string.IsNullOrEmpty(rodzajEdit.Text))
         {
            msg += MainLang.select_type_transaction;
            check = false;
         }
      }

      /// <summary>
      /// Changing the purchase type overwrites every item's RodzajID, including types edited by
      /// hand. Setting it back to 0 unlocks the column but does not restore them.
      /// </summary>
      private void RodzajEdit_EditValueChanged(object sender, EventArgs e)
      {
         var rodzaj = rodzajEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass;
         if (rodzaj == null)
            return;

         // Purchase type 0 lets each item keep its own type; any other value locks the grid column
         // and copies the value into every item.
         if (rodzaj.Wartosc == 0)
         {
            SetRodzajColumnReadOnly(false);
         }
         else
         {
            SetRodzajColumnReadOnly(true);
            foreach (PozycjaVat p in pozycjaVatBindingSource.List)
            {
               p.RodzajID = rodzaj.Wartosc;
            }
         }
         // The items are changed directly in the list, so the view is refreshed to show the new
         // values.
         pozycjeView.RefreshData();
      }

      private void PrzypadekSzczEdit_EditValueChanged(object sender, EventArgs e)
      {
         var row = przypadekSzczEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass;
         if (row == null)
            return;

         // Each special VAT case rewrites the grid items as soon as it is picked, so changing it
         // again repeats the rewrite on the already changed items.
         switch ((Fk.Insert.PrzypadekSzczegolny)row.Wartosc)
         {
            case Fk.Insert.PrzypadekSzczegolny.MaleTransportowe:
            case Fk.Insert.PrzypadekSzczegolny.OsobowoJadalne:
               // For these two cases the first item at rate 8 and then the first at rate 23 are
               // each focused and split, skipping any rate that is not present.
               var lstStawki = new List<string>();
               lstStawki.Add("8");
               lstStawki.Add("23");
               foreach (var s in lstStawki)
               {
                  // A negative result means no item has that rate. For example, items at rates 23
                  // and 5 skip 8 and split only the item at 23.
                  var index = GetRowFromDataSourceByStawka(s);
                  if (index >= 0)
                  {
                     pozycjeView.FocusedRowHandle = index;
                     DividePozycja();
                  }
               }
               break;
            case Fk.Insert.PrzypadekSzczegolny.Wyposazone100_Z_OPodatkowanie:
               // An existing NPO item means this case was already applied, so nothing is added and
               // the deduction method is left as it is.
               var hasNpoStawka = GetRowFromDataSourceByStawka("NPO") > -1;
               if (hasNpoStawka)
                  return;

               AddPozycja();
               // Reads the last grid row, the item AddPozycja has just added.
               var poz = pozycjeView.GetRow(pozycjeView.RowCount - 1) as PozycjaVat;
               // The NPO rate is matched by its name in upper case; if no rate has that name, the
               // new item keeps its default rate.
               var npoStawka = Insert.NazwyStawekVat.FirstOrDefault(p => p.Nazwa.ToUpper() == "NPO");
               if (npoStawka != null)
                  poz.IDStawkaVat = npoStawka.ID;

               // Index 2 is "bez odliczenia" in the deduction combo.
               odliczenieEdit.SelectedIndex = 2;
               break;
            case Fk.Insert.PrzypadekSzczegolny.Wyposazone60_Z_OPodatkowanie:
               // Only the first item at rate 23 is split, passing 60; without such an item nothing
               // changes.
               var index2 = GetRowFromDataSourceByStawka("23");
               if (index2 < 0)
                  return;

               pozycjeView.FocusedRowHandle = index2;
               DividePozycja(60);
               break;
         }
      }

      #endregion      
      #region Layout

      /// <summary>
      /// Adds this control's layout group to the read-only set, so the four purchase editors lock
      /// together with the base fields.
      /// </summary>
      public override void SetReadOnly()
      {
         base.SetReadOnly();
         SetReadOnly2(new DevExpress.XtraLayout.LayoutControlGroup[]
         {
            layoutControlGroup5
         });
      }

      /// <summary>
      /// Purchase entries take no action when this base value changes.
      /// </summary>
      protected override void OnData1Changed()
      {
      }

      /// <summary>
      /// Likewise no action on this change.
      /// </summary>
      protected override void OnData2Changed()
      {
      }

      /// <summary>
      /// Adds the purchase type, deduction index and VAT special case to the base scan data only
      /// when they are set. The PIT case goes into Items under the editor's Name.
      /// </summary>
      protected override MeltalixOCR.DaneFaktury.Faktura NewFaktura()
      {
         var faktura = base.NewFaktura();

         var rodzaj = rodzajEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass;
         if (rodzaj != null)
            faktura.RodzajId = rodzaj.Wartosc;

         // The combo index is stored here, not its text.
         faktura.Odliczenia = odliczenieEdit.SelectedIndex;

         var przypadekSzczeg = przypadekSzczEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass;
         if (przypadekSzczeg != null)
            faktura.PrzypadekSzczegolny = przypadekSzczeg.Wartosc;

         var przypadekSzczegPit = przypadekSzczPitEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass;
         if (przypadekSzczegPit != null)
            faktura.Items.Add(new MeltalixOCR.DaneFaktury.ValuesItems()
            {
               Name = przypadekSzczPitEdit.Name,
               Item = przypadekSzczegPit.Wartosc
            });

         return faktura;
      }

      /// <summary>
      /// Base handling runs first. Each value set here raises the editor's change handler, so a
      /// counterparty's purchase type or VAT special case also rewrites the grid items.
      /// </summary>
      protected override void OnKontrahentChange(KontrahentDaneInsert di)
      {
         base.OnKontrahentChange(di);

         // Counterparty defaults override only the fields that have a value; the others keep their
         // current selection.
         if (di.Odliczenie.HasValue)
            odliczenieEdit.SelectedIndex = di.Odliczenie.Value;

         if (di.PrzypadekSzczegVAT.HasValue)
            przypadekSzczEdit.EditValue = di.PrzypadekSzczegVAT.Value;

         if (di.Rodzaj.HasValue)
            rodzajEdit.EditValue = di.Rodzaj.Value;
      }

      #endregion

      #region Designer generated code

      /// <summary> 
      /// Wyczyść wszystkie używane zasoby.
      /// </summary>
      /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
      protected override void Dispose(bool disposing)
      {
         // Disposes designer components only on an explicit dispose, then lets the base release
         // its own resources.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary> 
      /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
      /// jej zawartości w edytorze kodu.
      /// </summary>
      private void InitializeComponent()
      {
         DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertZakupControl));
         layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
         przypadekSzczPitEdit = new DevExpress.XtraEditors.LookUpEdit();
         przypadekSzczEdit = new DevExpress.XtraEditors.LookUpEdit();
         odliczenieEdit = new DevExpress.XtraEditors.ComboBoxEdit();
         rodzajEdit = new DevExpress.XtraEditors.LookUpEdit();
         layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
         layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
         layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
         layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
         layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
         ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
         layoutControl1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(pozycjeGroupControl)).BeginInit();
         pozycjeGroupControl.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(pozycjeGrid)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(pozycjeView)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(currencyItem)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(stawkaVatItem)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(rodzajItem)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(daneGroupControl)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(panelControl1)).BeginInit();
         panelControl1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(niePodlegaKsiegowaniuCheck.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(opisEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(fvatNrEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(nrRejEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(kategoriaEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(ewidencjaEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataOtrzymaniaEdit.Properties.CalendarTimeProperties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataOtrzymaniaEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataWystawieniaEdit.Properties.CalendarTimeProperties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataWystawieniaEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataZakupuEdit.Properties.CalendarTimeProperties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataZakupuEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(odliczajPoZaplaceniuEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(miesiacRozlEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(rokRozlEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataZaplatyEdit.Properties.CalendarTimeProperties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataZaplatyEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(terminEdit.Properties.CalendarTimeProperties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(terminEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(terminCheck.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dniEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(pozycjaVatBindingSource)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(panelControl3)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(uwagiEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataKursyEdit.Properties.CalendarTimeProperties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataKursyEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(walutaEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem32)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(vatRozlPrzezUslugobiorceCheck.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(PozycjeVat)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(oznaczenieLookUpEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(xtraTabControl2)).BeginInit();
         xtraTabControl2.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(dataDekretacjiEdit.Properties.CalendarTimeProperties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(dataDekretacjiEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(transakcjaVatEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControl2)).BeginInit();
         layoutControl2.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(przypadekSzczPitEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(przypadekSzczEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(odliczenieEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(rodzajEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlGroup5)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
         SuspendLayout();
         // 
         // layoutControl1
         // 
         layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2395, 227, 789, 566);
         layoutControl1.Size = new System.Drawing.Size(733, 833);
         layoutControl1.Controls.SetChildIndex(xtraTabControl2, 0);
         layoutControl1.Controls.SetChildIndex(daneGroupControl, 0);
         // 
         // layoutControlGroup1
         // 
         layoutControlGroup1.Size = new System.Drawing.Size(733, 833);
         // 
         // pozycjeGroupControl
         // 
         pozycjeGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
         pozycjeGroupControl.AppearanceCaption.Options.UseFont = true;
         pozycjeGroupControl.CaptionImageOptions.Image = (System.Drawing.Image)resources.GetObject("pozycjeGroupControl.CaptionImageOptions.Image");
         pozycjeGroupControl.Size = new System.Drawing.Size(717, 240);
         // 
         // pozycjeGrid
         // 
         gridLevelNode1.RelationName = "PozycjeWaluta";
         pozycjeGrid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1 });
         pozycjeGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { currencyItem, stawkaVatItem, rodzajItem });
         pozycjeGrid.Size = new System.Drawing.Size(713, 209);
         // 
         // pozycjeView
         // 
         pozycjeView.Appearance.FooterPanel.Font = new System.Drawing.Font("Ubuntu", 12F);
         pozycjeView.Appearance.FooterPanel.Options.UseFont = true;
         pozycjeView.Appearance.HeaderPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         pozycjeView.Appearance.HeaderPanel.Options.UseFont = true;
         pozycjeView.Appearance.Row.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
         pozycjeView.Appearance.Row.Options.UseFont = true;
         pozycjeView.OptionsDetail.DetailMode = DevExpress.XtraGrid.Views.Grid.DetailMode.Embedded;
         pozycjeView.OptionsDetail.EnableMasterViewMode = false;
         pozycjeView.OptionsView.ShowFooter = true;
         pozycjeView.OptionsView.ShowGroupPanel = false;
         // 
         // currencyItem
         // 
         currencyItem.Mask.EditMask = "f2";
         currencyItem.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
         currencyItem.Mask.UseMaskAsDisplayFormat = true;
         // 
         // stawkaVatItem
         // 
         stawkaVatItem.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
         stawkaVatItem.Appearance.Options.UseFont = true;
         stawkaVatItem.Appearance.Options.UseTextOptions = true;
         stawkaVatItem.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
         stawkaVatItem.AppearanceDropDown.Font = new System.Drawing.Font("Tahoma", 12F);
         stawkaVatItem.AppearanceDropDown.Options.UseFont = true;
         stawkaVatItem.AppearanceDropDown.Options.UseTextOptions = true;
         stawkaVatItem.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
         // 
         // rodzajItem
         // 
         rodzajItem.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         rodzajItem.Appearance.Options.UseFont = true;
         rodzajItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
         rodzajItem.AppearanceDropDown.Options.UseFont = true;
         // 
         // daneGroupControl
         // 
         daneGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         daneGroupControl.AppearanceCaption.Options.UseFont = true;
         daneGroupControl.CaptionImageOptions.Image = (System.Drawing.Image)resources.GetObject("daneGroupControl.CaptionImageOptions.Image");
         daneGroupControl.Size = new System.Drawing.Size(725, 267);
         // 
         // panelControl1
         // 
         panelControl1.Controls.Add(layoutControl2);
         panelControl1.Location = new System.Drawing.Point(5, 157);
         panelControl1.Size = new System.Drawing.Size(694, 102);
         // 
         // niePodlegaKsiegowaniuCheck
         // 
         niePodlegaKsiegowaniuCheck.Location = new System.Drawing.Point(501, 42);
         niePodlegaKsiegowaniuCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         niePodlegaKsiegowaniuCheck.Properties.Appearance.Options.UseFont = true;
         niePodlegaKsiegowaniuCheck.Size = new System.Drawing.Size(218, 22);
         // 
         // opisEdit
         // 
         opisEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
         opisEdit.Properties.Appearance.Options.UseFont = true;
         opisEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Tahoma", 12F);
         opisEdit.Properties.AppearanceDropDown.Options.UseFont = true;
         opisEdit.Size = new System.Drawing.Size(413, 32);
         // 
         // fvatNrEdit
         // 
         fvatNrEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         fvatNrEdit.Properties.Appearance.Options.UseFont = true;
         fvatNrEdit.Size = new System.Drawing.Size(312, 32);
         // 
         // nrRejEdit
         // 
         nrRejEdit.Location = new System.Drawing.Point(572, 5);
         nrRejEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         nrRejEdit.Properties.Appearance.Options.UseFont = true;
         nrRejEdit.Size = new System.Drawing.Size(127, 32);
         // 
         // kategoriaEdit
         // 
         kategoriaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         kategoriaEdit.Properties.Appearance.Options.UseFont = true;
         kategoriaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
         kategoriaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
         kategoriaEdit.Size = new System.Drawing.Size(175, 32);
         // 
         // ewidencjaEdit
         // 
         ewidencjaEdit.Location = new System.Drawing.Point(319, 43);
         ewidencjaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         ewidencjaEdit.Properties.Appearance.Options.UseFont = true;
         ewidencjaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
         ewidencjaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
         ewidencjaEdit.Size = new System.Drawing.Size(203, 32);
         // 
         // dataOtrzymaniaEdit
         // 
         dataOtrzymaniaEdit.EditValue = null;
         dataOtrzymaniaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         dataOtrzymaniaEdit.Properties.Appearance.Options.UseFont = true;
         dataOtrzymaniaEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
         dataOtrzymaniaEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
         dataOtrzymaniaEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
         dataOtrzymaniaEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
         dataOtrzymaniaEdit.Size = new System.Drawing.Size(138, 32);
         // 
         // dataWystawieniaEdit
         // 
         dataWystawieniaEdit.EditValue = null;
         dataWystawieniaEdit.Location = new System.Drawing.Point(362, 3);
         dataWystawieniaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         dataWystawieniaEdit.Properties.Appearance.Options.UseFont = true;
         dataWystawieniaEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
         dataWystawieniaEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
         dataWystawieniaEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
         dataWystawieniaEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
         dataWystawieniaEdit.Size = new System.Drawing.Size(141, 32);
         // 
         // dataZakupuEdit
         // 
         dataZakupuEdit.EditValue = null;
         dataZakupuEdit.Location = new System.Drawing.Point(587, 3);
         dataZakupuEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         dataZakupuEdit.Properties.Appearance.Options.UseFont = true;
         dataZakupuEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
         dataZakupuEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
         dataZakupuEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
         dataZakupuEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
         dataZakupuEdit.Size = new System.Drawing.Size(131, 32);
         // 
         // odliczajPoZaplaceniuEdit
         // 
         odliczajPoZaplaceniuEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
         odliczajPoZaplaceniuEdit.Properties.Appearance.Options.UseFont = true;
         // 
         // miesiacRozlEdit
         // 
         miesiacRozlEdit.Location = new System.Drawing.Point(545, 37);
         miesiacRozlEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         miesiacRozlEdit.Properties.Appearance.Options.UseFont = true;
         miesiacRozlEdit.Properties.MaskSettings.Set("mask", "N00");
         miesiacRozlEdit.Size = new System.Drawing.Size(93, 32);
         // 
         // rokRozlEdit
         // 
         rokRozlEdit.Location = new System.Drawing.Point(640, 37);
         rokRozlEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         rokRozlEdit.Properties.Appearance.Options.UseFont = true;
         rokRozlEdit.Properties.MaskSettings.Set("mask", "f0");
         rokRozlEdit.Properties.MaskSettings.Set("showPlaceholders", false);
         rokRozlEdit.Size = new System.Drawing.Size(78, 32);
         // 
         // dataZaplatyEdit
         // 
         dataZaplatyEdit.EditValue = null;
         dataZaplatyEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         dataZaplatyEdit.Properties.Appearance.Options.UseFont = true;
         dataZaplatyEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
         dataZaplatyEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
         dataZaplatyEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
         dataZaplatyEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
         dataZaplatyEdit.Size = new System.Drawing.Size(118, 32);
         // 
         // terminEdit
         // 
         terminEdit.EditValue = null;
         terminEdit.Location = new System.Drawing.Point(214, 74);
         terminEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         terminEdit.Properties.Appearance.Options.UseFont = true;
         terminEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
         terminEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
         terminEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
         terminEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
         terminEdit.Size = new System.Drawing.Size(117, 32);
         // 
         // terminCheck
         // 
         terminCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         terminCheck.Properties.Appearance.Options.UseFont = true;
         terminCheck.Size = new System.Drawing.Size(85, 22);
         // 
         // dniEdit
         // 
         dniEdit.Location = new System.Drawing.Point(90, 74);
         dniEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         dniEdit.Properties.Appearance.Options.UseFont = true;
         dniEdit.Properties.MaskSettings.Set("mask", "f0");
         dniEdit.Size = new System.Drawing.Size(85, 32);
         // 
         // panelControl3
         // 
         panelControl3.Location = new System.Drawing.Point(16, 494);
         panelControl3.Size = new System.Drawing.Size(701, 323);
         // 
         // uwagiEdit
         // 
         uwagiEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
         uwagiEdit.Properties.Appearance.Options.UseFont = true;
         uwagiEdit.Size = new System.Drawing.Size(636, 192);
         // 
         // kursLabel
         // 
         kursLabel.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         kursLabel.Appearance.Options.UseFont = true;
         kursLabel.Appearance.Options.UseTextOptions = true;
         kursLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
         kursLabel.Location = new System.Drawing.Point(601, 88);
         kursLabel.Size = new System.Drawing.Size(98, 17);
         // 
         // dataKursyEdit
         // 
         dataKursyEdit.EditValue = null;
         dataKursyEdit.Location = new System.Drawing.Point(583, 43);
         dataKursyEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         dataKursyEdit.Properties.Appearance.Options.UseFont = true;
         dataKursyEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
         dataKursyEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
         dataKursyEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
         dataKursyEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
         dataKursyEdit.Size = new System.Drawing.Size(116, 32);
         // 
         // walutaEdit
         // 
         walutaEdit.Location = new System.Drawing.Point(452, 5);
         walutaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         walutaEdit.Properties.Appearance.Options.UseFont = true;
         walutaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
         walutaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
         walutaEdit.Size = new System.Drawing.Size(73, 32);
         // 
         // layoutControlItem32
         // 
         layoutControlItem32.Location = new System.Drawing.Point(0, 114);
         layoutControlItem32.Size = new System.Drawing.Size(234, 38);
         // 
         // vatRozlPrzezUslugobiorceCheck
         // 
         vatRozlPrzezUslugobiorceCheck.Location = new System.Drawing.Point(5, 124);
         vatRozlPrzezUslugobiorceCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         vatRozlPrzezUslugobiorceCheck.Properties.Appearance.Options.UseFont = true;
         vatRozlPrzezUslugobiorceCheck.Size = new System.Drawing.Size(228, 22);
         // 
         // kontrahentInput
         // 
         kontrahentInput.Appearance.Font = new System.Drawing.Font("Ubuntu", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
         kontrahentInput.Appearance.Options.UseFont = true;
         kontrahentInput.Size = new System.Drawing.Size(635, 35);
         // 
         // kodyJpkInput
         // 
         kodyJpkInput.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         kodyJpkInput.Appearance.Options.UseFont = true;
         kodyJpkInput.Location = new System.Drawing.Point(309, 78);
         kodyJpkInput.Size = new System.Drawing.Size(289, 38);
         // 
         // PozycjeVat
         // 
         PozycjeVat.Size = new System.Drawing.Size(723, 290);
         // 
         // oznaczenieLookUpEdit
         // 
         oznaczenieLookUpEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         oznaczenieLookUpEdit.Properties.Appearance.Options.UseFont = true;
         oznaczenieLookUpEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
         oznaczenieLookUpEdit.Properties.AppearanceDropDown.Options.UseFont = true;
         oznaczenieLookUpEdit.Properties.AppearanceDropDownHeader.Font = new System.Drawing.Font("Nunito", 9.75F);
         oznaczenieLookUpEdit.Properties.AppearanceDropDownHeader.Options.UseFont = true;
         oznaczenieLookUpEdit.Size = new System.Drawing.Size(102, 32);
         // 
         // xtraTabControl2
         // 
         xtraTabControl2.Location = new System.Drawing.Point(4, 537);
         xtraTabControl2.Size = new System.Drawing.Size(725, 292);
         // 
         // xtraTabPage2
         // 
         xtraTabPage2.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("xtraTabPage2.ImageOptions.Image");
         // 
         // dataDekretacjiEdit
         // 
         dataDekretacjiEdit.EditValue = null;
         dataDekretacjiEdit.Location = new System.Drawing.Point(428, 74);
         dataDekretacjiEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
         dataDekretacjiEdit.Properties.Appearance.Options.UseFont = true;
         dataDekretacjiEdit.Size = new System.Drawing.Size(123, 32);
         // 
         // transakcjaVatEdit
         // 
         transakcjaVatEdit.Location = new System.Drawing.Point(377, 119);
         transakcjaVatEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         transakcjaVatEdit.Properties.Appearance.Options.UseFont = true;
         transakcjaVatEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
         transakcjaVatEdit.Properties.AppearanceDropDown.Options.UseFont = true;
         transakcjaVatEdit.Size = new System.Drawing.Size(322, 32);
         // 
         // layoutControl2
         // 
         layoutControl2.AutoScroll = false;
         layoutControl2.Controls.Add(przypadekSzczPitEdit);
         layoutControl2.Controls.Add(przypadekSzczEdit);
         layoutControl2.Controls.Add(odliczenieEdit);
         layoutControl2.Controls.Add(rodzajEdit);
         layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
         layoutControl2.Location = new System.Drawing.Point(0, 0);
         layoutControl2.Margin = new System.Windows.Forms.Padding(0);
         layoutControl2.Name = "layoutControl2";
         layoutControl2.Root = layoutControlGroup5;
         layoutControl2.Size = new System.Drawing.Size(694, 102);
         layoutControl2.TabIndex = 0;
         layoutControl2.Text = "layoutControl2";
         // 
         // przypadekSzczPitEdit
         // 
         przypadekSzczPitEdit.Location = new System.Drawing.Point(180, 69);
         przypadekSzczPitEdit.Name = "przypadekSzczPitEdit";
         przypadekSzczPitEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         przypadekSzczPitEdit.Properties.Appearance.Options.UseFont = true;
         przypadekSzczPitEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
         przypadekSzczPitEdit.Properties.AppearanceDropDown.Options.UseFont = true;
         przypadekSzczPitEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
         przypadekSzczPitEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa") });
         przypadekSzczPitEdit.Properties.DisplayMember = "Nazwa";
         przypadekSzczPitEdit.Properties.ImmediatePopup = true;
         przypadekSzczPitEdit.Properties.NullText = "[Przypadek szczególny PIT...]";
         przypadekSzczPitEdit.Properties.ShowFooter = false;
         przypadekSzczPitEdit.Properties.ShowHeader = false;
         przypadekSzczPitEdit.Properties.ValueMember = "Wartosc";
         przypadekSzczPitEdit.Size = new System.Drawing.Size(513, 32);
         przypadekSzczPitEdit.StyleController = layoutControl2;
         przypadekSzczPitEdit.TabIndex = 7;
         // 
         // przypadekSzczEdit
         // 
         przypadekSzczEdit.Location = new System.Drawing.Point(180, 35);
         przypadekSzczEdit.Name = "przypadekSzczEdit";
         przypadekSzczEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         przypadekSzczEdit.Properties.Appearance.Options.UseFont = true;
         przypadekSzczEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
         przypadekSzczEdit.Properties.AppearanceDropDown.Options.UseFont = true;
         przypadekSzczEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
         przypadekSzczEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa") });
         przypadekSzczEdit.Properties.DisplayMember = "Nazwa";
         przypadekSzczEdit.Properties.ImmediatePopup = true;
         przypadekSzczEdit.Properties.NullText = "[Przypadek szczególny VAT...]";
         przypadekSzczEdit.Properties.ShowFooter = false;
         przypadekSzczEdit.Properties.ShowHeader = false;
         przypadekSzczEdit.Properties.ValueMember = "Wartosc";
         przypadekSzczEdit.Size = new System.Drawing.Size(513, 32);
         przypadekSzczEdit.StyleController = layoutControl2;
         przypadekSzczEdit.TabIndex = 6;
         przypadekSzczEdit.EditValueChanged += new System.EventHandler(PrzypadekSzczEdit_EditValueChanged);
         // 
         // odliczenieEdit
         // 
         odliczenieEdit.EditValue = "całkowite";
         odliczenieEdit.Location = new System.Drawing.Point(515, 1);
         odliczenieEdit.Name = "odliczenieEdit";
         odliczenieEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         odliczenieEdit.Properties.Appearance.Options.UseFont = true;
         odliczenieEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
         odliczenieEdit.Properties.AppearanceDropDown.Options.UseFont = true;
         odliczenieEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
         odliczenieEdit.Properties.Items.AddRange(new object[] { "całkowite", "proporcjonalne", "bez odliczenia" });
         odliczenieEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
         odliczenieEdit.Size = new System.Drawing.Size(178, 32);
         odliczenieEdit.StyleController = layoutControl2;
         odliczenieEdit.TabIndex = 5;
         // 
         // rodzajEdit
         // 
         rodzajEdit.Location = new System.Drawing.Point(180, 1);
         rodzajEdit.Name = "rodzajEdit";
         rodzajEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
         rodzajEdit.Properties.Appearance.Options.UseFont = true;
         rodzajEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
         rodzajEdit.Properties.AppearanceDropDown.Options.UseFont = true;
         rodzajEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
         rodzajEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa") });
         rodzajEdit.Properties.DisplayMember = "Nazwa";
         rodzajEdit.Properties.ImmediatePopup = true;
         rodzajEdit.Properties.NullText = "[Wybierz rodzaj]";
         rodzajEdit.Properties.ShowFooter = false;
         rodzajEdit.Properties.ShowHeader = false;
         rodzajEdit.Properties.ValueMember = "Wartosc";
         rodzajEdit.Size = new System.Drawing.Size(264, 32);
         rodzajEdit.StyleController = layoutControl2;
         rodzajEdit.TabIndex = 4;
         rodzajEdit.EditValueChanged += new System.EventHandler(RodzajEdit_EditValueChanged);
         // 
         // layoutControlGroup5
         // 
         layoutControlGroup5.AppearanceItemCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
         layoutControlGroup5.AppearanceItemCaption.Options.UseFont = true;
         layoutControlGroup5.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
         layoutControlGroup5.GroupBordersVisible = false;
         layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, layoutControlItem3, layoutControlItem4 });
         layoutControlGroup5.Name = "layoutControlGroup5";
         layoutControlGroup5.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
         layoutControlGroup5.Size = new System.Drawing.Size(694, 102);
         layoutControlGroup5.TextVisible = false;
         // 
         // layoutControlItem1
         // 
         layoutControlItem1.Control = rodzajEdit;
         layoutControlItem1.Location = new System.Drawing.Point(0, 0);
         layoutControlItem1.Name = "layoutControlItem1";
         layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
         layoutControlItem1.Size = new System.Drawing.Size(445, 34);
         layoutControlItem1.Text = "Rodzaj:";
         layoutControlItem1.TextSize = new System.Drawing.Size(163, 18);
         // 
         // layoutControlItem2
         // 
         layoutControlItem2.Control = odliczenieEdit;
         layoutControlItem2.Location = new System.Drawing.Point(445, 0);
         layoutControlItem2.Name = "layoutControlItem2";
         layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
         layoutControlItem2.Size = new System.Drawing.Size(249, 34);
         layoutControlItem2.Text = "Odliczenie:";
         layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
         layoutControlItem2.TextSize = new System.Drawing.Size(64, 18);
         layoutControlItem2.TextToControlDistance = 5;
         // 
         // layoutControlItem3
         // 
         layoutControlItem3.Control = przypadekSzczEdit;
         layoutControlItem3.CustomizationFormText = "Przypadek szczególny VAT:";
         layoutControlItem3.Location = new System.Drawing.Point(0, 34);
         layoutControlItem3.Name = "layoutControlItem3";
         layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
         layoutControlItem3.Size = new System.Drawing.Size(694, 34);
         layoutControlItem3.Text = "Przypadek szczególny VAT:";
         layoutControlItem3.TextSize = new System.Drawing.Size(163, 18);
         // 
         // layoutControlItem4
         // 
         layoutControlItem4.Control = przypadekSzczPitEdit;
         layoutControlItem4.Location = new System.Drawing.Point(0, 68);
         layoutControlItem4.Name = "layoutControlItem4";
         layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
         layoutControlItem4.Size = new System.Drawing.Size(694, 34);
         layoutControlItem4.Text = "Przypadek szczególny PIT:";
         layoutControlItem4.TextSize = new System.Drawing.Size(163, 18);
         // 
         // InsertZakupControl
         // 
         AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         Name = "InsertZakupControl";
         Size = new System.Drawing.Size(735, 864);
         ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
         layoutControl1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(pozycjeGroupControl)).EndInit();
         pozycjeGroupControl.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(pozycjeGrid)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(pozycjeView)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(currencyItem)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(stawkaVatItem)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(rodzajItem)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(daneGroupControl)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(panelControl1)).EndInit();
         panelControl1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(niePodlegaKsiegowaniuCheck.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(opisEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(fvatNrEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(nrRejEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(kategoriaEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(ewidencjaEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataOtrzymaniaEdit.Properties.CalendarTimeProperties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataOtrzymaniaEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataWystawieniaEdit.Properties.CalendarTimeProperties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataWystawieniaEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataZakupuEdit.Properties.CalendarTimeProperties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataZakupuEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(odliczajPoZaplaceniuEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(miesiacRozlEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(rokRozlEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataZaplatyEdit.Properties.CalendarTimeProperties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataZaplatyEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(terminEdit.Properties.CalendarTimeProperties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(terminEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(terminCheck.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dniEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(pozycjaVatBindingSource)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(panelControl3)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(uwagiEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataKursyEdit.Properties.CalendarTimeProperties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataKursyEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(walutaEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem32)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(vatRozlPrzezUslugobiorceCheck.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(PozycjeVat)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(oznaczenieLookUpEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(xtraTabControl2)).EndInit();
         xtraTabControl2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(dataDekretacjiEdit.Properties.CalendarTimeProperties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(dataDekretacjiEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(transakcjaVatEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(errorProvider)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControl2)).EndInit();
         layoutControl2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(przypadekSzczPitEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(przypadekSzczEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(odliczenieEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(rodzajEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlGroup5)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
         ResumeLayout(false);
         PerformLayout();
      }

      #endregion

   }
}
