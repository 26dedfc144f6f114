/*
 * Provides the purchase version of a VAT register entry form with posting support. It adds four
 * editors to the inherited layout: kind, deduction method, VAT special case and PIT special case.
 * LoadDataSources must fill the lookups first, because every handler reads the selected lookup row
 * and does nothing when no row resolves. The kind and special-case handlers change the position
 * grid as the user edits. OnNewDocument turns all editors into one RejestrVatInsertItem and saves
 * it through DekretInsertCretor. For two purchase registers it also saves a sales copy and links
 * the two entries. NewFaktura and OnSetScanSource store these editors in a scanned invoice and
 * restore them from it.
 */
namespace Common.Scan.View.ViewControl.Insert.Dekret
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using Common.Enums;
  using Common.FK.Items;
  using Common.Scaning;
  using Common.UI;
  using DevExpress.XtraEditors;
  using DevExpress.XtraEditors.Controls;
  using DevExpress.XtraEditors.Mask;
  using DevExpress.XtraEditors.Repository;
  using DevExpress.XtraGrid.Columns;
  using Fk.Insert;
  using Fk.Insert.Classes;
  using Fk.Insert.Creators;
  using Fk.Insert.DB.V180;
  using MeltalixOCR.DaneFaktury;
  using Meltalix.Data;
  using Meltalix.Data.Items;
  using Meltalix.Lang;

  using FakturaItem = MeltalixOCR.DaneFaktury.Faktura;

  /// <summary>
  /// The insert dekret zakup control.
  /// </summary>
  public class InsertDekretZakupControl : BaseInsertDekretControl
  {
    /// <summary>
    /// The components.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// The layout control 2.
    /// </summary>
    private DevExpress.XtraLayout.LayoutControl layoutControl2;

    /// <summary>
    /// The layout control group 11.
    /// </summary>
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup11;

    /// <summary>
    /// The layout control item 1.
    /// </summary>
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

    /// <summary>
    /// The rodzaj edit.
    /// </summary>
    private LookUpEdit rodzajEdit;

    /// <summary>
    /// The odliczenie edit.
    /// </summary>
    private ComboBoxEdit odliczenieEdit;

    /// <summary>
    /// The layout control item 2.
    /// </summary>
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

    /// <summary>
    /// The przypadek szcz edit.
    /// </summary>
    private LookUpEdit przypadekSzczEdit;

    /// <summary>
    /// The layout control item 3.
    /// </summary>
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

    /// <summary>
    /// The przypadek szcz pit edit.
    /// </summary>
    private LookUpEdit przypadekSzczPitEdit;

    /// <summary>
    /// The layout control item 4.
    /// </summary>
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

    /// <summary>
    /// The konta look up edit.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit kontaLookUpEdit;

    /// <summary>
    /// The kwota pln text edit.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit kwotaPlnTextEdit;

    /// <summary>
    /// The kwota waluta text edit.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit kwotaWalutaTextEdit;

    /// <summary>
    /// The opis text edit.
    /// </summary>
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit opisTextEdit;

    /// <summary>
    /// Initializes a new instance of the <see cref="InsertDekretZakupControl"/> class.
    /// </summary>
    /// <param name="p">
    /// The p.
    /// </param>
    public InsertDekretZakupControl(FkViewParams p) : base(p)
    {
      // The designer code also sets sizes, fonts and child order on controls declared in the base
      // class, such as the posting grid and the positions grid. It places this control's four
      // editors in panelControl1 through layoutControl2. It wires both EditValueChanged handlers,
      // so from then on any assignment to those editors runs the handlers.
      this.InitializeComponent();
    }

    /// <summary>
    /// The on new document.
    /// </summary>
    /// <param name="ewidencja">
    /// The ewidencja.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    /// <exception cref="Exception">
    /// </exception>
    protected override bool OnNewDocument(EwidencjaItem ewidencja)
    {
      if (this.rodzajEdit.EditValue == null)
      {
        // A null kind stops the save with an exception rather than a false return. OnCheckForm
        // reports the same condition as a validation message.
        throw new Exception(MainLang.select_type_transaction);
      }

      // Every field is read directly from the editors. Convert.ToInt32 throws on year or month
      // text that is not a whole number. Unboxing either special-case EditValue throws when it is
      // null, which is why LoadDataSources starts both at 0. SposobOdliczenia is the combo index:
      // 0 całkowite, 1 proporcjonalne, 2 bez odliczenia. Pozycje is a new list that holds the same
      // position objects as the grid.
      var newRegistryItem = new RejestrVatInsertItem
      {
        EwidencjaID = ewidencja.ID,
        TypRejestru = TypRejestru.Zakupu,
        NumerDokumentu = this.fvatNrEdit.Text,
        Opis = this.opisEdit.Text,
        Uwagi = this.uwagiEdit.Text,
        DataWystawienia = this.dataWystawieniaEdit.DateTime,
        Podmiot = this.GetKontrahent(),
        Kategoria = this.kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass,
        OdliczajVatPoZaplaceniu = this.odliczajPoZaplaceniuEdit.Checked,
        DataOtrzymania = this.dataOtrzymaniaEdit.DateTime,
        RokVat = Convert.ToInt32(this.rokRozlEdit.Text),
        MiesiacVat = Convert.ToInt32(this.miesiacRozlEdit.Text),
        DataZakDostawy = this.dataZakupuEdit.DateTime,
        Termin = this.terminEdit.DateTime,
        TerminCheck = this.terminCheck.Checked,
        NiePodlegaKsiegowaniu = this.niePodlegaKsiegowaniuCheck.Checked,
        Rodzaj = this.rodzajEdit.GetSelectedDataRow() as DaneClass,
        SposobOdliczenia = (SposobOdliczenia)this.odliczenieEdit.SelectedIndex,
        PrzypadekSzczegolny = (PrzypadekSzczegolny)this.przypadekSzczEdit.EditValue,
        PrzypadekSzczegolnyPit = (PrzypadekSzczegolnyPit)this.przypadekSzczPitEdit.EditValue,
        Waluta = new ValueItem(this.walutaEdit.Text, this.walutaEdit.Text),
        DataKursu = this.dataKursyEdit.DateTime,
        KursWaluty = this.kurs,
        VatRozliczanyPrzezUslugobiorce = this.vatRozlPrzezUslugobiorceCheck.Checked,
        TransakcjaVat = ewidencja.TransakcjaVat,
        Pozycje = this.pozycjaVatBindingSource.List.Cast<PozycjaVat>().ToList(),
        KodyJpkVat = this.kodyJpkInput.SelectedKodyJpk,
        OznaczenieDokumentu = this.oznaczenieLookUpEdit.EditValue?.ToString(),
        Dekretuj = this.dekretCheckEdit.Checked 
      };

      if (newRegistryItem.Dekretuj)
      {
        // The posting lines are copied into a new list from the posting grid's binding source.
        newRegistryItem.PozycjeKontowe = this.kontoItemBindingSource.List.Cast<KontoItem>().ToList();
        // First throws if no posting type has a symbol equal to the selected combo item. Posting
        // fields are filled only when posting is checked, so they are also validated only in that
        // case.
        var typ = this.Insert.TypyDekretow.First(x => x.Symbol.Equals(this.typDekretuComboBoxEdit1.SelectedItem));
        newRegistryItem.DekretTyp = typ;
        // Balance control and posting date are also set only for a posted entry. An unposted entry
        // leaves them at their defaults.
        newRegistryItem.KontrolaBilansowania = this.KontrolaBilansowania;
        newRegistryItem.DataDekretacji = this.dataDekretacjiEdit.DateTime;
      }

      // Validation runs after the item is fully built, including its posting data. The payment
      // date is set after this check, so DocumentValid never sees it.
      if (!this.DocumentValid(newRegistryItem))
      {
        return false;
      }

      if (this.odliczajPoZaplaceniuEdit.Checked)
      {
        // When deduction after payment is off, DataZaplaty is never assigned on the purchase
        // entry.
        newRegistryItem.DataZaplaty = this.dataZaplatyEdit.DateTime;
      }

      // KorektaVoid runs on the validated item just before creation, so anything it changes is
      // what Create stores.
      this.KorektaVoid(newRegistryItem);

      // One creator instance serves the purchase entry, the sales copy and both link calls. Its
      // Error and ErrorSource are read after a failed Create.
      var creator = new DekretInsertCretor(this.Insert, this.context_app);

      // The entry's ID is read only after Create returns true, so the code depends on Create to
      // fill it.
      if (creator.Create(newRegistryItem))
      {
        // id_wpis and data_faktury are set only after a successful Create, and before the linked
        // entry is made, because the link calls use id_wpis.
        this.id_wpis = newRegistryItem.ID.ToString();
        this.data_faktury = this.dataWystawieniaEdit.DateTime;

        // Only these two purchase registers are linked to a sales register; the key is the
        // purchase register ID and the value is the sales register ID looked up in
        // EwidencjeSprzedaz. A purchase entry saved in register 13 gets a mirrored sales entry in
        // register 9, and one saved in register 6 gets a mirrored entry in register 7.
        var ewPowiazane = new Dictionary<int, int> {{ 13, 9 }, { 6, 7 }};
        if (ewPowiazane.ContainsKey(ewidencja.ID))
        {
          // The mirror starts as a clone of the purchase entry, so it keeps the same document data
          // and positions. Only the register, the VAT transaction, the register type, the payment
          // date and the posting flag are changed afterwards.
          var newRegistry2 = (RejestrVatInsertItem)newRegistryItem.Clone();
          // The cast requires program to be an InsertClass. If the sales register is not found,
          // the exception is thrown after the purchase entry has already been created, so that
          // entry stays saved without a copy.
          var ew = ((InsertClass)this.program).EwidencjeSprzedaz.FirstOrDefault(q => q.ID == ewPowiazane[ewidencja.ID])
                   ?? throw new Exception(MainLang.error_no_get_sales_retrieve);

          newRegistry2.EwidencjaID = ew.ID;
          newRegistry2.TransakcjaVat = ew.TransakcjaVat;
          newRegistry2.TypRejestru = TypRejestru.Sprzedaz;
          // The copy carries no payment date, even when the purchase entry used deduction after
          // payment.
          newRegistry2.DataZaplaty = null;
          // The mirrored sales entry is never posted, so the accounting entries are created only
          // once, with the purchase entry.
          newRegistry2.Dekretuj = false;
          // The links below are written only when this second Create succeeds. Otherwise the
          // creator's error is shown and no links are written.
          if (creator.Create(newRegistry2))
          {
            // This is the ID of the sales copy. this.id_wpis still holds the purchase entry's ID.
            string idWpis = newRegistry2.ID.ToString();
            // The links are written in both directions, so each entry can find the other one
            // starting from its own ID.
            creator.DodajPowiazania(this.id_wpis, idWpis);
            creator.DodajPowiazania(idWpis, this.id_wpis);
          }
          else
          {
            // A failed copy still returns true below, because the purchase entry is already saved.
            CommonDialogs.MessageBoxError(creator.Error);
          }
        }

        return true;
      }

      // If the creator has no error source, only its error is shown. Otherwise the source is
      // wrapped in an exception and shown together with the error.
      if (string.IsNullOrEmpty(creator.ErrorSource))
      {
        CommonDialogs.MessageBoxError(creator.Error);
      }
      else
      {
        CommonDialogs.MessageBoxError(new Exception(creator.ErrorSource), creator.Error);
      }

      // False tells the caller the entry was not saved. The form can then be corrected and saved
      // again.
      return false;
    }

    /// <summary>
    /// The on set scan source.
    /// </summary>
    /// <param name="f">
    /// The f.
    /// </param>
    protected override void OnSetScanSource(FakturaItem f)
    {
      if (f.RodzajId != null)
      {
        // Assigning the kind runs RodzajEdit_EditValueChanged, so a scanned non-zero kind is
        // copied onto every position and locks the kind column.
        this.rodzajEdit.EditValue = Convert.ToInt32(f.RodzajId);
      }

      if (f.Odliczenia != null)
      {
        // Deduction coming from a scan is matched by its display text against the combo items. A
        // missing value falls back to the first item, which is full deduction.
        this.odliczenieEdit.Text = f.Odliczenia.ToString();
      }
      else
      {
        this.odliczenieEdit.SelectedIndex = 0;
      }

      if (f.PrzypadekSzczegolny != null)
      {
        // Assigning the VAT case runs PrzypadekSzczEdit_EditValueChanged, so a scanned case can
        // split positions or add an NPO row right away.
        this.przypadekSzczEdit.EditValue = Convert.ToInt32(f.PrzypadekSzczegolny);
      }

      // The PIT special case is not a typed field of the scan. It is stored in Items under this
      // editor's Name, the same key that NewFaktura writes.
      var item = f.Items.FirstOrDefault(q => q.Name == this.przypadekSzczPitEdit.Name);
      if (item != null)
      {
        // The cast unboxes Item, so it must hold an int. NewFaktura stores the lookup's Wartosc
        // there.
        this.przypadekSzczPitEdit.EditValue = (int)item.Item;
      }

      // The argument 2 is passed to GetTypDekretu as it stands.
      this.GetTypDekretu(2);
    }

    /// <summary>
    /// The on set scan source poz.
    /// </summary>
    /// <param name="poz">
    /// The poz.
    /// </param>
    protected override void OnSetScanSourcePoz(PozycjaVat poz)
    {
      // New scanned positions take the form's kind. Unlike the kind change handler, a selected
      // kind of 0 is copied here as well. A position keeps its own kind only when no kind row is
      // selected.
      var r = this.rodzajEdit.GetSelectedDataRow() as DaneClass;
      if (r != null)
      {
        poz.RodzajID = r.Wartosc;
      }
    }

    /// <summary>
    /// The on add pozycje.
    /// </summary>
    /// <param name="p">
    /// The p.
    /// </param>
    protected override void OnAddPozycje(PozycjaVat p)
    {
      var item = this.rodzajEdit.GetSelectedDataRow() as DaneClass;
      if (item != null)
      {
        // The same rule applies to positions added by hand, so positions added later match the
        // form's kind.
        p.RodzajID = item.Wartosc;
      }
    }

    /// <summary>
    /// The load data sources.
    /// </summary>
    public override void LoadDataSources()
    {
      // The base sources load first. The editors below are then bound to lists taken from the same
      // Insert object.
      base.LoadDataSources();

      this.ewidencjaEdit.Properties.DataSource = this.Insert.EwidencjeZakup;
      // ForceInitialize makes the lookup apply its new source now, so the EditValue set next
      // resolves against it.
      this.ewidencjaEdit.Properties.ForceInitialize();
      // The default register is the one with ID 2. Both special-case editors start at value 0.
      this.ewidencjaEdit.EditValue = 2;

      // The per-position kind list offers purchase kinds, which differ from the form-level Rodzaj
      // source.
      this.SetRodzajItemSource(this.Insert.RodzajPozycjeZakup);

      this.rodzajEdit.Properties.DataSource = this.Insert.Rodzaj;
      this.rodzajEdit.Properties.ForceInitialize();

      this.przypadekSzczEdit.Properties.DataSource = this.Insert.PrzypadkiSzczegiolne;
      this.przypadekSzczEdit.Properties.ForceInitialize();
      // Setting 0 runs the VAT case handler once during loading. That handler acts only for the
      // three cases it lists.
      this.przypadekSzczEdit.EditValue = 0;

      this.przypadekSzczPitEdit.Properties.DataSource = this.Insert.PrzypadkiSzczegolnePit;
      this.przypadekSzczPitEdit.Properties.ForceInitialize();
      this.przypadekSzczPitEdit.EditValue = 0;

      var kodyJpk = this.Insert.GetKodyJpkByType(JpkKodRodzaj.Sprzedaz_WNT_Import, TypRejestru.Zakupu);
      // The JPK code picker offers standard and typical codes together. Additional codes go only
      // to the marking lookup.
      kodyJpk.AddRange(this.Insert.GetKodyJpkByType(JpkKodRodzaj.Zakup_WNT_Import, TypRejestru.Zakupu));

      this.kodyJpkInput.SetKodyJpkSource(kodyJpk);

      // Markings come from their own query and are not merged into the picker list above.
      this.oznaczenieLookUpEdit.Properties.DataSource = this.Insert.GetKodyJpkByType(JpkKodRodzaj.Oznaczenie, TypRejestru.Zakupu);
    }

    /// <summary>
    /// The on get data from fk.
    /// </summary>
    /// <param name="rVat">
    /// The r vat.
    /// </param>
    protected override void OnGetDataFromFK(vat__EwidVAT rVat)
    {
      // ev_RodzajZakupu is read with .Value and no HasValue check, so every record read here must
      // have it. Assigning it runs the kind handler, while deduction is applied only when stored.
      this.rodzajEdit.EditValue = rVat.ev_RodzajZakupu.Value;
      if (rVat.ev_SposobOdliczania.HasValue)
      {
        this.odliczenieEdit.SelectedIndex = rVat.ev_SposobOdliczania.Value;
      }
    }

    /// <summary>
    /// The on check form.
    /// </summary>
    /// <param name="msg">
    /// The msg.
    /// </param>
    /// <param name="check">
    /// The check.
    /// </param>
    protected override void OnCheckForm(ref string msg, ref bool check)
    {
      // The message is appended to msg, and check is only ever set to false. Results from other
      // checks that run on the same references are therefore kept.
      if (string.IsNullOrEmpty(this.rodzajEdit.Text))
      {
        msg += MainLang.select_type_transaction;
        check = false;
      }
    }

    /// <summary>
    /// The rodzaj edit_ edit value changed.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The e.
    /// </param>
    private void RodzajEdit_EditValueChanged(object sender, EventArgs e)
    {
      // This runs on every change of the kind, including values set from code in OnSetScanSource,
      // OnGetDataFromFK and OnKontrahentChange.
      var rodzaj = this.rodzajEdit.GetSelectedDataRow() as DaneClass;
      if (rodzaj == null)
      {
        // When no lookup row matches, positions are not touched and the column lock stays as it
        // was.
        return;
      }

      // A kind value of 0 lets each position keep its own kind, so the column stays editable. Any
      // other value is forced onto every position, and the column is locked.
      if (rodzaj.Wartosc == 0)
      {
        this.SetRodzajColumnReadOnly(false);
      }
      else
      {
        this.SetRodzajColumnReadOnly(true);

        // Example: choosing a kind with Wartosc 3 sets RodzajID 3 on every position and locks the
        // column. Switching back to 0 unlocks the column, but the positions keep 3 until edited.
        foreach (PozycjaVat p in this.pozycjaVatBindingSource.List)
        {
          p.RodzajID = rodzaj.Wartosc;
        }
      }

      // RefreshData is needed because the positions are changed directly in the binding list, and
      // the grid would otherwise keep showing the old values.
      this.pozycjeView.RefreshData();
    }

    /// <summary>
    /// The przypadek szcz edit_ edit value changed.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The e.
    /// </param>
    private void PrzypadekSzczEdit_EditValueChanged(object sender, EventArgs e)
    {
      // This runs on every change, including the 0 set in LoadDataSources and values from a scan
      // or a counterparty. Choosing a splitting case again splits again, and only the NPO case
      // guards against repeats.
      var przypadek = this.przypadekSzczEdit.GetSelectedDataRow() as DaneClass;
      if (przypadek == null)
      {
        return;
      }

      // The row's Wartosc is cast straight to the enum, so lookup values must match the enum's
      // numbers.
      PrzypadekSzczegolny przypadekSzczegolny = (PrzypadekSzczegolny)przypadek.Wartosc;

      switch (przypadekSzczegolny)
      {
        // For mixed or proportional 8/23 cases, the first row with rate 8 and the first row with
        // rate 23 are each split. Rates that have no row are skipped.
        case PrzypadekSzczegolny.MaleTransportowe:
        case PrzypadekSzczegolny.OsobowoJadalne:
        {
          var lista = new List<string> { "8", "23" };

          foreach (string stawka in lista)
          {
            // A negative result means no position has that rate.
            var rowNumber = this.GetRowFromDataSourceByStawka(stawka);
            if (rowNumber >= 0)
            {
              // DividePozycja takes no row argument, so the row to split is chosen by focusing it
              // first.
              this.pozycjeView.FocusedRowHandle = rowNumber;
              this.DividePozycja();
            }
          }

          break;
        }

        case PrzypadekSzczegolny.Wyposazone100_Z_OPodatkowanie:
        {
          // NPO adds at most one NPO row. If such a row already exists, deduction is left
          // unchanged.
          var rowNumber = this.GetRowFromDataSourceByStawka("NPO");
          // Example: with an NPO row already present, selecting this case again adds nothing and
          // leaves the deduction combo unchanged.
          if (rowNumber > -1)
          {
            return;
          }

          this.AddPozycja();

          // This relies on AddPozycja appending the new row as the last visible row.
          var p = this.pozycjeView.GetRow(this.pozycjeView.RowCount - 1) as PozycjaVat;
          // The rate name is compared in upper case. If no rate is named NPO, the new row keeps
          // its default rate, but deduction is still set to none below.
          StawkaVat vat = this.Insert.NazwyStawekVat.FirstOrDefault(s => s.Nazwa.ToUpper() == "NPO");
          if (vat != null)
          {
            p.IDStawkaVat = vat.ID;
          }

          // Index 2 is "bez odliczenia", so an NPO position sets the deduction to none.
          this.odliczenieEdit.SelectedIndex = 2;

          break;
        }

        case PrzypadekSzczegolny.Wyposazone60_Z_OPodatkowanie:
        {
          var rowNumber = this.GetRowFromDataSourceByStawka("23");
          if (rowNumber < 0)
          {
            return;
          }

          // Focus selects the row that DividePozycja works on, as in the 8/23 case.
          this.pozycjeView.FocusedRowHandle = rowNumber;
          // The row with rate 23 is split with argument 60. Nothing happens when there is no such
          // row.
          this.DividePozycja(60);
          break;
        }
      }
    }

    /// <summary>
    /// The set read only.
    /// </summary>
    public override void SetReadOnly()
    {
      // The base read-only handling runs first. SetReadOnly2 then gets only the base root layout
      // group, with its other arguments null.
      base.SetReadOnly();

      DevExpress.XtraLayout.LayoutControlGroup[] list =
      {
        this.layoutControlGroup1,
      };

      this.SetReadOnly2(list, null, null, null, null);
    }

    /// <summary>
    /// The on data 2 changed.
    /// </summary>
    protected override void OnData2Changed()
    {
    }

    /// <summary>
    /// The new faktura.
    /// </summary>
    /// <returns>
    /// The <see cref="FakturaItem"/>.
    /// </returns>
    protected override FakturaItem NewFaktura()
    {
      // Kind, VAT case and PIT case are written only when their lookup resolves a row.
      // OnSetScanSource reads them back from the same fields and from the same Items key.
      FakturaItem item = base.NewFaktura();

      var rodzaj = this.rodzajEdit.GetSelectedDataRow() as DaneClass;
      if (rodzaj != null)
      {
        item.RodzajId = rodzaj.Wartosc;
      }

      // Deduction is stored as its index in the combo.
      item.Odliczenia = this.odliczenieEdit.SelectedIndex;

      var psz = this.przypadekSzczEdit.GetSelectedDataRow() as DaneClass;
      if (psz != null)
      {
        item.PrzypadekSzczegolny = psz.Wartosc;
      }

      var pszpit = this.przypadekSzczPitEdit.GetSelectedDataRow() as DaneClass;
      if (pszpit != null)
      {
        // Each call adds a new entry. OnSetScanSource reads the first entry whose Name equals the
        // PIT editor's Name.
        item.Items.Add(new ValuesItems { Name = this.przypadekSzczPitEdit.Name, Item = pszpit.Wartosc });
      }

      return item;
    }

    /// <summary>
    /// The on kontrahent change.
    /// </summary>
    /// <param name="di">
    /// The di.
    /// </param>
    protected override void OnKontrahentChange(KontrahentDaneInsert di)
    {
      // The base handling runs first. Each default applied below runs its change handler, so a
      // default VAT case can split positions and a default kind overwrites every position's kind.
      base.OnKontrahentChange(di);

      // Counterparty defaults override only the fields they define. Null values leave the current
      // choices in place.
      if (di.Odliczenie != null)
      {
        // The default is used as a combo index: 0 całkowite, 1 proporcjonalne, 2 bez odliczenia.
        this.odliczenieEdit.SelectedIndex = (int)di.Odliczenie;
      }

      if (di.PrzypadekSzczegVAT != null)
      {
        this.przypadekSzczEdit.EditValue = (int)di.PrzypadekSzczegVAT;
      }

      if (di.Rodzaj != null)
      {
        this.rodzajEdit.EditValue = (int)di.Rodzaj;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">
    /// true if managed resources should be disposed; otherwise, false.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      // components holds the non-visual components created by the designer code. They are released
      // only on explicit disposal, and before the base releases its own resources.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// The initialize component.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertDekretZakupControl));
      this.kontaLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
      this.kwotaPlnTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.kwotaWalutaTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.opisTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
      this.przypadekSzczPitEdit = new DevExpress.XtraEditors.LookUpEdit();
      this.przypadekSzczEdit = new DevExpress.XtraEditors.LookUpEdit();
      this.odliczenieEdit = new DevExpress.XtraEditors.ComboBoxEdit();
      this.rodzajEdit = new DevExpress.XtraEditors.LookUpEdit();
      this.layoutControlGroup11 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl7)).BeginInit();
      this.layoutControl7.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.typDekretuComboBoxEdit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dekretCheckEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kontoItemBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kontaGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(repositoryItemLookUpEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(repositoryItemTextEdit4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(repositoryItemTextEdit5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(repositoryItemTextEdit6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kontaView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pozycjeGroupControl)).BeginInit();
      this.pozycjeGroupControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pozycjeGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pozycjeView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.currencyItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.stawkaVatItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rodzajItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.daneGroupControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
      this.panelControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.niePodlegaKsiegowaniuCheck.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.opisEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.fvatNrEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nrRejEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kategoriaEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ewidencjaEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataOtrzymaniaEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataOtrzymaniaEdit.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataWystawieniaEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataWystawieniaEdit.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataZakupuEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataZakupuEdit.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.odliczajPoZaplaceniuEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.miesiacRozlEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rokRozlEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataZaplatyEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataZaplatyEdit.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.terminEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.terminEdit.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.terminCheck.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dniEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pozycjaVatBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uwagiEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataKursyEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataKursyEdit.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.walutaEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vatRozlPrzezUslugobiorceCheck.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PozycjeVat)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.oznaczenieLookUpEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
      this.xtraTabControl2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataDekretacjiEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataDekretacjiEdit.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.transakcjaVatEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kontaLookUpEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kwotaPlnTextEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.kwotaWalutaTextEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.opisTextEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
      this.layoutControl2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.przypadekSzczPitEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.przypadekSzczEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.odliczenieEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rodzajEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      this.SuspendLayout();
      // 
      // layoutControl7
      // 
      this.layoutControl7.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2383, 101, 1008, 701);
      this.layoutControl7.Size = new System.Drawing.Size(696, 259);
      this.layoutControl7.Controls.SetChildIndex(this.kontaGrid, 0);
      this.layoutControl7.Controls.SetChildIndex(this.dekretCheckEdit, 0);
      this.layoutControl7.Controls.SetChildIndex(this.typDekretuComboBoxEdit1, 0);
      // 
      // typDekretuComboBoxEdit1
      // 
      this.typDekretuComboBoxEdit1.Location = new System.Drawing.Point(231, 221);
      this.typDekretuComboBoxEdit1.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 8.999998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.typDekretuComboBoxEdit1.Properties.Appearance.Options.UseFont = true;
      this.typDekretuComboBoxEdit1.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 8.999998F);
      this.typDekretuComboBoxEdit1.Properties.AppearanceDropDown.Options.UseFont = true;
      // 
      // dekretCheckEdit
      // 
      this.dekretCheckEdit.Location = new System.Drawing.Point(6, 226);
      this.dekretCheckEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.dekretCheckEdit.Properties.Appearance.Options.UseFont = true;
      this.dekretCheckEdit.Size = new System.Drawing.Size(163, 24);
      // 
      // repositoryItemLookUpEdit1
      // 
      repositoryItemLookUpEdit1.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      repositoryItemLookUpEdit1.Appearance.Options.UseFont = true;
      repositoryItemLookUpEdit1.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      repositoryItemLookUpEdit1.AppearanceDropDown.Options.UseFont = true;
      repositoryItemLookUpEdit1.AppearanceDropDownHeader.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      repositoryItemLookUpEdit1.AppearanceDropDownHeader.Options.UseFont = true;
      repositoryItemLookUpEdit1.AutoHeight = false;
      repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      repositoryItemLookUpEdit1.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Konto", "Nr konta"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
      repositoryItemLookUpEdit1.DisplayMember = "Konto";
      repositoryItemLookUpEdit1.MaxLength = 50;
      repositoryItemLookUpEdit1.Name = "kontaLookUpEdit";
      repositoryItemLookUpEdit1.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.Contains;
      repositoryItemLookUpEdit1.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoSearch;
      repositoryItemLookUpEdit1.ValueMember = "Konto";
      // 
      // repositoryItemTextEdit4
      // 
      repositoryItemTextEdit4.AutoHeight = false;
      repositoryItemTextEdit4.DisplayFormat.FormatString = "{0:0.####}";
      repositoryItemTextEdit4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      repositoryItemTextEdit4.EditFormat.FormatString = "{0:0.####}";
      repositoryItemTextEdit4.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      repositoryItemTextEdit4.Name = "kwotaPlnTextEdit";
      // 
      // repositoryItemTextEdit5
      // 
      repositoryItemTextEdit5.AutoHeight = false;
      repositoryItemTextEdit5.DisplayFormat.FormatString = "{0:0.####}";
      repositoryItemTextEdit5.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      repositoryItemTextEdit5.EditFormat.FormatString = "{0:0.####}";
      repositoryItemTextEdit5.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      repositoryItemTextEdit5.Name = "kwotaWalutaTextEdit";
      // 
      // repositoryItemTextEdit6
      // 
      repositoryItemTextEdit6.AutoHeight = false;
      repositoryItemTextEdit6.MaxLength = 255;
      repositoryItemTextEdit6.Name = "opisTextEdit";
      // 
      // kontaGrid
      // 
      this.kontaGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            repositoryItemLookUpEdit1,
            repositoryItemTextEdit4,
            repositoryItemTextEdit5,
            repositoryItemTextEdit6,
            this.kontaLookUpEdit,
            this.kwotaPlnTextEdit,
            this.kwotaWalutaTextEdit,
            this.opisTextEdit});
      this.kontaGrid.Size = new System.Drawing.Size(684, 209);
      // 
      // kontaView
      // 
      this.kontaView.Appearance.FooterPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.kontaView.Appearance.FooterPanel.Options.UseFont = true;
      this.kontaView.Appearance.HeaderPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.kontaView.Appearance.HeaderPanel.Options.UseFont = true;
      this.kontaView.Appearance.Row.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.kontaView.Appearance.Row.Options.UseFont = true;
      this.kontaView.OptionsDetail.ShowDetailTabs = false;
      this.kontaView.OptionsView.ShowFooter = true;
      this.kontaView.OptionsView.ShowGroupPanel = false;
      // 
      // layoutControl1
      // 
      this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2845, 68, 789, 566);
      this.layoutControl1.Size = new System.Drawing.Size(710, 836);
      this.layoutControl1.Controls.SetChildIndex(this.daneGroupControl, 0);
      this.layoutControl1.Controls.SetChildIndex(this.xtraTabControl2, 0);
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.AppearanceItemCaption.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.layoutControlGroup1.AppearanceItemCaption.Options.UseFont = true;
      this.layoutControlGroup1.Size = new System.Drawing.Size(710, 836);
      // 
      // pozycjeGroupControl
      // 
      this.pozycjeGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.pozycjeGroupControl.AppearanceCaption.Options.UseFont = true;
      this.pozycjeGroupControl.CaptionImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pozycjeGroupControl.CaptionImageOptions.Image")));
      this.pozycjeGroupControl.Size = new System.Drawing.Size(694, 213);
      // 
      // pozycjeGrid
      // 
      gridLevelNode1.RelationName = "PozycjeWaluta";
      this.pozycjeGrid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
      this.pozycjeGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.currencyItem,
            this.stawkaVatItem,
            this.rodzajItem});
      this.pozycjeGrid.Size = new System.Drawing.Size(690, 209);
      // 
      // pozycjeView
      // 
      this.pozycjeView.Appearance.FooterPanel.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.pozycjeView.Appearance.FooterPanel.Options.UseFont = true;
      this.pozycjeView.Appearance.HeaderPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.pozycjeView.Appearance.HeaderPanel.Options.UseFont = true;
      this.pozycjeView.Appearance.Row.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.pozycjeView.Appearance.Row.Options.UseFont = true;
      this.pozycjeView.FooterPanelHeight = -1;
      this.pozycjeView.OptionsDetail.DetailMode = DevExpress.XtraGrid.Views.Grid.DetailMode.Default;
      this.pozycjeView.OptionsDetail.EnableMasterViewMode = false;
      this.pozycjeView.OptionsView.ShowFooter = true;
      this.pozycjeView.OptionsView.ShowGroupPanel = false;
      // 
      // currencyItem
      // 
      this.currencyItem.Mask.EditMask = "f2";
      this.currencyItem.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.currencyItem.Mask.UseMaskAsDisplayFormat = true;
      // 
      // stawkaVatItem
      // 
      this.stawkaVatItem.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
      this.stawkaVatItem.Appearance.Options.UseFont = true;
      this.stawkaVatItem.Appearance.Options.UseTextOptions = true;
      this.stawkaVatItem.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.stawkaVatItem.AppearanceDropDown.Font = new System.Drawing.Font("Tahoma", 12F);
      this.stawkaVatItem.AppearanceDropDown.Options.UseFont = true;
      this.stawkaVatItem.AppearanceDropDown.Options.UseTextOptions = true;
      this.stawkaVatItem.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      // 
      // rodzajItem
      // 
      this.rodzajItem.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.rodzajItem.Appearance.Options.UseFont = true;
      this.rodzajItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.rodzajItem.AppearanceDropDown.Options.UseFont = true;
      // 
      // daneGroupControl
      // 
      this.daneGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.daneGroupControl.AppearanceCaption.Options.UseFont = true;
      this.daneGroupControl.CaptionImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("daneGroupControl.CaptionImageOptions.Image")));
      this.daneGroupControl.Size = new System.Drawing.Size(702, 268);
      // 
      // panelControl1
      // 
      this.panelControl1.Controls.Add(this.layoutControl2);
      this.panelControl1.Location = new System.Drawing.Point(5, 157);
      this.panelControl1.Size = new System.Drawing.Size(671, 114);
      // 
      // niePodlegaKsiegowaniuCheck
      // 
      this.niePodlegaKsiegowaniuCheck.Location = new System.Drawing.Point(485, 42);
      this.niePodlegaKsiegowaniuCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.niePodlegaKsiegowaniuCheck.Properties.Appearance.Options.UseFont = true;
      this.niePodlegaKsiegowaniuCheck.Size = new System.Drawing.Size(211, 22);
      // 
      // opisEdit
      // 
      this.opisEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.opisEdit.Properties.Appearance.Options.UseFont = true;
      this.opisEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.opisEdit.Properties.AppearanceDropDown.Options.UseFont = true;
      this.opisEdit.Size = new System.Drawing.Size(397, 32);
      // 
      // fvatNrEdit
      // 
      this.fvatNrEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.fvatNrEdit.Properties.Appearance.Options.UseFont = true;
      this.fvatNrEdit.Size = new System.Drawing.Size(300, 32);
      // 
      // nrRejEdit
      // 
      this.nrRejEdit.Location = new System.Drawing.Point(560, 5);
      this.nrRejEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.nrRejEdit.Properties.Appearance.Options.UseFont = true;
      this.nrRejEdit.Size = new System.Drawing.Size(116, 32);
      // 
      // kategoriaEdit
      // 
      this.kategoriaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.kategoriaEdit.Properties.Appearance.Options.UseFont = true;
      this.kategoriaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.kategoriaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
      this.kategoriaEdit.Size = new System.Drawing.Size(167, 32);
      // 
      // ewidencjaEdit
      // 
      this.ewidencjaEdit.Location = new System.Drawing.Point(311, 43);
      this.ewidencjaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.ewidencjaEdit.Properties.Appearance.Options.UseFont = true;
      this.ewidencjaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.ewidencjaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
      this.ewidencjaEdit.Size = new System.Drawing.Size(194, 32);
      // 
      // dataOtrzymaniaEdit
      // 
      this.dataOtrzymaniaEdit.EditValue = null;
      this.dataOtrzymaniaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.dataOtrzymaniaEdit.Properties.Appearance.Options.UseFont = true;
      this.dataOtrzymaniaEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.dataOtrzymaniaEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
      this.dataOtrzymaniaEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
      this.dataOtrzymaniaEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
      this.dataOtrzymaniaEdit.Size = new System.Drawing.Size(130, 32);
      // 
      // dataWystawieniaEdit
      // 
      this.dataWystawieniaEdit.EditValue = null;
      this.dataWystawieniaEdit.Location = new System.Drawing.Point(354, 3);
      this.dataWystawieniaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.dataWystawieniaEdit.Properties.Appearance.Options.UseFont = true;
      this.dataWystawieniaEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.dataWystawieniaEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
      this.dataWystawieniaEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
      this.dataWystawieniaEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
      this.dataWystawieniaEdit.Size = new System.Drawing.Size(133, 32);
      // 
      // dataZakupuEdit
      // 
      this.dataZakupuEdit.EditValue = null;
      this.dataZakupuEdit.Location = new System.Drawing.Point(571, 3);
      this.dataZakupuEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.dataZakupuEdit.Properties.Appearance.Options.UseFont = true;
      this.dataZakupuEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.dataZakupuEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
      this.dataZakupuEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
      this.dataZakupuEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
      this.dataZakupuEdit.Size = new System.Drawing.Size(124, 32);
      // 
      // odliczajPoZaplaceniuEdit
      // 
      this.odliczajPoZaplaceniuEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.odliczajPoZaplaceniuEdit.Properties.Appearance.Options.UseFont = true;
      // 
      // miesiacRozlEdit
      // 
      this.miesiacRozlEdit.Location = new System.Drawing.Point(535, 37);
      this.miesiacRozlEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.miesiacRozlEdit.Properties.Appearance.Options.UseFont = true;
      this.miesiacRozlEdit.Properties.MaskSettings.Set("mask", "N00");
      this.miesiacRozlEdit.Size = new System.Drawing.Size(84, 32);
      // 
      // rokRozlEdit
      // 
      this.rokRozlEdit.Location = new System.Drawing.Point(621, 37);
      this.rokRozlEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.rokRozlEdit.Properties.Appearance.Options.UseFont = true;
      this.rokRozlEdit.Properties.MaskSettings.Set("mask", "f0");
      this.rokRozlEdit.Properties.MaskSettings.Set("showPlaceholders", false);
      this.rokRozlEdit.Size = new System.Drawing.Size(74, 32);
      // 
      // dataZaplatyEdit
      // 
      this.dataZaplatyEdit.EditValue = null;
      this.dataZaplatyEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.dataZaplatyEdit.Properties.Appearance.Options.UseFont = true;
      this.dataZaplatyEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.dataZaplatyEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
      this.dataZaplatyEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
      this.dataZaplatyEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
      this.dataZaplatyEdit.Size = new System.Drawing.Size(108, 32);
      // 
      // terminEdit
      // 
      this.terminEdit.EditValue = null;
      this.terminEdit.Location = new System.Drawing.Point(207, 74);
      this.terminEdit.Properties.Appearance.Font = new System.Drawing.Font("Ubuntu", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.terminEdit.Properties.Appearance.Options.UseFont = true;
      this.terminEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.terminEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
      this.terminEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
      this.terminEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
      this.terminEdit.Size = new System.Drawing.Size(113, 34);
      // 
      // terminCheck
      // 
      this.terminCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.terminCheck.Properties.Appearance.Options.UseFont = true;
      this.terminCheck.Size = new System.Drawing.Size(82, 22);
      // 
      // dniEdit
      // 
      this.dniEdit.Location = new System.Drawing.Point(87, 74);
      this.dniEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.dniEdit.Properties.Appearance.Options.UseFont = true;
      this.dniEdit.Properties.MaskSettings.Set("mask", "f0");
      this.dniEdit.Size = new System.Drawing.Size(81, 32);
      // 
      // panelControl3
      // 
      this.panelControl3.Location = new System.Drawing.Point(16, 496);
      this.panelControl3.Size = new System.Drawing.Size(678, 324);
      // 
      // uwagiEdit
      // 
      this.uwagiEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.uwagiEdit.Properties.Appearance.Options.UseFont = true;
      this.uwagiEdit.Size = new System.Drawing.Size(613, 193);
      // 
      // kursLabel
      // 
      this.kursLabel.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.kursLabel.Appearance.Options.UseFont = true;
      this.kursLabel.Appearance.Options.UseTextOptions = true;
      this.kursLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.kursLabel.Location = new System.Drawing.Point(582, 88);
      this.kursLabel.Size = new System.Drawing.Size(94, 17);
      // 
      // dataKursyEdit
      // 
      this.dataKursyEdit.EditValue = null;
      this.dataKursyEdit.Location = new System.Drawing.Point(566, 43);
      this.dataKursyEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.dataKursyEdit.Properties.Appearance.Options.UseFont = true;
      this.dataKursyEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.dataKursyEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
      this.dataKursyEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
      this.dataKursyEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
      this.dataKursyEdit.Size = new System.Drawing.Size(110, 32);
      // 
      // walutaEdit
      // 
      this.walutaEdit.Location = new System.Drawing.Point(440, 5);
      this.walutaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.walutaEdit.Properties.Appearance.Options.UseFont = true;
      this.walutaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.walutaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
      this.walutaEdit.Size = new System.Drawing.Size(73, 32);
      // 
      // vatRozlPrzezUslugobiorceCheck
      // 
      this.vatRozlPrzezUslugobiorceCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.vatRozlPrzezUslugobiorceCheck.Properties.Appearance.Options.UseFont = true;
      this.vatRozlPrzezUslugobiorceCheck.Size = new System.Drawing.Size(228, 22);
      // 
      // kontrahentInput
      // 
      this.kontrahentInput.Appearance.Font = new System.Drawing.Font("Ubuntu", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.kontrahentInput.Appearance.Options.UseFont = true;
      this.kontrahentInput.Size = new System.Drawing.Size(612, 35);
      // 
      // kodyJpkInput
      // 
      this.kodyJpkInput.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.kodyJpkInput.Appearance.Options.UseFont = true;
      this.kodyJpkInput.Location = new System.Drawing.Point(301, 78);
      this.kodyJpkInput.Size = new System.Drawing.Size(278, 38);
      // 
      // PozycjeVat
      // 
      this.PozycjeVat.Size = new System.Drawing.Size(700, 263);
      // 
      // oznaczenieLookUpEdit
      // 
      this.oznaczenieLookUpEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.oznaczenieLookUpEdit.Properties.Appearance.Options.UseFont = true;
      this.oznaczenieLookUpEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.oznaczenieLookUpEdit.Properties.AppearanceDropDown.Options.UseFont = true;
      this.oznaczenieLookUpEdit.Properties.AppearanceDropDownHeader.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.oznaczenieLookUpEdit.Properties.AppearanceDropDownHeader.Options.UseFont = true;
      this.oznaczenieLookUpEdit.Size = new System.Drawing.Size(94, 32);
      // 
      // xtraTabControl2
      // 
      this.xtraTabControl2.AppearancePage.Header.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.xtraTabControl2.AppearancePage.Header.Options.UseFont = true;
      this.xtraTabControl2.AppearancePage.HeaderActive.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold);
      this.xtraTabControl2.AppearancePage.HeaderActive.Options.UseFont = true;
      this.xtraTabControl2.AppearancePage.HeaderDisabled.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold);
      this.xtraTabControl2.AppearancePage.HeaderDisabled.Options.UseFont = true;
      this.xtraTabControl2.Location = new System.Drawing.Point(4, 538);
      this.xtraTabControl2.Size = new System.Drawing.Size(702, 294);
      // 
      // xtraTabPage2
      // 
      this.xtraTabPage2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabPage2.ImageOptions.Image")));
      this.xtraTabPage2.Size = new System.Drawing.Size(700, 263);
      // 
      // dataDekretacjiEdit
      // 
      this.dataDekretacjiEdit.EditValue = null;
      this.dataDekretacjiEdit.Location = new System.Drawing.Point(417, 74);
      this.dataDekretacjiEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.dataDekretacjiEdit.Properties.Appearance.Options.UseFont = true;
      this.dataDekretacjiEdit.Size = new System.Drawing.Size(116, 32);
      // 
      // transakcjaVatEdit
      // 
      this.transakcjaVatEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.transakcjaVatEdit.Properties.Appearance.Options.UseFont = true;
      this.transakcjaVatEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.transakcjaVatEdit.Properties.AppearanceDropDown.Options.UseFont = true;
      this.transakcjaVatEdit.Size = new System.Drawing.Size(299, 32);
      // 
      // kontaLookUpEdit
      // 
      this.kontaLookUpEdit.Appearance.Font = new System.Drawing.Font("Nunito", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.kontaLookUpEdit.Appearance.Options.UseFont = true;
      this.kontaLookUpEdit.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.kontaLookUpEdit.AppearanceDropDown.Options.UseFont = true;
      this.kontaLookUpEdit.AppearanceDropDownHeader.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.kontaLookUpEdit.AppearanceDropDownHeader.Options.UseFont = true;
      this.kontaLookUpEdit.AutoHeight = false;
      this.kontaLookUpEdit.AutoSearchColumnIndex = 1;
      this.kontaLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.kontaLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Konto", "Nr konta"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
      this.kontaLookUpEdit.DisplayMember = "Konto";
      this.kontaLookUpEdit.MaxLength = 50;
      this.kontaLookUpEdit.Name = "kontaLookUpEdit";
      this.kontaLookUpEdit.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.Contains;
      this.kontaLookUpEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this.kontaLookUpEdit.ValueMember = "Konto";
      // 
      // kwotaPlnTextEdit
      // 
      this.kwotaPlnTextEdit.AutoHeight = false;
      this.kwotaPlnTextEdit.DisplayFormat.FormatString = "{0:0.####}";
      this.kwotaPlnTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.kwotaPlnTextEdit.EditFormat.FormatString = "{0:0.####}";
      this.kwotaPlnTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.kwotaPlnTextEdit.Name = "kwotaPlnTextEdit";
      // 
      // kwotaWalutaTextEdit
      // 
      this.kwotaWalutaTextEdit.AutoHeight = false;
      this.kwotaWalutaTextEdit.DisplayFormat.FormatString = "{0:0.####}";
      this.kwotaWalutaTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.kwotaWalutaTextEdit.EditFormat.FormatString = "{0:0.####}";
      this.kwotaWalutaTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.kwotaWalutaTextEdit.Name = "kwotaWalutaTextEdit";
      // 
      // opisTextEdit
      // 
      this.opisTextEdit.AutoHeight = false;
      this.opisTextEdit.MaxLength = 255;
      this.opisTextEdit.Name = "opisTextEdit";
      // 
      // layoutControl2
      // 
      this.layoutControl2.AutoScroll = false;
      this.layoutControl2.Controls.Add(this.przypadekSzczPitEdit);
      this.layoutControl2.Controls.Add(this.przypadekSzczEdit);
      this.layoutControl2.Controls.Add(this.odliczenieEdit);
      this.layoutControl2.Controls.Add(this.rodzajEdit);
      this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl2.Location = new System.Drawing.Point(0, 0);
      this.layoutControl2.Margin = new System.Windows.Forms.Padding(0);
      this.layoutControl2.Name = "layoutControl2";
      this.layoutControl2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1094, 71, 819, 689);
      this.layoutControl2.Root = this.layoutControlGroup11;
      this.layoutControl2.Size = new System.Drawing.Size(671, 114);
      this.layoutControl2.TabIndex = 0;
      this.layoutControl2.Text = "layoutControl2";
      // 
      // przypadekSzczPitEdit
      // 
      this.przypadekSzczPitEdit.Location = new System.Drawing.Point(182, 79);
      this.przypadekSzczPitEdit.Name = "przypadekSzczPitEdit";
      this.przypadekSzczPitEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.przypadekSzczPitEdit.Properties.Appearance.Options.UseFont = true;
      this.przypadekSzczPitEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.przypadekSzczPitEdit.Properties.AppearanceDropDown.Options.UseFont = true;
      this.przypadekSzczPitEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.przypadekSzczPitEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
      this.przypadekSzczPitEdit.Properties.DisplayMember = "Nazwa";
      this.przypadekSzczPitEdit.Properties.ImmediatePopup = true;
      this.przypadekSzczPitEdit.Properties.NullText = "[Przypadek szczególny PIT...]";
      this.przypadekSzczPitEdit.Properties.ShowFooter = false;
      this.przypadekSzczPitEdit.Properties.ShowHeader = false;
      this.przypadekSzczPitEdit.Properties.ValueMember = "Wartosc";
      this.przypadekSzczPitEdit.Size = new System.Drawing.Size(486, 32);
      this.przypadekSzczPitEdit.StyleController = this.layoutControl2;
      this.przypadekSzczPitEdit.TabIndex = 7;
      // 
      // przypadekSzczEdit
      // 
      this.przypadekSzczEdit.Location = new System.Drawing.Point(182, 41);
      this.przypadekSzczEdit.Name = "przypadekSzczEdit";
      this.przypadekSzczEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.przypadekSzczEdit.Properties.Appearance.Options.UseFont = true;
      this.przypadekSzczEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.przypadekSzczEdit.Properties.AppearanceDropDown.Options.UseFont = true;
      this.przypadekSzczEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.przypadekSzczEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
      this.przypadekSzczEdit.Properties.DisplayMember = "Nazwa";
      this.przypadekSzczEdit.Properties.ImmediatePopup = true;
      this.przypadekSzczEdit.Properties.NullText = "[Przypadek szczególny VAT...]";
      this.przypadekSzczEdit.Properties.ShowFooter = false;
      this.przypadekSzczEdit.Properties.ShowHeader = false;
      this.przypadekSzczEdit.Properties.ValueMember = "Wartosc";
      this.przypadekSzczEdit.Size = new System.Drawing.Size(486, 32);
      this.przypadekSzczEdit.StyleController = this.layoutControl2;
      this.przypadekSzczEdit.TabIndex = 6;
      this.przypadekSzczEdit.EditValueChanged += new System.EventHandler(this.PrzypadekSzczEdit_EditValueChanged);
      // 
      // odliczenieEdit
      // 
      this.odliczenieEdit.EditValue = "całkowite";
      this.odliczenieEdit.Location = new System.Drawing.Point(503, 3);
      this.odliczenieEdit.Name = "odliczenieEdit";
      this.odliczenieEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.odliczenieEdit.Properties.Appearance.Options.UseFont = true;
      this.odliczenieEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.odliczenieEdit.Properties.AppearanceDropDown.Options.UseFont = true;
      this.odliczenieEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.odliczenieEdit.Properties.Items.AddRange(new object[] {
            "całkowite",
            "proporcjonalne",
            "bez odliczenia"});
      this.odliczenieEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.odliczenieEdit.Size = new System.Drawing.Size(165, 32);
      this.odliczenieEdit.StyleController = this.layoutControl2;
      this.odliczenieEdit.TabIndex = 5;
      // 
      // rodzajEdit
      // 
      this.rodzajEdit.Location = new System.Drawing.Point(182, 3);
      this.rodzajEdit.Name = "rodzajEdit";
      this.rodzajEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.rodzajEdit.Properties.Appearance.Options.UseFont = true;
      this.rodzajEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
      this.rodzajEdit.Properties.AppearanceDropDown.Options.UseFont = true;
      this.rodzajEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.rodzajEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
      this.rodzajEdit.Properties.DisplayMember = "Nazwa";
      this.rodzajEdit.Properties.ImmediatePopup = true;
      this.rodzajEdit.Properties.NullText = "[Wybierz rodzaj]";
      this.rodzajEdit.Properties.ShowFooter = false;
      this.rodzajEdit.Properties.ShowHeader = false;
      this.rodzajEdit.Properties.ValueMember = "Wartosc";
      this.rodzajEdit.Size = new System.Drawing.Size(246, 32);
      this.rodzajEdit.StyleController = this.layoutControl2;
      this.rodzajEdit.TabIndex = 4;
      this.rodzajEdit.EditValueChanged += new System.EventHandler(this.RodzajEdit_EditValueChanged);
      // 
      // layoutControlGroup11
      // 
      this.layoutControlGroup11.AppearanceItemCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.layoutControlGroup11.AppearanceItemCaption.Options.UseFont = true;
      this.layoutControlGroup11.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup11.GroupBordersVisible = false;
      this.layoutControlGroup11.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4});
      this.layoutControlGroup11.Name = "Root";
      this.layoutControlGroup11.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup11.Size = new System.Drawing.Size(671, 114);
      this.layoutControlGroup11.Text = "Rodzaje";
      this.layoutControlGroup11.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.rodzajEdit;
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(431, 38);
      this.layoutControlItem1.Text = "Rodzaj:";
      this.layoutControlItem1.TextSize = new System.Drawing.Size(163, 18);
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.odliczenieEdit;
      this.layoutControlItem2.Location = new System.Drawing.Point(431, 0);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Size = new System.Drawing.Size(240, 38);
      this.layoutControlItem2.Text = "Odliczenie:";
      this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
      this.layoutControlItem2.TextSize = new System.Drawing.Size(64, 18);
      this.layoutControlItem2.TextToControlDistance = 5;
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.przypadekSzczEdit;
      this.layoutControlItem3.CustomizationFormText = "Przypadek szczególny VAT:";
      this.layoutControlItem3.Location = new System.Drawing.Point(0, 38);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new System.Drawing.Size(671, 38);
      this.layoutControlItem3.Text = "Przypadek szczególny VAT:";
      this.layoutControlItem3.TextSize = new System.Drawing.Size(163, 18);
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.przypadekSzczPitEdit;
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 76);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Size = new System.Drawing.Size(671, 38);
      this.layoutControlItem4.Text = "Przypadek szczególny PIT:";
      this.layoutControlItem4.TextSize = new System.Drawing.Size(163, 18);
      // 
      // InsertDekretZakupControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "InsertDekretZakupControl";
      this.Size = new System.Drawing.Size(712, 867);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl7)).EndInit();
      this.layoutControl7.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.typDekretuComboBoxEdit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dekretCheckEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.kontoItemBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(repositoryItemLookUpEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(repositoryItemTextEdit4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(repositoryItemTextEdit5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(repositoryItemTextEdit6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.kontaGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.kontaView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pozycjeGroupControl)).EndInit();
      this.pozycjeGroupControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pozycjeGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pozycjeView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.currencyItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.stawkaVatItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rodzajItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.daneGroupControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
      this.panelControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.niePodlegaKsiegowaniuCheck.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.opisEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.fvatNrEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nrRejEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.kategoriaEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ewidencjaEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataOtrzymaniaEdit.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataOtrzymaniaEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataWystawieniaEdit.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataWystawieniaEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataZakupuEdit.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataZakupuEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.odliczajPoZaplaceniuEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.miesiacRozlEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rokRozlEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataZaplatyEdit.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataZaplatyEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.terminEdit.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.terminEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.terminCheck.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dniEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pozycjaVatBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uwagiEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataKursyEdit.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataKursyEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.walutaEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vatRozlPrzezUslugobiorceCheck.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.PozycjeVat)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.oznaczenieLookUpEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
      this.xtraTabControl2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataDekretacjiEdit.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataDekretacjiEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.transakcjaVatEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.kontaLookUpEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.kwotaPlnTextEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.kwotaWalutaTextEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.opisTextEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
      this.layoutControl2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.przypadekSzczPitEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.przypadekSzczEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.odliczenieEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rodzajEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
