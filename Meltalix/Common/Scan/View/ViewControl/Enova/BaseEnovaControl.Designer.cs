namespace Common.Scan.View.ViewControl.Enova
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraLayout;

    public partial class BaseEnovaControl
    {
        /// <summary>
        /// Creates the form: the contractor, document, dates, VAT, lines and payments groups one
        /// under another.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl1 = new LayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.groupControl1 = new GroupControl();
            this.groupControl2 = new GroupControl();
            this.groupControl3 = new GroupControl();
            this.groupControl4 = new GroupControl();
            this.groupControl5 = new GroupControl();
            this.groupControl6 = new GroupControl();
            this.layoutControl2 = new LayoutControl();
            this.layoutControl3 = new LayoutControl();
            this.layoutControl4 = new LayoutControl();
            this.layoutControl5 = new LayoutControl();
            this.layoutControl6 = new LayoutControl();
            this.layoutControl7 = new LayoutControl();
            this.layoutControlGroup2 = new LayoutControlGroup();
            this.layoutControlGroup3 = new LayoutControlGroup();
            this.layoutControlGroup4 = new LayoutControlGroup();
            this.layoutControlGroup5 = new LayoutControlGroup();
            this.layoutControlGroup6 = new LayoutControlGroup();
            this.layoutControlGroup7 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.layoutControlItem8 = new LayoutControlItem();
            this.layoutControlItem9 = new LayoutControlItem();
            this.layoutControlItem10 = new LayoutControlItem();
            this.layoutControlItem11 = new LayoutControlItem();
            this.layoutControlItem12 = new LayoutControlItem();
            this.layoutControlItem13 = new LayoutControlItem();
            this.layoutControlItem14 = new LayoutControlItem();
            this.layoutControlItem15 = new LayoutControlItem();
            this.layoutControlItem16 = new LayoutControlItem();
            this.layoutControlItem17 = new LayoutControlItem();
            this.layoutControlItem18 = new LayoutControlItem();
            this.layoutControlItem19 = new LayoutControlItem();
            this.layoutControlItem20 = new LayoutControlItem();
            this.layoutControlItem21 = new LayoutControlItem();
            this.layoutControlItem22 = new LayoutControlItem();
            this.layoutControlItem24 = new LayoutControlItem();
            this.layoutControlItem26 = new LayoutControlItem();
            this.layoutControlItem27 = new LayoutControlItem();
            this.layoutControlItem28 = new LayoutControlItem();
            this.layoutControlItem30 = new LayoutControlItem();
            this.layoutControlItem31 = new LayoutControlItem();
            this.layoutControlItem32 = new LayoutControlItem();
            this.layoutControlItem33 = new LayoutControlItem();
            this.layoutControlItem34 = new LayoutControlItem();
            this.layoutControlItem35 = new LayoutControlItem();
            this.layoutControlItem36 = new LayoutControlItem();
            this.layoutControlItem37 = new LayoutControlItem();
            this.kontrahentInput = new Common.Scan.View.Inputs.KontrahentInput();
            this.kodyJpkInput = new Common.Scan.View.Inputs.KodyJpkInput();
            this.rodzajPodmiotuEdit = new LookUpEdit();
            this.statusPomiotuEdit = new LookUpEdit();
            this.definicjaEdit = new LookUpEdit();
            this.numerEdit = new TextEdit();
            this.numerDodatkowyEdit = new TextEdit();
            this.nrFvatEdit = new TextEdit();
            this.opisEdit = new ComboBoxEdit();
            this.korekdaDoEdit = new ButtonEdit();
            this.nrKorygowanegoEdit = new TextEdit();
            this.wartoscEdit = new TextEdit();
            this.dataWplywuEdit = new DateEdit();
            this.dataEwidencjiEdit = new DateEdit();
            this.dataWystawieniaEdit = new DateEdit();
            this.dataOperacjiEdit = new DateEdit();
            this.dataZaewidencjonowaniaEdit = new DateEdit();
            this.podlegaVatCheck = new CheckEdit();
            this.powstanieObowEdit = new LookUpEdit();
            this.addButton = new SimpleButton();
            this.deleteButton = new SimpleButton();
            this.podzielButton = new SimpleButton();
            this.newPlatnoscBtn = new DropDownButton();
            this.deletePlanoscBtn = new SimpleButton();
            this.pozycjeGrid = new DevExpress.XtraGrid.GridControl();
            this.pozycjeView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.platnosciGrid = new DevExpress.XtraGrid.GridControl();
            this.platnosciView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pozycjaVatEnovaBindingSource = new BindingSource(this.components);
            this.platnoscItemBindingSource = new BindingSource(this.components);
            this.stawkaVatItem = new RepositoryItemLookUpEdit();
            this.odliczeniaItem = new RepositoryItemLookUpEdit();
            this.rodzajItem = new RepositoryItemLookUpEdit();
            this.grupaItem = new RepositoryItemLookUpEdit();
            this.sposobZaplatyItem = new RepositoryItemLookUpEdit();
            this.ewidencjaSpItem = new RepositoryItemLookUpEdit();
            this.colStawka = new GridColumn();
            this.colNetto = new GridColumn();
            this.colVat = new GridColumn();
            this.colBrutto = new GridColumn();
            this.colOdliczenia = new GridColumn();
            this.colRodzaj = new GridColumn();
            this.colNss = new GridColumn();
            this.colPsd = new GridColumn();
            this.colGrupa = new GridColumn();
            this.colSposobZaplaty = new GridColumn();
            this.colEwidencjaSP = new GridColumn();
            this.colTermin = new GridColumn();
            this.colKwota = new GridColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            this.zobowiazanieBtn = new DevExpress.XtraBars.BarButtonItem();
            this.naleznoscBtn = new DevExpress.XtraBars.BarButtonItem();
            this.SuspendLayout();

            // Contractor.
            this.groupControl3.Text = "Kontrahent";
            this.groupControl3.CustomHeaderButtons.Add(new DevExpress.XtraEditors.ButtonPanel.BaseButton("Lista") { Tag = "KntList" });
            foreach (var edit in new[] { this.rodzajPodmiotuEdit, this.statusPomiotuEdit })
            {
                edit.Properties.DisplayMember = "Nazwa";
                edit.Properties.ValueMember = "Wartosc";
            }
            Group(this.groupControl3, this.layoutControl2, this.layoutControlGroup2, 70);
            Item(this.layoutControlGroup2, this.layoutControlItem37, this.kontrahentInput, "Kontrahent:", 0, 0, 740, 30);
            Item(this.layoutControlGroup2, this.layoutControlItem9, this.rodzajPodmiotuEdit, "Rodzaj podmiotu:", 0, 32, 370, 30);
            Item(this.layoutControlGroup2, this.layoutControlItem10, this.statusPomiotuEdit, "Status podmiotu:", 370, 32, 370, 30);

            // Document: definition, numbers, description, correction, value.
            this.groupControl1.Text = "Dokument";
            this.definicjaEdit.Properties.DisplayMember = "Kod";
            this.definicjaEdit.Properties.ValueMember = "Kod";
            this.korekdaDoEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Glyph) { Caption = "..." } });
            Group(this.groupControl1, this.layoutControl3, this.layoutControlGroup3, 130);
            Item(this.layoutControlGroup3, this.layoutControlItem11, this.definicjaEdit, "Definicja:", 0, 0, 250, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem12, this.numerEdit, "Numer:", 250, 0, 250, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem13, this.numerDodatkowyEdit, "Nr dodatkowy:", 500, 0, 240, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem14, this.nrFvatEdit, "Nr faktury:", 0, 32, 370, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem5, this.wartoscEdit, "Wartość:", 370, 32, 370, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem20, this.korekdaDoEdit, "Korekta do:", 0, 64, 370, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem19, this.nrKorygowanegoEdit, "Nr korygowanego:", 370, 64, 370, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem15, this.opisEdit, "Opis:", 0, 96, 740, 30);

            // Dates.
            this.groupControl2.Text = "Daty";
            Group(this.groupControl2, this.layoutControl4, this.layoutControlGroup4, 70);
            Item(this.layoutControlGroup4, this.layoutControlItem16, this.dataWplywuEdit, "Data wpływu:", 0, 0, 245, 30);
            Item(this.layoutControlGroup4, this.layoutControlItem17, this.dataEwidencjiEdit, "Data ewidencji:", 245, 0, 245, 30);
            Item(this.layoutControlGroup4, this.layoutControlItem18, this.dataWystawieniaEdit, "Data wystaw.:", 490, 0, 250, 30);
            Item(this.layoutControlGroup4, this.layoutControlItem21, this.dataOperacjiEdit, "Data operacji:", 0, 32, 245, 30);
            Item(this.layoutControlGroup4, this.layoutControlItem22, this.dataZaewidencjonowaniaEdit, "Zaewidencjonowano:", 245, 32, 245, 30);

            // VAT.
            this.groupControl4.Text = "VAT";
            this.podlegaVatCheck.Properties.Caption = "Podlega VAT";
            this.podlegaVatCheck.Checked = true;
            this.powstanieObowEdit.Properties.DisplayMember = "Nazwa";
            this.powstanieObowEdit.Properties.ValueMember = "ID";
            Group(this.groupControl4, this.layoutControl6, this.layoutControlGroup6, 70);
            Item(this.layoutControlGroup6, this.layoutControlItem28, this.podlegaVatCheck, "", 0, 0, 150, 30);
            Item(this.layoutControlGroup6, this.layoutControlItem30, this.powstanieObowEdit, "Powstanie obowiązku:", 150, 0, 590, 30);
            Item(this.layoutControlGroup6, this.layoutControlItem27, this.kodyJpkInput, "Kody JPK:", 0, 32, 740, 30);

            // Lines.
            this.groupControl5.Text = "Pozycje";
            this.pozycjaVatEnovaBindingSource.DataSource = typeof(Fk.Enova.Classes.PozycjaVatEnova);
            this.stawkaVatItem.DisplayMember = "Nazwa";
            this.stawkaVatItem.ValueMember = "ID";
            foreach (var item in new[] { this.odliczeniaItem, this.rodzajItem, this.grupaItem })
            {
                item.DisplayMember = "Nazwa";
                item.ValueMember = "Wartosc";
            }
            Column(this.pozycjeView, this.colStawka, "IDStawkaVat", "Stawka", this.stawkaVatItem);
            Column(this.pozycjeView, this.colNetto, "Netto", "Netto", null);
            Column(this.pozycjeView, this.colVat, "VAT", "VAT", null);
            Column(this.pozycjeView, this.colBrutto, "Brutto", "Brutto", null);
            Column(this.pozycjeView, this.colOdliczenia, "OdliczenieID", "Odliczenia", this.odliczeniaItem);
            Column(this.pozycjeView, this.colRodzaj, "", "Rodzaj", this.rodzajItem);
            Column(this.pozycjeView, this.colGrupa, "", "Grupa", this.grupaItem);
            Column(this.pozycjeView, this.colNss, "", "NSS", null);
            Column(this.pozycjeView, this.colPsd, "", "PSD", null);
            Grid(this.pozycjeGrid, this.pozycjeView, this.pozycjaVatEnovaBindingSource);
            this.addButton.Text = "Dodaj";
            this.deleteButton.Text = "Usuń";
            this.podzielButton.Text = "Podziel 50/50";
            Group(this.groupControl5, this.layoutControl5, this.layoutControlGroup5, 210);
            Item(this.layoutControlGroup5, this.layoutControlItem35, this.addButton, "", 0, 0, 100, 28);
            Item(this.layoutControlGroup5, this.layoutControlItem36, this.deleteButton, "", 100, 0, 100, 28);
            Item(this.layoutControlGroup5, this.layoutControlItem24, this.podzielButton, "", 200, 0, 120, 28);
            Item(this.layoutControlGroup5, this.layoutControlItem31, this.pozycjeGrid, "", 0, 30, 740, 175);

            // Payments: a new one is a liability or a receivable, chosen by the menu.
            this.groupControl6.Text = "Płatności";
            this.platnoscItemBindingSource.DataSource = typeof(Fk.Enova.Classes.PlatnoscItem);
            this.sposobZaplatyItem.DisplayMember = "Nazwa";
            this.ewidencjaSpItem.DisplayMember = "Nazwa";
            Column(this.platnosciView, this.colSposobZaplaty, "SposobZaplaty", "Sposób zapłaty", this.sposobZaplatyItem);
            Column(this.platnosciView, this.colEwidencjaSP, "EwidencjaSP", "Ewidencja", this.ewidencjaSpItem);
            Column(this.platnosciView, this.colTermin, "Termin", "Termin", null);
            Column(this.platnosciView, this.colKwota, "Kwota", "Kwota", null);
            Grid(this.platnosciGrid, this.platnosciView, this.platnoscItemBindingSource);
            this.zobowiazanieBtn.Caption = "Zobowiązanie";
            this.zobowiazanieBtn.Tag = "zobowiazanie";
            this.naleznoscBtn.Caption = "Należność";
            this.naleznoscBtn.Tag = "naleznosc";
            this.popupMenu1.ItemLinks.Add(this.zobowiazanieBtn);
            this.popupMenu1.ItemLinks.Add(this.naleznoscBtn);
            this.newPlatnoscBtn.DropDownControl = this.popupMenu1;
            this.newPlatnoscBtn.Text = "Nowy";
            this.newPlatnoscBtn.Tag = "zobowiazanie";
            this.deletePlanoscBtn.Text = "Usuń";
            Group(this.groupControl6, this.layoutControl7, this.layoutControlGroup7, 170);
            Item(this.layoutControlGroup7, this.layoutControlItem32, this.newPlatnoscBtn, "", 0, 0, 150, 28);
            Item(this.layoutControlGroup7, this.layoutControlItem34, this.deletePlanoscBtn, "", 150, 0, 100, 28);
            Item(this.layoutControlGroup7, this.layoutControlItem33, this.platnosciGrid, "", 0, 30, 740, 135);

            // The groups one under another on the tab.
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.AutoScroll = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Size = new Size(750, 880);
            Item(this.layoutControlGroup1, this.layoutControlItem3, this.groupControl3, "", 0, 0, 750, 100);
            Item(this.layoutControlGroup1, this.layoutControlItem1, this.groupControl1, "", 0, 100, 750, 160);
            Item(this.layoutControlGroup1, this.layoutControlItem2, this.groupControl2, "", 0, 260, 750, 100);
            Item(this.layoutControlGroup1, this.layoutControlItem7, this.groupControl4, "", 0, 360, 750, 100);
            Item(this.layoutControlGroup1, this.layoutControlItem8, this.groupControl5, "", 0, 460, 750, 240);
            Item(this.layoutControlGroup1, this.layoutControlItem26, this.groupControl6, "", 0, 700, 750, 200);
            this.xtraTabPage1.Text = "Podstawowe";
            this.xtraTabPage1.Controls.Add(this.layoutControl1);
            this.xtraTabControl1.Dock = DockStyle.Fill;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtraTabPage1 });

            // Handlers.
            this.groupControl3.CustomButtonClick += new DevExpress.XtraBars.Docking2010.BaseButtonEventHandler(this.GroupControl3_CustomButtonClick);
            this.dataWplywuEdit.EditValueChanged += new System.EventHandler(this.DataWplywuEdit_EditValueChanged);
            this.definicjaEdit.EditValueChanged += new System.EventHandler(this.DefinicjaEdit_EditValueChanged);
            this.dataWystawieniaEdit.EditValueChanged += new System.EventHandler(this.DataWystawieniaEdit_EditValueChanged);
            this.dataOperacjiEdit.Enter += new System.EventHandler(this.Control_Enter);
            this.korekdaDoEdit.EditValueChanged += new System.EventHandler(this.KorekdaDoEdit_EditValueChanged);
            this.korekdaDoEdit.ButtonClick += new ButtonPressedEventHandler(this.KorekdaDoEdit_ButtonClick);
            this.podlegaVatCheck.CheckedChanged += new System.EventHandler(this.PodlegaVatCheck_CheckedChanged);
            this.addButton.Click += new System.EventHandler(this.AddButton_Click);
            this.deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            this.podzielButton.Click += new System.EventHandler(this.PodzielButton_Click);
            this.newPlatnoscBtn.Click += new System.EventHandler(this.NewPlatnoscBtn_Click);
            this.deletePlanoscBtn.Click += new System.EventHandler(this.DeletePlanoscBtn_Click);
            this.zobowiazanieBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ZobNalBtn_ItemClick);
            this.naleznoscBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ZobNalBtn_ItemClick);
            this.pozycjeView.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.PozycjeView_CustomDrawRowIndicator_1);
            this.pozycjeView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.PozycjeView_CellValueChanged);
            this.Load += new System.EventHandler(this.BaseEnovaControl_Load);

            this.Controls.Add(this.xtraTabControl1);
            this.Name = "BaseEnovaControl";
            this.Size = new Size(770, 920);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fills a group control with a layout control whose root is the group.
        /// </summary>
        private static void Group(GroupControl groupControl, LayoutControl layout, LayoutControlGroup group, int height)
        {
            layout.Dock = DockStyle.Fill;
            layout.Root = group;
            group.GroupBordersVisible = false;
            group.Size = new Size(740, height);
            groupControl.Controls.Add(layout);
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

        private static void Column(DevExpress.XtraGrid.Views.Grid.GridView view, GridColumn column, string field, string caption, RepositoryItem edit)
        {
            column.FieldName = field;
            column.Caption = caption;
            column.ColumnEdit = edit;
            column.Visible = true;
            view.Columns.Add(column);
        }

        private static void Grid(DevExpress.XtraGrid.GridControl grid, DevExpress.XtraGrid.Views.Grid.GridView view, BindingSource source)
        {
            grid.MainView = view;
            view.GridControl = grid;
            grid.DataSource = source;
        }
    }
}
