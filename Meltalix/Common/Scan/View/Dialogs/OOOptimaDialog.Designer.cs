namespace Common.Scan.View.Dialogs {
    partial class OOOptimaDialog {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OOOptimaDialog));
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.rejestrZakupuEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.deleteButton = new DevExpress.XtraEditors.SimpleButton();
            this.kategoriaOpisEdit = new DevExpress.XtraEditors.TextEdit();
            this.kategoriaEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.pozycjeGrid = new DevExpress.XtraGrid.GridControl();
            this.pozycjaClassBindingSource = new System.Windows.Forms.BindingSource();
            this.pozycjeView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKategoria = new DevExpress.XtraGrid.Columns.GridColumn();
            this.kategoriaItem = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colKategoriaOpis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKwotaNetto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cenaNettoItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colStawkaVat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.stawkaVatItem = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colKwotaVat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cenaVatItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colKwotaBrutto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cenaBruttoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colRodzajID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rodzajItem = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colOdliczeniaID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.odliczeniaItem = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colKolumnaID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.kolumnaItem = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.kategoria2Item = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.rejestrSprzedazyEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.odwrotneObiazeniaCheck = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).BeginInit();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rejestrZakupuEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaOpisEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjaClassBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaNettoItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stawkaVatItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaVatItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaBruttoEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rodzajItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.odliczeniaItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kolumnaItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoria2Item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rejestrSprzedazyEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.odwrotneObiazeniaCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.layoutControl2);
            this.mainPanel.Size = new System.Drawing.Size(824, 442);
            // 
            // ribbonControl1
            // 
            // 
            // 
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ribbonControl1.OptionsExpandCollapseMenu.EnableExpandCollapseMenu = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.OptionsExpandCollapseMenu.ShowQuickAccessToolbarItem = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.OptionsExpandCollapseMenu.ShowRibbonGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.OptionsExpandCollapseMenu.ShowRibbonLayoutGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.OptionsMenuMinWidth = 371;
            this.ribbonControl1.OptionsPageCategories.ShowCaptions = false;
            this.ribbonControl1.Size = new System.Drawing.Size(840, 48);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.rejestrZakupuEdit);
            this.layoutControl2.Controls.Add(this.deleteButton);
            this.layoutControl2.Controls.Add(this.kategoriaOpisEdit);
            this.layoutControl2.Controls.Add(this.kategoriaEdit);
            this.layoutControl2.Controls.Add(this.groupControl5);
            this.layoutControl2.Controls.Add(this.rejestrSprzedazyEdit);
            this.layoutControl2.Controls.Add(this.odwrotneObiazeniaCheck);
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl2.Location = new System.Drawing.Point(0, 0);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.layoutControlGroup2;
            this.layoutControl2.Size = new System.Drawing.Size(824, 442);
            this.layoutControl2.TabIndex = 3;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // rejestrZakupuEdit
            // 
            this.rejestrZakupuEdit.Location = new System.Drawing.Point(144, 147);
            this.rejestrZakupuEdit.Name = "rejestrZakupuEdit";
            this.rejestrZakupuEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.rejestrZakupuEdit.Properties.Appearance.Options.UseFont = true;
            this.rejestrZakupuEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 11.25F);
            this.rejestrZakupuEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.rejestrZakupuEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rejestrZakupuEdit.Size = new System.Drawing.Size(675, 32);
            this.rejestrZakupuEdit.StyleController = this.layoutControl2;
            this.rejestrZakupuEdit.TabIndex = 13;
            // 
            // deleteButton
            // 
            this.deleteButton.Appearance.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.deleteButton.Appearance.Options.UseFont = true;
            this.deleteButton.ImageOptions.Image = global::Common.Scan.View.Properties.Resources.CRM_TeczkiKlientow_usuń_kontrahenta;
            this.deleteButton.Location = new System.Drawing.Point(714, 409);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(105, 28);
            this.deleteButton.StyleController = this.layoutControl2;
            this.deleteButton.TabIndex = 12;
            this.deleteButton.Text = "Usuń";
            this.deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // kategoriaOpisEdit
            // 
            this.kategoriaOpisEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.kategoriaOpisEdit.Location = new System.Drawing.Point(144, 109);
            this.kategoriaOpisEdit.Name = "kategoriaOpisEdit";
            this.kategoriaOpisEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kategoriaOpisEdit.Properties.Appearance.Options.UseFont = true;
            this.kategoriaOpisEdit.Size = new System.Drawing.Size(675, 32);
            this.kategoriaOpisEdit.StyleController = this.layoutControl2;
            this.kategoriaOpisEdit.TabIndex = 11;
            this.kategoriaOpisEdit.TabStop = false;
            // 
            // kategoriaEdit
            // 
            this.kategoriaEdit.Location = new System.Drawing.Point(144, 71);
            this.kategoriaEdit.Name = "kategoriaEdit";
            this.kategoriaEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.kategoriaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kategoriaEdit.Properties.Appearance.Options.UseFont = true;
            this.kategoriaEdit.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Nunito", 11.25F);
            this.kategoriaEdit.Properties.AppearanceDisabled.Options.UseFont = true;
            this.kategoriaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kategoriaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.kategoriaEdit.Properties.AppearanceDropDownHeader.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kategoriaEdit.Properties.AppearanceDropDownHeader.Options.UseFont = true;
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
            this.kategoriaEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Dodaj kategorie", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Dodaj kategorie (Skrót Crtl + M)", "AddKat", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.kategoriaEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Kod", "Kod", 250, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Opis", "Opis", 350, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SearchText", "SearchText", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.kategoriaEdit.Properties.DisplayMember = "Kod";
            this.kategoriaEdit.Properties.ImmediatePopup = true;
            this.kategoriaEdit.Properties.NullText = "[Wybierz kategorię]";
            this.kategoriaEdit.Properties.PopupWidth = 400;
            this.kategoriaEdit.Properties.ShowFooter = false;
            this.kategoriaEdit.Properties.ShowHeader = false;
            this.kategoriaEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.kategoriaEdit.Properties.ValueMember = "ID";
            this.kategoriaEdit.Size = new System.Drawing.Size(675, 32);
            this.kategoriaEdit.StyleController = this.layoutControl2;
            this.kategoriaEdit.TabIndex = 10;
            this.kategoriaEdit.EditValueChanged += new System.EventHandler(this.KategoriaEdit_EditValueChanged);
            // 
            // groupControl5
            // 
            this.groupControl5.AppearanceCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.749999F, System.Drawing.FontStyle.Bold);
            this.groupControl5.AppearanceCaption.Options.UseFont = true;
            this.groupControl5.Controls.Add(this.pozycjeGrid);
            this.groupControl5.Location = new System.Drawing.Point(5, 185);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(814, 218);
            this.groupControl5.TabIndex = 9;
            this.groupControl5.Text = "Pozycje szczegółowe";
            // 
            // pozycjeGrid
            // 
            this.pozycjeGrid.Cursor = System.Windows.Forms.Cursors.Default;
            this.pozycjeGrid.DataSource = this.pozycjaClassBindingSource;
            this.pozycjeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pozycjeGrid.Font = new System.Drawing.Font("Tahoma", 12F);
            this.pozycjeGrid.Location = new System.Drawing.Point(2, 29);
            this.pozycjeGrid.MainView = this.pozycjeView;
            this.pozycjeGrid.Name = "pozycjeGrid";
            this.pozycjeGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.kategoriaItem,
            this.odliczeniaItem,
            this.rodzajItem,
            this.kolumnaItem,
            this.stawkaVatItem,
            this.cenaNettoItem,
            this.cenaVatItem,
            this.cenaBruttoEdit,
            this.kategoria2Item});
            this.pozycjeGrid.Size = new System.Drawing.Size(810, 187);
            this.pozycjeGrid.TabIndex = 1;
            this.pozycjeGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.pozycjeView});
            // 
            // pozycjaClassBindingSource
            // 
            this.pozycjaClassBindingSource.DataSource = typeof(Meltalix.Data.ProgramFkItems.PozycjaClass);
            // 
            // pozycjeView
            // 
            this.pozycjeView.Appearance.FooterPanel.Font = new System.Drawing.Font("Nunito", 11.25F);
            this.pozycjeView.Appearance.FooterPanel.Options.UseFont = true;
            this.pozycjeView.Appearance.HeaderPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.749999F, System.Drawing.FontStyle.Bold);
            this.pozycjeView.Appearance.HeaderPanel.Options.UseFont = true;
            this.pozycjeView.Appearance.Row.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.pozycjeView.Appearance.Row.Options.UseFont = true;
            this.pozycjeView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKategoria,
            this.colKategoriaOpis,
            this.colKwotaNetto,
            this.colStawkaVat,
            this.colKwotaVat,
            this.colKwotaBrutto,
            this.colRodzajID,
            this.colOdliczeniaID,
            this.colKolumnaID});
            this.pozycjeView.GridControl = this.pozycjeGrid;
            this.pozycjeView.IndicatorWidth = 40;
            this.pozycjeView.Name = "pozycjeView";
            this.pozycjeView.OptionsBehavior.FocusLeaveOnTab = true;
            this.pozycjeView.OptionsView.ShowGroupPanel = false;
            // 
            // colKategoria
            // 
            this.colKategoria.Caption = "Kategoria";
            this.colKategoria.ColumnEdit = this.kategoriaItem;
            this.colKategoria.FieldName = "Kategoria";
            this.colKategoria.Name = "colKategoria";
            this.colKategoria.Visible = true;
            this.colKategoria.VisibleIndex = 0;
            // 
            // kategoriaItem
            // 
            this.kategoriaItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.kategoriaItem.AppearanceFocused.Options.UseBackColor = true;
            this.kategoriaItem.AutoHeight = false;
            this.kategoriaItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.kategoriaItem.ImmediatePopup = true;
            this.kategoriaItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.kategoriaItem.LookAndFeel.UseWindowsXPTheme = true;
            this.kategoriaItem.Name = "kategoriaItem";
            this.kategoriaItem.Sorted = true;
            // 
            // colKategoriaOpis
            // 
            this.colKategoriaOpis.Caption = "Opis";
            this.colKategoriaOpis.FieldName = "KategoriaOpis";
            this.colKategoriaOpis.Name = "colKategoriaOpis";
            this.colKategoriaOpis.Visible = true;
            this.colKategoriaOpis.VisibleIndex = 1;
            // 
            // colKwotaNetto
            // 
            this.colKwotaNetto.Caption = "Kwota netto";
            this.colKwotaNetto.ColumnEdit = this.cenaNettoItem;
            this.colKwotaNetto.FieldName = "Netto";
            this.colKwotaNetto.Name = "colKwotaNetto";
            this.colKwotaNetto.Visible = true;
            this.colKwotaNetto.VisibleIndex = 2;
            // 
            // cenaNettoItem
            // 
            this.cenaNettoItem.AutoHeight = false;
            this.cenaNettoItem.Mask.EditMask = "f2";
            this.cenaNettoItem.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.cenaNettoItem.Mask.UseMaskAsDisplayFormat = true;
            this.cenaNettoItem.Name = "cenaNettoItem";
            this.cenaNettoItem.Tag = "number";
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
            // stawkaVatItem
            // 
            this.stawkaVatItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.stawkaVatItem.AppearanceFocused.Options.UseBackColor = true;
            this.stawkaVatItem.AutoHeight = false;
            this.stawkaVatItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.stawkaVatItem.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.stawkaVatItem.DisplayMember = "Nazwa";
            this.stawkaVatItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.stawkaVatItem.LookAndFeel.UseWindowsXPTheme = true;
            this.stawkaVatItem.Name = "stawkaVatItem";
            this.stawkaVatItem.NullText = "[Wybierz]";
            this.stawkaVatItem.ShowFooter = false;
            this.stawkaVatItem.ShowHeader = false;
            this.stawkaVatItem.ValueMember = "ID";
            // 
            // colKwotaVat
            // 
            this.colKwotaVat.Caption = "Kwota VAT";
            this.colKwotaVat.ColumnEdit = this.cenaVatItem;
            this.colKwotaVat.FieldName = "VAT";
            this.colKwotaVat.Name = "colKwotaVat";
            this.colKwotaVat.Visible = true;
            this.colKwotaVat.VisibleIndex = 4;
            // 
            // cenaVatItem
            // 
            this.cenaVatItem.AutoHeight = false;
            this.cenaVatItem.Mask.EditMask = "f2";
            this.cenaVatItem.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.cenaVatItem.Mask.UseMaskAsDisplayFormat = true;
            this.cenaVatItem.Name = "cenaVatItem";
            // 
            // colKwotaBrutto
            // 
            this.colKwotaBrutto.Caption = "Kwota brutto";
            this.colKwotaBrutto.ColumnEdit = this.cenaBruttoEdit;
            this.colKwotaBrutto.FieldName = "Brutto";
            this.colKwotaBrutto.Name = "colKwotaBrutto";
            this.colKwotaBrutto.Visible = true;
            this.colKwotaBrutto.VisibleIndex = 5;
            // 
            // cenaBruttoEdit
            // 
            this.cenaBruttoEdit.AutoHeight = false;
            this.cenaBruttoEdit.Mask.EditMask = "f2";
            this.cenaBruttoEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.cenaBruttoEdit.Mask.UseMaskAsDisplayFormat = true;
            this.cenaBruttoEdit.Name = "cenaBruttoEdit";
            // 
            // colRodzajID
            // 
            this.colRodzajID.Caption = "Rodzaj";
            this.colRodzajID.ColumnEdit = this.rodzajItem;
            this.colRodzajID.FieldName = "RodzajID";
            this.colRodzajID.Name = "colRodzajID";
            this.colRodzajID.Visible = true;
            this.colRodzajID.VisibleIndex = 6;
            // 
            // rodzajItem
            // 
            this.rodzajItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.rodzajItem.AppearanceFocused.Options.UseBackColor = true;
            this.rodzajItem.AutoHeight = false;
            this.rodzajItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rodzajItem.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.rodzajItem.DisplayMember = "Nazwa";
            this.rodzajItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.rodzajItem.LookAndFeel.UseWindowsXPTheme = true;
            this.rodzajItem.Name = "rodzajItem";
            this.rodzajItem.NullText = "[Wybierz]";
            this.rodzajItem.ShowFooter = false;
            this.rodzajItem.ShowHeader = false;
            this.rodzajItem.ValueMember = "Wartosc";
            // 
            // colOdliczeniaID
            // 
            this.colOdliczeniaID.Caption = "Uwz. w proporcji";
            this.colOdliczeniaID.ColumnEdit = this.odliczeniaItem;
            this.colOdliczeniaID.FieldName = "OdliczeniaID";
            this.colOdliczeniaID.Name = "colOdliczeniaID";
            this.colOdliczeniaID.Visible = true;
            this.colOdliczeniaID.VisibleIndex = 7;
            // 
            // odliczeniaItem
            // 
            this.odliczeniaItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.odliczeniaItem.AppearanceFocused.Options.UseBackColor = true;
            this.odliczeniaItem.AutoHeight = false;
            this.odliczeniaItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.odliczeniaItem.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.odliczeniaItem.DisplayMember = "Nazwa";
            this.odliczeniaItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.odliczeniaItem.LookAndFeel.UseWindowsXPTheme = true;
            this.odliczeniaItem.Name = "odliczeniaItem";
            this.odliczeniaItem.NullText = "[Wybierz]";
            this.odliczeniaItem.ShowFooter = false;
            this.odliczeniaItem.ShowHeader = false;
            this.odliczeniaItem.ValueMember = "Wartosc";
            // 
            // colKolumnaID
            // 
            this.colKolumnaID.Caption = "Kolumna";
            this.colKolumnaID.ColumnEdit = this.kolumnaItem;
            this.colKolumnaID.FieldName = "KolumnaID";
            this.colKolumnaID.Name = "colKolumnaID";
            this.colKolumnaID.Visible = true;
            this.colKolumnaID.VisibleIndex = 8;
            // 
            // kolumnaItem
            // 
            this.kolumnaItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.kolumnaItem.AppearanceFocused.Options.UseBackColor = true;
            this.kolumnaItem.AutoHeight = false;
            this.kolumnaItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.kolumnaItem.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa")});
            this.kolumnaItem.DisplayMember = "Nazwa";
            this.kolumnaItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.kolumnaItem.LookAndFeel.UseWindowsXPTheme = true;
            this.kolumnaItem.Name = "kolumnaItem";
            this.kolumnaItem.NullText = "[Wybierz]";
            this.kolumnaItem.ShowFooter = false;
            this.kolumnaItem.ShowHeader = false;
            this.kolumnaItem.ValueMember = "Wartosc";
            // 
            // kategoria2Item
            // 
            this.kategoria2Item.AutoHeight = false;
            this.kategoria2Item.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.kategoria2Item.Name = "kategoria2Item";
            // 
            // rejestrSprzedazyEdit
            // 
            this.rejestrSprzedazyEdit.Location = new System.Drawing.Point(144, 33);
            this.rejestrSprzedazyEdit.Name = "rejestrSprzedazyEdit";
            this.rejestrSprzedazyEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.rejestrSprzedazyEdit.Properties.Appearance.Options.UseFont = true;
            this.rejestrSprzedazyEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 11.25F);
            this.rejestrSprzedazyEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.rejestrSprzedazyEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rejestrSprzedazyEdit.Size = new System.Drawing.Size(675, 32);
            this.rejestrSprzedazyEdit.StyleController = this.layoutControl2;
            this.rejestrSprzedazyEdit.TabIndex = 8;
            // 
            // odwrotneObiazeniaCheck
            // 
            this.odwrotneObiazeniaCheck.EditValue = true;
            this.odwrotneObiazeniaCheck.Location = new System.Drawing.Point(5, 5);
            this.odwrotneObiazeniaCheck.Name = "odwrotneObiazeniaCheck";
            this.odwrotneObiazeniaCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.odwrotneObiazeniaCheck.Properties.Appearance.Options.UseFont = true;
            this.odwrotneObiazeniaCheck.Properties.Caption = "Odwrotne obciążenie";
            this.odwrotneObiazeniaCheck.Size = new System.Drawing.Size(814, 22);
            this.odwrotneObiazeniaCheck.StyleController = this.layoutControl2;
            this.odwrotneObiazeniaCheck.TabIndex = 1;
            this.odwrotneObiazeniaCheck.CheckedChanged += new System.EventHandler(this.OdwrotneObiazeniaCheck_CheckedChanged);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.AppearanceItemCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.layoutControlGroup2.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.emptySpaceItem1,
            this.layoutControlItem7});
            this.layoutControlGroup2.Name = "layoutControlGroup1";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup2.Size = new System.Drawing.Size(824, 442);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.odwrotneObiazeniaCheck;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(820, 28);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.rejestrSprzedazyEdit;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 28);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(820, 38);
            this.layoutControlItem2.Text = "Rejestr sprzedaży:";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(123, 18);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.groupControl5;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 180);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(820, 224);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.kategoriaEdit;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 66);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(820, 38);
            this.layoutControlItem4.Text = "Kategoria sprzedaży:";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(123, 18);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.kategoriaOpisEdit;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 104);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(820, 38);
            this.layoutControlItem5.Text = "Opis kategorii:";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(123, 18);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.deleteButton;
            this.layoutControlItem6.Location = new System.Drawing.Point(709, 404);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(111, 34);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 404);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(709, 34);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.rejestrZakupuEdit;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 142);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(820, 38);
            this.layoutControlItem7.Text = "Rejestr zakupu:";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(123, 18);
            // 
            // OOOptimaDialog
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 562);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("OOOptimaDialog.IconOptions.Icon")));
            this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("OOOptimaDialog.IconOptions.Image")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "OOOptimaDialog";
            this.Text = "Księgowanie odwrotnego obciążenia";
            ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).EndInit();
            this.mainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rejestrZakupuEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaOpisEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjaClassBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoriaItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaNettoItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stawkaVatItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaVatItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cenaBruttoEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rodzajItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.odliczeniaItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kolumnaItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoria2Item)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rejestrSprzedazyEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.odwrotneObiazeniaCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        protected DevExpress.XtraEditors.Repository.RepositoryItemComboBox kategoriaItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit cenaNettoItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit cenaVatItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit cenaBruttoEdit;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit stawkaVatItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit odliczeniaItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rodzajItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit kolumnaItem;
        protected DevExpress.XtraEditors.GroupControl groupControl5;
        protected DevExpress.XtraGrid.GridControl pozycjeGrid;
        protected DevExpress.XtraGrid.Views.Grid.GridView pozycjeView;
        private DevExpress.XtraGrid.Columns.GridColumn colKategoria;
        private DevExpress.XtraGrid.Columns.GridColumn colKategoriaOpis;
        private DevExpress.XtraGrid.Columns.GridColumn colKwotaNetto;
        private DevExpress.XtraGrid.Columns.GridColumn colStawkaVat;
        private DevExpress.XtraGrid.Columns.GridColumn colKwotaVat;
        private DevExpress.XtraGrid.Columns.GridColumn colKwotaBrutto;
        private DevExpress.XtraGrid.Columns.GridColumn colRodzajID;
        private DevExpress.XtraGrid.Columns.GridColumn colOdliczeniaID;
        private DevExpress.XtraGrid.Columns.GridColumn colKolumnaID;
        private DevExpress.XtraEditors.SimpleButton deleteButton;
        protected DevExpress.XtraEditors.TextEdit kategoriaOpisEdit;
        protected DevExpress.XtraEditors.LookUpEdit kategoriaEdit;
        protected DevExpress.XtraEditors.ComboBoxEdit rejestrSprzedazyEdit;
        private DevExpress.XtraEditors.CheckEdit odwrotneObiazeniaCheck;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private System.Windows.Forms.BindingSource pozycjaClassBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit kategoria2Item;
        protected DevExpress.XtraEditors.ComboBoxEdit rejestrZakupuEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
    }
}
