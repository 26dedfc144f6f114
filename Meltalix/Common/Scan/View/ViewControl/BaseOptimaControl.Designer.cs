namespace Common.Scan.View.ViewControl
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraLayout;

    public partial class BaseOptimaControl
    {
        /// <summary>
        /// Creates the form: the contractor, document, dates, payment and lines groups on the first
        /// tab, the items control on the second, and the flyout offering to add a new contractor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.rachunekEdit = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.mainLayout = new DevExpress.XtraLayout.LayoutControl();
            this.dokumentGroup = new DevExpress.XtraEditors.GroupControl();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.documentLayout = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.fvatNrEdit = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.datyLayout = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dataFvatEdit = new DevExpress.XtraEditors.DateEdit();
            this.dataZakupuEdit = new DevExpress.XtraEditors.DateEdit();
            this.dataWystEdit = new DevExpress.XtraEditors.DateEdit();
            this.obowPodatEdit = new DevExpress.XtraEditors.DateEdit();
            this.prawoDoOdlEdit = new DevExpress.XtraEditors.DateEdit();
            this.rozlDekVatCheck = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.platnosciLayout = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            this.formaPlatnosciEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dniEdit = new DevExpress.XtraEditors.TextEdit();
            this.terminEdit = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.zaplaconoCheck = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.stawkaVatItem = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.cenaNettoItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.cenaVatItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.cenaBruttoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.pozycjeGrid = new DevExpress.XtraGrid.GridControl();
            this.pozycjeView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.deletePozButton = new DevExpress.XtraEditors.SimpleButton();
            this.dodajPozButton = new DevExpress.XtraEditors.SimpleButton();
            this.podzielButton = new DevExpress.XtraEditors.SimpleButton();
            this.kategoriaEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.rejestrEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.kategoriaItem = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.odliczeniaItem = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.rodzajItem = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.kolumnaItem = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.kategoriaOpisEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem34 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.kontrahentLayout = new DevExpress.XtraLayout.LayoutControl();
            this.korektaEdit = new DevExpress.XtraEditors.TextEdit();
            this.korektaCheck = new DevExpress.XtraEditors.CheckEdit();
            this.nrRejEdit = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem37 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dataKursuEdit = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.kwotaKursuLabel = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem35 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dataWplywuItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.dataZakSprzedItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.dataWystawieniaItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.obowPodatItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.prawoDoOdlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.rodzajTransEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.walutaEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.okresVatEdit = new Common.Types.YearMonthControl();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.platnikEdit = new DevExpress.XtraEditors.SearchLookUpEdit();
            this.searchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.Kod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.nazwa = new DevExpress.XtraGrid.Columns.GridColumn();
            this.jpkCheck = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.metodaKasowaCheck = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            this.odwObcCheck = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItemOO = new DevExpress.XtraLayout.LayoutControlItem();
            this.attrButton = new DevExpress.XtraEditors.SimpleButton();
            this.platnoscVatwPlnCheck = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.dzielKatButton = new DevExpress.XtraEditors.SimpleButton();
            this.kontrahentInput = new Common.Scan.View.Inputs.KontrahentInput();
            this.layoutControlItem38 = new DevExpress.XtraLayout.LayoutControlItem();
            this.kategoriaPodpowiedzEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.kategoriaPodpowiedzLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.podzielnaPlatnoscCheck = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.basicTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.pozycjeTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.pozycjeLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.pozycjeFakturyControl1 = new BasePozycjeControl();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem31 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem32 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem33 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem36 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem39 = new DevExpress.XtraLayout.LayoutControlItem();
            this.flyoutPanel1 = new DevExpress.Utils.FlyoutPanel();
            this.flyoutPanelControl1 = new DevExpress.Utils.FlyoutPanelControl();
            this.layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup9 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tmpNazwaKntEdit = new DevExpress.XtraEditors.MemoEdit();
            this.tmpNipKntEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlItem40 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem41 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem42 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem43 = new DevExpress.XtraLayout.LayoutControlItem();
            this.kodyJpkInput = new Common.Scan.View.Inputs.KodyJpkInput();
            this.zapisyKBInput = new Common.Scan.View.Inputs.ZapisyKBInput();
            this.layoutControlItem44 = new DevExpress.XtraLayout.LayoutControlItem();
            this.kategoria2Item = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.walutyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pozycjaClassBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.SuspendLayout();

            // Contractor: who, the payer, the category and the kind of transaction.
            this.groupControl1.Text = "Kontrahent";
            this.groupControl1.CustomHeaderButtons.Add(new DevExpress.XtraEditors.ButtonPanel.BaseButton("Lista") { Tag = "KntList" });
            this.kategoriaEdit.Properties.DisplayMember = "Kod";
            this.kategoriaEdit.Properties.ValueMember = "ID";
            this.kategoriaEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo), new EditorButton(ButtonPredefines.Plus) { Tag = "AddKat" }, new EditorButton(ButtonPredefines.Glyph) { Tag = "katToKnt", Caption = "K" } });
            this.rodzajTransEdit.Properties.DisplayMember = "Nazwa";
            this.rodzajTransEdit.Properties.ValueMember = "Wartosc";
            this.platnikEdit.Properties.DisplayMember = "Akronim";
            this.platnikEdit.Properties.ValueMember = "Akronim";
            this.platnikEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo), new EditorButton(ButtonPredefines.Glyph) { Tag = "delete", Caption = "X" } });
            this.groupControl1.Controls.Add(this.kontrahentLayout);
            this.kontrahentLayout.Dock = DockStyle.Fill;
            this.kontrahentLayout.Root = this.layoutControlGroup2;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Size = new Size(740, 140);
            Item(this.layoutControlGroup2, this.layoutControlItem38, this.kontrahentInput, "Kontrahent:", 0, 0, 740, 30);
            Item(this.layoutControlGroup2, this.layoutControlItem5, this.kategoriaEdit, "Kategoria:", 0, 30, 300, 30);
            Item(this.layoutControlGroup2, this.layoutControlItem6, this.kategoriaOpisEdit, "", 300, 30, 300, 30);
            Item(this.layoutControlGroup2, this.kategoriaPodpowiedzLayoutItem, this.kategoriaPodpowiedzEdit, "Podpowiedź:", 600, 30, 140, 30);
            Item(this.layoutControlGroup2, this.layoutControlItem7, this.platnikEdit, "Płatnik:", 0, 60, 370, 30);
            Item(this.layoutControlGroup2, this.layoutControlItem17, this.rodzajTransEdit, "Rodzaj transakcji:", 370, 60, 370, 30);
            Item(this.layoutControlGroup2, this.layoutControlItem1, this.rachunekEdit, "Rachunek:", 0, 90, 370, 30);
            Item(this.layoutControlGroup2, this.layoutControlItem44, this.zapisyKBInput, "", 370, 90, 370, 30);

            // Document: register, number, correction, codes, currency.
            this.dokumentGroup.Text = "Dokument";
            this.dokumentGroup.CustomHeaderButtons.Add(new DevExpress.XtraEditors.ButtonPanel.BaseButton("JPK_FA") { Tag = true });
            this.walutaEdit.Properties.DataSource = this.walutyBindingSource;
            this.walutaEdit.Properties.DisplayMember = "Value";
            this.walutaEdit.Properties.ValueMember = "Id";
            this.dataKursuEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Glyph) { Tag = "Calc", Caption = "Kurs" } });
            this.dokumentGroup.Controls.Add(this.documentLayout);
            this.documentLayout.Dock = DockStyle.Fill;
            this.documentLayout.Root = this.layoutControlGroup3;
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Size = new Size(740, 150);
            this.korektaCheck.Properties.Caption = "Korekta";
            this.jpkCheck.Properties.Caption = "JPK_FA";
            this.odwObcCheck.Properties.Caption = "Odwrotne obciążenie";
            this.metodaKasowaCheck.Properties.Caption = "Metoda kasowa";
            this.platnoscVatwPlnCheck.Properties.Caption = "VAT w PLN";
            Item(this.layoutControlGroup3, this.layoutControlItem10, this.rejestrEdit, "Rejestr:", 0, 0, 250, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem11, this.fvatNrEdit, "Numer:", 250, 0, 300, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem12, this.nrRejEdit, "Nr rej.:", 550, 0, 190, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem14, this.korektaCheck, "", 0, 30, 120, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem37, this.korektaEdit, "Do:", 120, 30, 250, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem20, this.jpkCheck, "", 370, 30, 100, 30);
            Item(this.layoutControlGroup3, this.layoutControlItemOO, this.odwObcCheck, "", 470, 30, 170, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem22, this.metodaKasowaCheck, "", 0, 60, 150, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem43, this.kodyJpkInput, "Kody JPK:", 150, 60, 590, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem19, this.walutaEdit, "Waluta:", 0, 90, 180, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem13, this.dataKursuEdit, "Data kursu:", 180, 90, 250, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem4, this.kwotaKursuLabel, "", 430, 90, 120, 30);
            Item(this.layoutControlGroup3, this.layoutControlItem23, this.platnoscVatwPlnCheck, "", 550, 90, 150, 30);

            // Dates and the VAT period.
            this.groupControl3.Text = "Daty";
            this.groupControl3.Controls.Add(this.datyLayout);
            this.datyLayout.Dock = DockStyle.Fill;
            this.datyLayout.Root = this.layoutControlGroup4;
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Size = new Size(740, 110);
            this.rozlDekVatCheck.Properties.Caption = "Rozliczaj w deklaracji VAT";
            Item(this.layoutControlGroup4, this.dataWplywuItem, this.dataFvatEdit, "Data wpływu:", 0, 0, 245, 35);
            Item(this.layoutControlGroup4, this.dataZakSprzedItem, this.dataZakupuEdit, "Data zakupu:", 245, 0, 245, 35);
            Item(this.layoutControlGroup4, this.dataWystawieniaItem, this.dataWystEdit, "Data wystaw.:", 490, 0, 250, 35);
            Item(this.layoutControlGroup4, this.obowPodatItem, this.obowPodatEdit, "Obow. podatk.:", 0, 38, 245, 35);
            Item(this.layoutControlGroup4, this.prawoDoOdlItem, this.prawoDoOdlEdit, "Prawo do odl.:", 245, 38, 245, 35);
            Item(this.layoutControlGroup4, this.layoutControlItem21, this.rozlDekVatCheck, "", 0, 75, 245, 30);
            Item(this.layoutControlGroup4, this.layoutControlItem15, this.okresVatEdit, "Okres VAT:", 245, 75, 245, 30);

            // Payment.
            this.groupControl4.Text = "Płatność";
            this.groupControl4.Controls.Add(this.platnosciLayout);
            this.platnosciLayout.Dock = DockStyle.Fill;
            this.platnosciLayout.Root = this.layoutControlGroup5;
            this.layoutControlGroup5.GroupBordersVisible = false;
            this.layoutControlGroup5.Size = new Size(740, 70);
            this.labelControl1.Text = "dni";
            this.zaplaconoCheck.Properties.Caption = "Zapłacono";
            this.podzielnaPlatnoscCheck.Properties.Caption = "Podzielna płatność";
            Item(this.layoutControlGroup5, this.layoutControlItem24, this.formaPlatnosciEdit, "Forma:", 0, 0, 250, 30);
            Item(this.layoutControlGroup5, this.layoutControlItem25, this.dniEdit, "Termin:", 250, 0, 130, 30);
            Item(this.layoutControlGroup5, this.layoutControlItem26, this.labelControl1, "", 380, 0, 40, 30);
            Item(this.layoutControlGroup5, this.layoutControlItem27, this.terminEdit, "", 420, 0, 180, 30);
            Item(this.layoutControlGroup5, this.layoutControlItem28, this.zaplaconoCheck, "", 0, 32, 150, 30);
            Item(this.layoutControlGroup5, this.layoutControlItem2, this.podzielnaPlatnoscCheck, "", 150, 32, 200, 30);

            // Lines: the grid and its buttons.
            this.groupControl5.Text = "Pozycje";
            this.pozycjeGrid.MainView = this.pozycjeView;
            this.pozycjeGrid.DataSource = this.pozycjaClassBindingSource;
            this.pozycjeGrid.Dock = DockStyle.Fill;
            this.pozycjeView.GridControl = this.pozycjeGrid;
            this.pozycjeView.Name = "pozycjeView";
            this.pozycjaClassBindingSource.DataSource = typeof(Meltalix.Data.ProgramFkItems.PozycjaClass);
            this.stawkaVatItem.DisplayMember = "Nazwa";
            this.stawkaVatItem.ValueMember = "ID";
            foreach (var item in new[] { this.odliczeniaItem, this.rodzajItem, this.kolumnaItem })
            {
                item.DisplayMember = "Nazwa";
                item.ValueMember = "Wartosc";
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            this.dodajPozButton.Text = "Dodaj";
            this.deletePozButton.Text = "Usuń";
            this.podzielButton.Text = "Podziel 50/50";
            this.dzielKatButton.Text = "Podziel kategorię";
            this.attrButton.Text = "Atrybuty";
            buttons.Controls.AddRange(new Control[] { this.dodajPozButton, this.deletePozButton, this.podzielButton, this.dzielKatButton, this.attrButton });
            this.groupControl5.Controls.Add(this.pozycjeGrid);
            this.groupControl5.Controls.Add(buttons);

            // The first tab: the groups one under another.
            this.mainLayout.Dock = DockStyle.Fill;
            this.mainLayout.AutoScroll = true;
            this.mainLayout.Root = this.layoutControlGroup1;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Size = new Size(750, 900);
            Item(this.layoutControlGroup1, this.layoutControlItem9, this.groupControl1, "", 0, 0, 750, 160);
            Item(this.layoutControlGroup1, this.layoutControlItem29, this.dokumentGroup, "", 0, 160, 750, 175);
            Item(this.layoutControlGroup1, this.layoutControlItem16, this.groupControl3, "", 0, 335, 750, 135);
            Item(this.layoutControlGroup1, this.layoutControlItem18, this.groupControl4, "", 0, 470, 750, 95);
            Item(this.layoutControlGroup1, this.layoutControlItem30, this.groupControl5, "", 0, 565, 750, 300);
            this.basicTabPage1.Text = "Podstawowe";
            this.basicTabPage1.Controls.Add(this.mainLayout);
            this.pozycjeTabPage2.Text = "Pozycje";
            this.pozycjeLayoutControl.Dock = DockStyle.Fill;
            this.pozycjeLayoutControl.Root = this.Root;
            this.Root.GroupBordersVisible = false;
            this.Root.Size = new Size(750, 550);
            Item(this.Root, this.layoutControlItem3, this.pozycjeFakturyControl1, "", 0, 0, 750, 540);
            this.pozycjeTabPage2.Controls.Add(this.pozycjeLayoutControl);
            this.xtraTabControl1.Dock = DockStyle.Fill;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.basicTabPage1, this.pozycjeTabPage2 });

            // The flyout offering to add the invoice's new contractor.
            this.flyoutPanel1.Buttons.Add(new DevExpress.XtraEditors.ButtonPanel.BaseButton("Dodaj") { Tag = "add" });
            this.flyoutPanel1.Buttons.Add(new DevExpress.XtraEditors.ButtonPanel.BaseButton("Otwórz") { Tag = "open" });
            this.flyoutPanel1.Size = new Size(360, 110);
            this.labelControl3.Text = "Nowy kontrahent:";
            this.layoutControl3.Dock = DockStyle.Fill;
            this.layoutControl3.Root = this.layoutControlGroup9;
            this.layoutControlGroup9.GroupBordersVisible = false;
            this.layoutControlGroup9.Size = new Size(350, 70);
            Item(this.layoutControlGroup9, this.layoutControlItem40, this.labelControl3, "", 0, 0, 350, 22);
            Item(this.layoutControlGroup9, this.layoutControlItem41, this.tmpNipKntEdit, "NIP:", 0, 22, 350, 24);
            Item(this.layoutControlGroup9, this.layoutControlItem42, this.tmpNazwaKntEdit, "Nazwa:", 0, 46, 350, 24);
            this.flyoutPanelControl1.Dock = DockStyle.Fill;
            this.flyoutPanelControl1.Controls.Add(this.layoutControl3);
            this.flyoutPanel1.Controls.Add(this.flyoutPanelControl1);
            this.flyoutPanelControl1.BringToFront();

            // Handlers.
            this.groupControl1.CustomButtonClick += new DevExpress.XtraBars.Docking2010.BaseButtonEventHandler(this.GroupControl1_CustomButtonClick);
            this.dokumentGroup.CustomButtonClick += new DevExpress.XtraBars.Docking2010.BaseButtonEventHandler(this.GroupControl2_CustomButtonClick);
            this.dniEdit.EditValueChanged += new System.EventHandler(this.DniEdit_EditValueChanged);
            this.dataFvatEdit.EditValueChanged += new System.EventHandler(this.DataFvatEdit_EditValueChanged);
            this.dataZakupuEdit.EditValueChanged += new System.EventHandler(this.DataZakupuEdit_EditValueChanged);
            this.obowPodatEdit.EditValueChanged += new System.EventHandler(this.ObowPodatEdit_EditValueChanged);
            this.prawoDoOdlEdit.EditValueChanged += new System.EventHandler(this.PrawoDoOdlEdit_EditValueChanged);
            this.dataWystEdit.EditValueChanged += new System.EventHandler(this.DataWystEdit_EditValueChanged);
            this.walutaEdit.EditValueChanged += new System.EventHandler(this.WalutaEdit_EditValueChanged);
            this.dataKursuEdit.ButtonClick += new ButtonPressedEventHandler(this.DataKursuEdit_ButtonClick);
            this.korektaCheck.CheckedChanged += new System.EventHandler(this.KorektaCheck_CheckedChanged);
            this.odwObcCheck.CheckedChanged += new System.EventHandler(this.OdwObcCheck_CheckedChanged);
            this.kategoriaEdit.Properties.ButtonClick += new ButtonPressedEventHandler(this.KategoriaEdit_Properties_ButtonClick);
            this.kategoriaEdit.Properties.PopupFilter += new PopupFilterEventHandler(this.KategoriaEdit_Properties_PopupFilter);
            this.kategoriaEdit.ProcessNewValue += new ProcessNewValueEventHandler(this.KategoriaEdit_ProcessNewValue);
            this.kategoriaEdit.Leave += new System.EventHandler(this.KategoriaEdit_Leave);
            this.platnikEdit.ButtonClick += new ButtonPressedEventHandler(this.PlatnikEdit_ButtonClick);
            this.pozycjeView.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.PozycjeView_CustomDrawRowIndicator);
            this.pozycjeView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.PozycjeView_CellValueChanged);
            this.pozycjeGrid.ProcessGridKey += new KeyEventHandler(this.PozycjeGrid_ProcessGridKey);
            this.podzielButton.Click += new System.EventHandler(this.PodzielButton_Click);
            this.dodajPozButton.Click += new System.EventHandler(this.DodajPozButton_Click);
            this.deletePozButton.Click += new System.EventHandler(this.DeletePozButton_Click);
            this.attrButton.Click += new System.EventHandler(this.AttrButton_Click);
            this.dzielKatButton.Click += new System.EventHandler(this.DzielKatButton_Click);
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.XtraTabControl1_SelectedPageChanged);
            this.flyoutPanel1.ButtonClick += new DevExpress.Utils.FlyoutPanelButtonClickEventHandler(this.FlyoutPanel1_ButtonClick);

            this.Controls.Add(this.flyoutPanel1);
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "BaseOptimaControl";
            this.Size = new Size(770, 920);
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
    }
}
