namespace Common.Scan.View.ViewControl.Insert
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraLayout;

    public partial class BaseInsertControl
    {
        protected LayoutControl layoutControl1;
        protected LayoutControlGroup layoutControlGroup1;
        protected GroupControl daneGroupControl;
        protected LayoutControl daneLayout;
        protected LayoutControlGroup daneLayoutGroup;
        protected PanelControl panelControl1;
        protected PanelControl panelControl3;
        protected GroupControl pozycjeGroupControl;
        protected DevExpress.XtraGrid.GridControl pozycjeGrid;
        protected DevExpress.XtraGrid.Views.Grid.GridView pozycjeView;
        protected PanelControl PozycjeVat;
        protected RepositoryItemTextEdit currencyItem;
        protected RepositoryItemLookUpEdit stawkaVatItem;
        protected RepositoryItemLookUpEdit rodzajItem;
        protected GridColumn colStawka;
        protected GridColumn colNetto;
        protected GridColumn colVat;
        protected GridColumn colBrutto;
        protected GridColumn colRodzaj;
        protected BindingSource pozycjaVatBindingSource;
        protected SimpleButton dodajButton;
        protected SimpleButton usunButton;
        protected Common.Scan.View.Inputs.KontrahentInput kontrahentInput;
        protected Common.Scan.View.Inputs.KodyJpkInput kodyJpkInput;
        protected LookUpEdit ewidencjaEdit;
        protected LookUpEdit kategoriaEdit;
        protected LookUpEdit oznaczenieLookUpEdit;
        protected LookUpEdit transakcjaVatEdit;
        protected TextEdit fvatNrEdit;
        protected TextEdit nrRejEdit;
        protected ComboBoxEdit opisEdit;
        protected TextEdit uwagiEdit;
        protected TextEdit rokRozlEdit;
        protected TextEdit miesiacRozlEdit;
        protected TextEdit dniEdit;
        protected DateEdit dataOtrzymaniaEdit;
        protected DateEdit dataWystawieniaEdit;
        protected DateEdit dataZakupuEdit;
        protected DateEdit dataZaplatyEdit;
        protected DateEdit terminEdit;
        protected DateEdit dataKursyEdit;
        protected DateEdit dataDekretacjiEdit;
        protected CheckEdit niePodlegaKsiegowaniuCheck;
        protected CheckEdit odliczajPoZaplaceniuEdit;
        protected CheckEdit terminCheck;
        protected CheckEdit vatRozlPrzezUslugobiorceCheck;
        protected ComboBoxEdit walutaEdit;
        protected LabelControl kursLabel;
        protected LayoutControlItem dataOtrzymaniaItem;
        protected LayoutControlItem dataWystawieniaItem;
        protected LayoutControlItem layoutControlItem32;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage2;

        /// <summary>
        /// Creates the form: the document group (contractor, register, number, dates, period,
        /// payment and a panel for the register's own fields), the lines group and the tabs of
        /// notes and currency.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new LayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.daneGroupControl = new GroupControl();
            this.daneLayout = new LayoutControl();
            this.daneLayoutGroup = new LayoutControlGroup();
            this.panelControl1 = new PanelControl();
            this.panelControl3 = new PanelControl();
            this.pozycjeGroupControl = new GroupControl();
            this.pozycjeGrid = new DevExpress.XtraGrid.GridControl();
            this.pozycjeView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.PozycjeVat = new PanelControl();
            this.currencyItem = new RepositoryItemTextEdit();
            this.stawkaVatItem = new RepositoryItemLookUpEdit();
            this.rodzajItem = new RepositoryItemLookUpEdit();
            this.colStawka = new GridColumn();
            this.colNetto = new GridColumn();
            this.colVat = new GridColumn();
            this.colBrutto = new GridColumn();
            this.colRodzaj = new GridColumn();
            this.pozycjaVatBindingSource = new BindingSource();
            this.dodajButton = new SimpleButton();
            this.usunButton = new SimpleButton();
            this.kontrahentInput = new Common.Scan.View.Inputs.KontrahentInput();
            this.kodyJpkInput = new Common.Scan.View.Inputs.KodyJpkInput();
            this.ewidencjaEdit = new LookUpEdit();
            this.kategoriaEdit = new LookUpEdit();
            this.oznaczenieLookUpEdit = new LookUpEdit();
            this.transakcjaVatEdit = new LookUpEdit();
            this.fvatNrEdit = new TextEdit();
            this.nrRejEdit = new TextEdit();
            this.opisEdit = new ComboBoxEdit();
            this.uwagiEdit = new TextEdit();
            this.rokRozlEdit = new TextEdit();
            this.miesiacRozlEdit = new TextEdit();
            this.dniEdit = new TextEdit();
            this.dataOtrzymaniaEdit = new DateEdit();
            this.dataWystawieniaEdit = new DateEdit();
            this.dataZakupuEdit = new DateEdit();
            this.dataZaplatyEdit = new DateEdit();
            this.terminEdit = new DateEdit();
            this.dataKursyEdit = new DateEdit();
            this.dataDekretacjiEdit = new DateEdit();
            this.niePodlegaKsiegowaniuCheck = new CheckEdit();
            this.odliczajPoZaplaceniuEdit = new CheckEdit();
            this.terminCheck = new CheckEdit();
            this.vatRozlPrzezUslugobiorceCheck = new CheckEdit();
            this.walutaEdit = new ComboBoxEdit();
            this.kursLabel = new LabelControl();
            this.dataOtrzymaniaItem = new LayoutControlItem();
            this.dataWystawieniaItem = new LayoutControlItem();
            this.layoutControlItem32 = new LayoutControlItem();
            this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.SuspendLayout();

            // The document.
            this.daneGroupControl.Text = "Dane faktury";
            this.ewidencjaEdit.Properties.DisplayMember = "Nazwa";
            this.ewidencjaEdit.Properties.ValueMember = "ID";
            this.kategoriaEdit.Properties.DisplayMember = "Kod";
            this.kategoriaEdit.Properties.ValueMember = "ID";
            this.oznaczenieLookUpEdit.Properties.DisplayMember = "Kod";
            this.oznaczenieLookUpEdit.Properties.ValueMember = "Kod";
            this.niePodlegaKsiegowaniuCheck.Properties.Caption = "Nie podlega księgowaniu";
            this.odliczajPoZaplaceniuEdit.Properties.Caption = "Odliczaj VAT po zapłacie";
            this.terminCheck.Properties.Caption = "Termin";
            this.vatRozlPrzezUslugobiorceCheck.Properties.Caption = "VAT rozliczany przez usługobiorcę";
            this.dataOtrzymaniaItem.Text = "Data otrzymania:";
            this.dataWystawieniaItem.Text = "Data wystawienia:";
            var g = this.daneLayoutGroup;
            g.GroupBordersVisible = false;
            g.Size = new Size(730, 330);
            Item(g, new LayoutControlItem(), this.kontrahentInput, "Kontrahent:", 0, 0, 730, 30);
            Item(g, new LayoutControlItem(), this.ewidencjaEdit, "Ewidencja:", 0, 32, 300, 30);
            Item(g, new LayoutControlItem(), this.fvatNrEdit, "Numer:", 300, 32, 280, 30);
            Item(g, new LayoutControlItem(), this.nrRejEdit, "Nr rej.:", 580, 32, 150, 30);
            Item(g, new LayoutControlItem(), this.kategoriaEdit, "Kategoria:", 0, 64, 300, 30);
            Item(g, new LayoutControlItem(), this.opisEdit, "Opis:", 300, 64, 430, 30);
            Item(g, this.dataOtrzymaniaItem, this.dataOtrzymaniaEdit, this.dataOtrzymaniaItem.Text, 0, 96, 245, 30);
            Item(g, this.dataWystawieniaItem, this.dataWystawieniaEdit, this.dataWystawieniaItem.Text, 245, 96, 245, 30);
            Item(g, new LayoutControlItem(), this.dataZakupuEdit, "Data zakupu:", 490, 96, 240, 30);
            Item(g, new LayoutControlItem(), this.rokRozlEdit, "Rok VAT:", 0, 128, 150, 30);
            Item(g, new LayoutControlItem(), this.miesiacRozlEdit, "Miesiąc:", 150, 128, 120, 30);
            Item(g, new LayoutControlItem(), this.odliczajPoZaplaceniuEdit, "", 270, 128, 250, 30);
            Item(g, new LayoutControlItem(), this.dataZaplatyEdit, "Data zapłaty:", 520, 128, 210, 30);
            Item(g, new LayoutControlItem(), this.terminCheck, "", 0, 160, 90, 30);
            Item(g, new LayoutControlItem(), this.dniEdit, "Dni:", 90, 160, 110, 30);
            Item(g, new LayoutControlItem(), this.terminEdit, "", 200, 160, 160, 30);
            Item(g, new LayoutControlItem(), this.niePodlegaKsiegowaniuCheck, "", 360, 160, 370, 30);
            Item(g, new LayoutControlItem(), this.kodyJpkInput, "Kody JPK:", 0, 192, 450, 30);
            Item(g, new LayoutControlItem(), this.oznaczenieLookUpEdit, "Oznaczenie:", 450, 192, 280, 30);
            Item(g, this.layoutControlItem32, this.vatRozlPrzezUslugobiorceCheck, "", 0, 224, 730, 28);
            Item(g, new LayoutControlItem(), this.panelControl1, "", 0, 254, 730, 74);
            this.daneLayout.Dock = DockStyle.Fill;
            this.daneLayout.Root = g;
            this.daneGroupControl.Controls.Add(this.daneLayout);

            // The lines.
            this.pozycjeGroupControl.Text = "Pozycje";
            this.pozycjaVatBindingSource.DataSource = typeof(Fk.Insert.Classes.PozycjaVat);
            this.stawkaVatItem.DisplayMember = "Nazwa";
            this.stawkaVatItem.ValueMember = "ID";
            this.rodzajItem.DisplayMember = "Nazwa";
            this.rodzajItem.ValueMember = "Wartosc";
            Column(this.colStawka, "IDStawkaVat", "Stawka", this.stawkaVatItem);
            Column(this.colNetto, "Netto", "Netto", this.currencyItem);
            Column(this.colVat, "VAT", "VAT", this.currencyItem);
            Column(this.colBrutto, "Brutto", "Brutto", this.currencyItem);
            Column(this.colRodzaj, "RodzajID", "Rodzaj", this.rodzajItem);
            this.pozycjeGrid.MainView = this.pozycjeView;
            this.pozycjeView.GridControl = this.pozycjeGrid;
            this.pozycjeGrid.DataSource = this.pozycjaVatBindingSource;
            this.pozycjeGrid.Dock = DockStyle.Fill;
            this.dodajButton.Text = "Dodaj";
            this.usunButton.Text = "Usuń";
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            buttons.Controls.AddRange(new Control[] { this.dodajButton, this.usunButton });
            this.pozycjeGroupControl.Controls.Add(this.pozycjeGrid);
            this.pozycjeGroupControl.Controls.Add(buttons);

            // Notes, posting date and VAT transaction; currency.
            this.xtraTabPage1.Text = "Uwagi";
            this.uwagiEdit.Dock = DockStyle.Top;
            this.panelControl3.Dock = DockStyle.Fill;
            this.panelControl3.Controls.Add(this.transakcjaVatEdit);
            this.panelControl3.Controls.Add(this.dataDekretacjiEdit);
            this.panelControl3.Controls.Add(this.uwagiEdit);
            this.transakcjaVatEdit.Dock = DockStyle.Top;
            this.dataDekretacjiEdit.Dock = DockStyle.Top;
            this.xtraTabPage1.Controls.Add(this.panelControl3);
            this.xtraTabPage2.Text = "Waluta";
            this.kursLabel.Dock = DockStyle.Top;
            this.dataKursyEdit.Dock = DockStyle.Top;
            this.walutaEdit.Dock = DockStyle.Top;
            this.xtraTabPage2.Controls.AddRange(new Control[] { this.kursLabel, this.dataKursyEdit, this.walutaEdit });
            this.xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtraTabPage1, this.xtraTabPage2 });

            // The groups one under another.
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Size = new Size(740, 830);
            Item(this.layoutControlGroup1, new LayoutControlItem(), this.daneGroupControl, "", 0, 0, 740, 360);
            Item(this.layoutControlGroup1, new LayoutControlItem(), this.pozycjeGroupControl, "", 0, 360, 740, 300);
            Item(this.layoutControlGroup1, new LayoutControlItem(), this.xtraTabControl2, "", 0, 660, 740, 160);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.AutoScroll = true;
            this.layoutControl1.Root = this.layoutControlGroup1;

            // Handlers.
            this.dodajButton.Click += (s, e) => AddPozycja();
            this.usunButton.Click += (s, e) => { if (pozycjeView.GetFocusedRow() != null) pozycjaVatBindingSource.Remove(pozycjeView.GetFocusedRow()); };
            this.dataOtrzymaniaEdit.EditValueChanged += (s, e) => OnData1Changed();
            this.dataWystawieniaEdit.EditValueChanged += (s, e) => OnData2Changed();

            this.Controls.Add(this.layoutControl1);
            this.Name = "BaseInsertControl";
            this.Size = new Size(760, 860);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Puts a control into a layout group at the item's place.
        /// </summary>
        private static void Item(LayoutControlGroup group, LayoutControlItem item, Control control, string text, int x, int y, int width, int height)
        {
            item.Control = control;
            item.Text = text;
            item.TextVisible = !string.IsNullOrEmpty(text);
            item.Location = new Point(x, y);
            item.Size = new Size(width, height);
            group.Items.Add(item);
        }

        private void Column(GridColumn column, string field, string caption, RepositoryItem edit)
        {
            column.FieldName = field;
            column.Caption = caption;
            column.ColumnEdit = edit;
            column.Visible = true;
            this.pozycjeView.Columns.Add(column);
        }
    }
}
