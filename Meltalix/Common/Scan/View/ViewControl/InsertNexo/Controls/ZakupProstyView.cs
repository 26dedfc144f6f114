/*
 * Edits one nexo VAT register entry: a register lookup, a VAT period date, a currency control and
 * a grid bound to a list of VAT lines. Data enters from a scanned invoice through SetScanSource or
 * from an existing entry through GetDataFromFK. It leaves through CommitData into the entry and
 * through NewFaktura back into the invoice. LoadDataSources must run before either load, because
 * it fills the register list and the rate lookup that the lines refer to. The two buttons call
 * back into the parent posting control.
 */
using Common.Enums;
using Common.Functions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Fk.InsertNexo.ApiItems;
using Meltalix.Business;
using Meltalix.Data.Items;
using Meltalix.Lang;
using MeltalixOCR.DaneFaktury;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Common.Scan.View.ViewControl.InsertNexo.Controls
{
    /// <summary>
    /// The simple details of a nexo purchase entry: the VAT register (the purchase list for a
    /// purchase, the sales list otherwise), VAT period, currency and one line per VAT rate, with
    /// the buttons that add a line and create the missing contractor.
    /// </summary>
    public class ZakupProstyView : XtraUserControl, IInsertNexoSzczegolyControl
    {
        /// <summary>
        /// Supplies the program and the register kind. Nexo casts its ProgramFk on every access, so
        /// a program that is not an IInsertNexoFkClass makes the constructor throw at
        /// walutaControl.Init.
        /// </summary>
        private readonly FkViewParams fkViewParams;
        private readonly LookUpEdit rejestrEdit = new LookUpEdit { Dock = DockStyle.Top };
        private readonly DateEdit okresVatEdit = new DateEdit { Dock = DockStyle.Top };
        private readonly WalutaControl walutaControl = new WalutaControl { Dock = DockStyle.Top };
        private readonly GridControl grid = new GridControl { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
        // A line's rate is picked from the program's rates.
        private readonly RepositoryItemLookUpEdit stawkaVatItem = new RepositoryItemLookUpEdit { DisplayMember = "Nazwa", ValueMember = "ID" };
        /// <summary>
        /// The one list that the grid, RazemBrutto, loading, validation and commit all share.
        /// Adding or removing items raises list events, which the bound grid shows at once.
        /// </summary>
        private readonly BindingList<PozycjaVatInsertNexo> pozycje = new BindingList<PozycjaVatInsertNexo>();
        private readonly DXErrorProvider errorProvider;

        private IInsertNexoFkClass Nexo => (IInsertNexoFkClass)fkViewParams.ProgramFk;

        public DateTime OkresVat => okresVatEdit.DateTime;
        /// <summary>
        /// Is 0 when there are no lines. For example, lines with gross 123.00 and 50.00 give
        /// 173.00.
        /// </summary>
        public decimal RazemBrutto => pozycje.Sum(p => p.Brutto);
        public bool WidokZlozony { get; private set; }
        public GridView GridView { get; } = new GridView();

        public ZakupProstyView(ContextApp context, FkViewParams fkViewParams, bool widokZlozony, BaseInsertNexoControl parent)
        {
            this.fkViewParams = fkViewParams;
            WidokZlozony = widokZlozony;
            errorProvider = new DXErrorProvider(this);
            grid.MainView = GridView;
            GridView.GridControl = grid;
            foreach (var c in new[] { ("IDStawkaVat", "Stawka VAT"), ("Netto", "Netto"), ("VAT", "VAT"), ("Brutto", "Brutto") })
                GridView.Columns.Add(new GridColumn { FieldName = c.Item1, Caption = c.Item2, Visible = true, ColumnEdit = c.Item1 == "IDStawkaVat" ? stawkaVatItem : null });
            // Bound after its columns are made: a view without columns would show every property.
            grid.DataSource = pozycje;
            // The control's own line and contractor actions.
            var dodajPozycjeButton = new SimpleButton { Text = "Dodaj pozycję", AutoSize = true };
            var dodajKontrahentaButton = new SimpleButton { Text = "Dodaj kontrahenta", AutoSize = true };
            // The lambdas capture parent, so a null parent only fails when a button is clicked.
            dodajPozycjeButton.Click += (s, e) => parent.AddPozycja();
            dodajKontrahentaButton.Click += (s, e) => parent.CreateKontrahent();
            przyciski.Controls.Add(dodajPozycjeButton);
            przyciski.Controls.Add(dodajKontrahentaButton);
            // Docking runs from the last added control to the first. So rejestrEdit sits topmost,
            // then the period, currency and buttons, and the Fill grid added first takes the space
            // left.
            Controls.Add(grid);
            Controls.Add(przyciski);
            Controls.Add(walutaControl);
            Controls.Add(okresVatEdit);
            Controls.Add(rejestrEdit);
            walutaControl.Init(Nexo);
        }

        public void LoadDataSources()
        {
            // Only the Zakupu kind gets the purchase registers; every other kind gets the sales
            // ones.
            var rejestry = fkViewParams.TypRejestru == TypRejestru.Zakupu ? Nexo.RejestryVatZakupu : Nexo.RejestryVatSprzedazy;
            rejestrEdit.Properties.DataSource = rejestry;
            rejestrEdit.Properties.DisplayMember = "Kod";
            rejestrEdit.Properties.ValueMember = "ID";
            rejestrEdit.Properties.ForceInitialize();
            // The first register is preselected. An empty list leaves the value null, which
            // ValidateData then reports.
            rejestrEdit.EditValue = rejestry.FirstOrDefault()?.ID;
            stawkaVatItem.DataSource = Nexo.NazwyStawekVat;
            walutaControl.LoadSource();
        }

        /// <summary>
        /// The VAT period is the invoice date; each scanned VAT line becomes a line of the rate of
        /// its name.
        /// </summary>
        public void SetScanSource(Faktura faktura)
        {
            faktura.Data.Data.ParseDateFirstMonthDay(out var data);
            okresVatEdit.DateTime = data;
            // An unrecognised scan has no lines.
            foreach (var line in faktura.PozycjeFvat.PozycjaNr ?? new NrPozycjiClass[0])
            {
                var poz = NewPozycja();
                poz.Init(line.KwotaNetto, line.KwotaVat, line.KwotaNetto + line.KwotaVat,
                    Nexo.NazwyStawekVat.FirstOrDefault(s => string.Equals(s.Nazwa, line.StawkaVat, StringComparison.OrdinalIgnoreCase))?.ID);
                pozycje.Add(poz);
            }
            walutaControl.SetScanSource(faktura);
        }

        public void NewFaktura(Faktura faktura)
        {
            // Replaces the invoice's lines with the grid's lines, numbered from 1 in list order. A
            // line without a rate gets a null rate name.
            faktura.PozycjeFvat.PozycjaNr = pozycje.Select((p, i) => new NrPozycjiClass { LpPozycji = i + 1, KwotaNetto = p.Netto, KwotaVat = p.VAT, StawkaVat = p.StawkaVat?.Nazwa }).ToArray();
            walutaControl.NewFaktura(faktura);
        }

        public void GetDataFromFK(RejestrVatInsertNexoItem rVat)
        {
            rejestrEdit.EditValue = rVat.Rejestr?.ID;
            okresVatEdit.EditValue = rVat.MiesiacOdliczenia;
            // Appends to whatever lines the list already holds; it does not clear them first.
            rVat.Pozycje.ForEach(pozycje.Add);
            walutaControl.GetDataFromFK(rVat);
        }

        public void CommitData(RejestrVatInsertNexoItem rVat)
        {
            rVat.TypRejestru = fkViewParams.TypRejestru;
            // Null when no register is selected or the selected row is not a RejestrVatNexoItem.
            rVat.Rejestr = rejestrEdit.GetSelectedDataRow() as RejestrVatNexoItem;
            rVat.MiesiacOdliczenia = okresVatEdit.DateTime;
            // Adds the same line objects to the entry, after any lines it already holds.
            rVat.Pozycje.AddRange(pozycje);
            // The simple view has no vehicle fields: the first entries of the program's lists.
            rVat.EkspoatacjaPojazdu = Nexo.EkspoatacjePojazdu.FirstOrDefault();
            // Null when the program's list is empty.
            rVat.UjecieWKosztach = Nexo.DoUjeciaWKosztachList.FirstOrDefault()?.ID;
            walutaControl.CommitData(rVat);
        }

        /// <summary>
        /// An entry needs a register and at least one line.
        /// </summary>
        public bool ValidateData()
        {
            // Clears earlier results first, so a field corrected since the last check no longer
            // shows an error.
            errorProvider.ClearErrors();
            if (rejestrEdit.GetSelectedDataRow() == null)
                errorProvider.SetError(rejestrEdit, "Wybierz rejestr VAT");
            if (pozycje.Count == 0)
                errorProvider.SetError(grid, MainLang.InvoiceNoItems);
            // False if either the register or the lines check set an error.
            return !errorProvider.HasErrors;
        }

        public void AddPozycjaVat()
        {
            pozycje.Add(NewPozycja());
        }

        public void DeletePozycjaVat()
        {
            // Does nothing when no row is focused or the focused row is not a line.
            if (GridView.GetFocusedRow() is PozycjaVatInsertNexo poz)
                pozycje.Remove(poz);
        }

        public void SetReadOnly()
        {
            rejestrEdit.ReadOnly = true;
            okresVatEdit.ReadOnly = true;
            walutaControl.SetReadOnly();
            GridView.OptionsBehavior.Editable = false;
            // Disabling the panel disables both of its buttons.
            przyciski.Enabled = false;
        }

        public void KontrahentChange(KontrahentItem kontrahent)
        {
        }

        public void AfterInit()
        {
        }

        /// <summary>
        /// A new document date moves the VAT period to it and the rate date to the day before.
        /// </summary>
        public void ChangeDataDokumentu(DateTime data)
        {
            okresVatEdit.DateTime = data;
            // The rate is asked for the day before the document date, e.g. 15 March gives 14
            // March.
            walutaControl.PobierzKurs(data.AddDays(-1));
        }

        public void LoadWidokProsty()
        {
            // Only the flag changes here; nothing else is rebuilt.
            WidokZlozony = false;
        }

        public void LoadWidokZlozony()
        {
            WidokZlozony = true;
        }

        private PozycjaVatInsertNexo NewPozycja()
        {
            // Each new line gets the program, the register kind and the program's rate list.
            return new PozycjaVatInsertNexo(Nexo, fkViewParams.TypRejestru, Nexo.NazwyStawekVat);
        }
    }
}
