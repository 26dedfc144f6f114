namespace Common.Scan.View.ViewControl
{
    partial class OptimaSprzedazControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colKategoria = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOpis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStawkaVat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNetto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBrutto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRodzaj = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUwzWProp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKolumna = new DevExpress.XtraGrid.Columns.GridColumn();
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
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeLayoutControl)).BeginInit();
            this.pozycjeLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoria2Item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayout
            // 
            this.mainLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(850, 186, 770, 681);
            // 
            // groupControl5
            // 
            this.groupControl5.AppearanceCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.groupControl5.AppearanceCaption.Options.UseFont = true;
            this.groupControl5.CaptionImageOptions.Image = global::Common.Scan.View.Properties.Resources.pozycje_szczegółowe;
            // 
            // stawkaVatItem
            // 
            this.stawkaVatItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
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
            this.repositoryItemLookUpEdit1});
            // 
            // pozycjeView
            // 
            this.pozycjeView.Appearance.FooterPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
            this.pozycjeView.Appearance.FooterPanel.Options.UseFont = true;
            this.pozycjeView.Appearance.HeaderPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
            this.pozycjeView.Appearance.HeaderPanel.Options.UseFont = true;
            this.pozycjeView.Appearance.Row.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pozycjeView.Appearance.Row.Options.UseFont = true;
            this.pozycjeView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKategoria,
            this.colOpis,
            this.colNetto,
            this.colStawkaVat,
            this.colVat,
            this.colBrutto,
            this.colRodzaj,
            this.colUwzWProp,
            this.colKolumna});
            this.pozycjeView.OptionsBehavior.FocusLeaveOnTab = true;
            this.pozycjeView.OptionsView.ShowFooter = true;
            this.pozycjeView.OptionsView.ShowGroupPanel = false;
            // 
            // kategoriaEdit
            // 
            this.kategoriaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.kategoriaEdit.Properties.Appearance.Options.UseFont = true;
            this.kategoriaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.kategoriaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            // 
            // rejestrEdit
            // 
            this.rejestrEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.rejestrEdit.Properties.Appearance.Options.UseFont = true;
            this.rejestrEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.rejestrEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            // 
            // kategoriaItem
            // 
            this.kategoriaItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kategoriaItem.AppearanceDropDown.Options.UseFont = true;
            this.kategoriaItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.kategoriaItem.AppearanceFocused.Options.UseBackColor = true;
            this.kategoriaItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.kategoriaItem.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // odliczeniaItem
            // 
            this.odliczeniaItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.odliczeniaItem.AppearanceDropDown.Options.UseFont = true;
            this.odliczeniaItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.odliczeniaItem.AppearanceFocused.Options.UseBackColor = true;
            this.odliczeniaItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.odliczeniaItem.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // rodzajItem
            // 
            this.rodzajItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rodzajItem.AppearanceDropDown.Options.UseFont = true;
            this.rodzajItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.rodzajItem.AppearanceFocused.Options.UseBackColor = true;
            this.rodzajItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.rodzajItem.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // kolumnaItem
            // 
            this.kolumnaItem.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kolumnaItem.AppearanceDropDown.Options.UseFont = true;
            this.kolumnaItem.AppearanceFocused.BackColor = System.Drawing.Color.SkyBlue;
            this.kolumnaItem.AppearanceFocused.Options.UseBackColor = true;
            this.kolumnaItem.LookAndFeel.UseDefaultLookAndFeel = false;
            this.kolumnaItem.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // kategoriaOpisEdit
            // 
            this.kategoriaOpisEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kategoriaOpisEdit.Properties.Appearance.Options.UseFont = true;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.AppearanceItemCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
            this.layoutControlGroup2.AppearanceItemCaption.Options.UseFont = true;
            // 
            // kontrahentLayout
            // 
            this.kontrahentLayout.Controls.SetChildIndex(this.kategoriaPodpowiedzEdit, 0);
            this.kontrahentLayout.Controls.SetChildIndex(this.rodzajTransEdit, 0);
            this.kontrahentLayout.Controls.SetChildIndex(this.kategoriaEdit, 0);
            this.kontrahentLayout.Controls.SetChildIndex(this.kategoriaOpisEdit, 0);
            // 
            // dataWplywuItem
            // 
            this.dataWplywuItem.Size = new System.Drawing.Size(220, 38);
            // 
            // dataZakSprzedItem
            // 
            this.dataZakSprzedItem.Location = new System.Drawing.Point(220, 0);
            this.dataZakSprzedItem.Size = new System.Drawing.Size(223, 38);
            // 
            // dataWystawieniaItem
            // 
            this.dataWystawieniaItem.Location = new System.Drawing.Point(443, 0);
            this.dataWystawieniaItem.Size = new System.Drawing.Size(316, 38);
            // 
            // obowPodatItem
            // 
            this.obowPodatItem.Size = new System.Drawing.Size(220, 43);
            // 
            // prawoDoOdlItem
            // 
            this.prawoDoOdlItem.Location = new System.Drawing.Point(220, 38);
            this.prawoDoOdlItem.Size = new System.Drawing.Size(223, 43);
            // 
            // rodzajTransEdit
            // 
            this.rodzajTransEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.rodzajTransEdit.Properties.Appearance.Options.UseFont = true;
            this.rodzajTransEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.rodzajTransEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            // 
            // walutaEdit
            // 
            this.walutaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.walutaEdit.Properties.Appearance.Options.UseFont = true;
            this.walutaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.walutaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            // 
            // kategoriaPodpowiedzEdit
            // 
            this.kategoriaPodpowiedzEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.kategoriaPodpowiedzEdit.Properties.Appearance.Options.UseFont = true;
            this.kategoriaPodpowiedzEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.kategoriaPodpowiedzEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AppearancePage.Header.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.xtraTabControl1.AppearancePage.Header.Options.UseFont = true;
            this.xtraTabControl1.AppearancePage.HeaderActive.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
            this.xtraTabControl1.AppearancePage.HeaderActive.Options.UseFont = true;
            this.xtraTabControl1.AppearancePage.HeaderDisabled.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
            this.xtraTabControl1.AppearancePage.HeaderDisabled.Options.UseFont = true;
            this.xtraTabControl1.AppearancePage.HeaderHotTracked.Font = new System.Drawing.Font("Nunito SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
            this.xtraTabControl1.AppearancePage.HeaderHotTracked.Options.UseFont = true;
            // 
            // pozycjeLayoutControl
            // 
            this.pozycjeLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1041, 229, 692, 637);
            this.pozycjeLayoutControl.Controls.SetChildIndex(this.pozycjeFakturyControl1, 0);
            this.pozycjeFakturyControl1.Appearance.Options.UseFont = true;
            // 
            // layoutControl1
            // 
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(826, 470, 650, 400);
            // 
            // kodyJpkInput
            // 
            this.kodyJpkInput.Appearance.Font = new System.Drawing.Font("Nunito", 9.75F);
            this.kodyJpkInput.Appearance.Options.UseFont = true;
            // 
            // kategoria2Item
            // 
            this.kategoria2Item.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kategoria2Item.AppearanceDropDown.Options.UseFont = true;
            // 
            // repositoryItemLookUpEdit1
            // 
            this.repositoryItemLookUpEdit1.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.repositoryItemLookUpEdit1.AppearanceDropDown.Options.UseFont = true;
            this.repositoryItemLookUpEdit1.AutoHeight = false;
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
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
            // colOpis
            // 
            this.colOpis.Caption = "Opis";
            this.colOpis.FieldName = "KategoriaOpis";
            this.colOpis.Name = "colOpis";
            this.colOpis.Visible = true;
            this.colOpis.VisibleIndex = 1;
            // 
            // colStawkaVat
            // 
            this.colStawkaVat.Caption = "Stawka VAT";
            this.colStawkaVat.ColumnEdit = this.stawkaVatItem;
            this.colStawkaVat.FieldName = "IDStawkaVat";
            this.colStawkaVat.Name = "colStawkaVat";
            this.colStawkaVat.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "IDStawkaVat", "RAZEM:")});
            this.colStawkaVat.Visible = true;
            this.colStawkaVat.VisibleIndex = 2;
            // 
            // colNetto
            // 
            this.colNetto.Caption = "Netto";
            this.colNetto.ColumnEdit = this.cenaNettoItem;
            this.colNetto.FieldName = "Netto";
            this.colNetto.Name = "colNetto";
            this.colNetto.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Netto", "{0:n2}")});
            this.colNetto.Visible = true;
            this.colNetto.VisibleIndex = 3;
            // 
            // colVat
            // 
            this.colVat.Caption = "VAT";
            this.colVat.ColumnEdit = this.cenaVatItem;
            this.colVat.FieldName = "VAT";
            this.colVat.Name = "colVat";
            this.colVat.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "VAT", "{0:n2}")});
            this.colVat.Visible = true;
            this.colVat.VisibleIndex = 4;
            // 
            // colBrutto
            // 
            this.colBrutto.Caption = "Brutto";
            this.colBrutto.ColumnEdit = this.cenaBruttoEdit;
            this.colBrutto.FieldName = "Brutto";
            this.colBrutto.Name = "colBrutto";
            this.colBrutto.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "Brutto", "{0:n2}")});
            this.colBrutto.Visible = true;
            this.colBrutto.VisibleIndex = 5;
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
            // colUwzWProp
            // 
            this.colUwzWProp.Caption = "Uwz. w proporcji";
            this.colUwzWProp.ColumnEdit = this.odliczeniaItem;
            this.colUwzWProp.FieldName = "OdliczeniaID";
            this.colUwzWProp.Name = "colUwzWProp";
            this.colUwzWProp.Visible = true;
            this.colUwzWProp.VisibleIndex = 7;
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
            // OptimaSprzedazControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OptimaSprzedazControl";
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
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeLayoutControl)).EndInit();
            this.pozycjeLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kategoria2Item)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.Columns.GridColumn colKategoria;
        private DevExpress.XtraGrid.Columns.GridColumn colOpis;
        private DevExpress.XtraGrid.Columns.GridColumn colStawkaVat;
        private DevExpress.XtraGrid.Columns.GridColumn colNetto;
        private DevExpress.XtraGrid.Columns.GridColumn colVat;
        private DevExpress.XtraGrid.Columns.GridColumn colBrutto;
        private DevExpress.XtraGrid.Columns.GridColumn colRodzaj;
        private DevExpress.XtraGrid.Columns.GridColumn colUwzWProp;
        private DevExpress.XtraGrid.Columns.GridColumn colKolumna;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
    }
}
