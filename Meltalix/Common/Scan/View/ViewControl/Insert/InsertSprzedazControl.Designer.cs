namespace Common.Scan.View.ViewControl.Insert
{
    partial class InsertSprzedazControl
    {
        /// <summary> 
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertSprzedazControl));
            this.repositoryItemLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.proporcjaBazowaCheck = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup11 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.vatZwroconyPodroznymCheck = new DevExpress.XtraEditors.CheckEdit();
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
            ((System.ComponentModel.ISupportInitialize)(this.dataOtrzymaniaEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataOtrzymaniaEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataWystawieniaEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataWystawieniaEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataZakupuEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataZakupuEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.odliczajPoZaplaceniuEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.miesiacRozlEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rokRozlEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataZaplatyEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataZaplatyEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.terminEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.terminEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.terminCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dniEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjaVatBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uwagiEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataKursyEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataKursyEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.walutaEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vatRozlPrzezUslugobiorceCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PozycjeVat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.oznaczenieLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataDekretacjiEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataDekretacjiEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transakcjaVatEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.proporcjaBazowaCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vatZwroconyPodroznymCheck.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2845, 68, 789, 566);
            this.layoutControl1.Size = new System.Drawing.Size(739, 769);
            this.layoutControl1.Controls.SetChildIndex(this.daneGroupControl, 0);
            this.layoutControl1.Controls.SetChildIndex(this.xtraTabControl2, 0);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Size = new System.Drawing.Size(739, 769);
            // 
            // pozycjeGroupControl
            // 
            this.pozycjeGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pozycjeGroupControl.AppearanceCaption.Options.UseFont = true;
            this.pozycjeGroupControl.CaptionImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("pozycjeGroupControl.CaptionImageOptions.Image")));
            this.pozycjeGroupControl.Size = new System.Drawing.Size(723, 200);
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
            this.pozycjeGrid.Size = new System.Drawing.Size(719, 169);
            // 
            // pozycjeView
            // 
            this.pozycjeView.Appearance.FooterPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pozycjeView.Appearance.FooterPanel.Options.UseFont = true;
            this.pozycjeView.Appearance.HeaderPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pozycjeView.Appearance.HeaderPanel.Options.UseFont = true;
            this.pozycjeView.Appearance.Row.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.pozycjeView.Appearance.Row.Options.UseFont = true;
            this.pozycjeView.OptionsDetail.DetailMode = DevExpress.XtraGrid.Views.Grid.DetailMode.Embedded;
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
            this.daneGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold);
            this.daneGroupControl.AppearanceCaption.Options.UseFont = true;
            this.daneGroupControl.CaptionImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("daneGroupControl.CaptionImageOptions.Image")));
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.vatZwroconyPodroznymCheck);
            this.panelControl1.Controls.Add(this.proporcjaBazowaCheck);
            this.panelControl1.Location = new System.Drawing.Point(5, 157);
            this.panelControl1.Size = new System.Drawing.Size(717, 50);
            // 
            // niePodlegaKsiegowaniuCheck
            // 
            this.niePodlegaKsiegowaniuCheck.Properties.Appearance.Font = new System.Drawing.Font("Ubuntu", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.niePodlegaKsiegowaniuCheck.Properties.Appearance.Options.UseFont = true;
            this.niePodlegaKsiegowaniuCheck.Size = new System.Drawing.Size(220, 24);
            // 
            // opisEdit
            // 
            this.opisEdit.Properties.Appearance.Font = new System.Drawing.Font("Ubuntu", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.opisEdit.Properties.Appearance.Options.UseFont = true;
            this.opisEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Ubuntu", 12F);
            this.opisEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.opisEdit.Size = new System.Drawing.Size(417, 34);
            // 
            // fvatNrEdit
            // 
            this.fvatNrEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.fvatNrEdit.Properties.Appearance.Options.UseFont = true;
            // 
            // nrRejEdit
            // 
            this.nrRejEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.nrRejEdit.Properties.Appearance.Options.UseFont = true;
            // 
            // kategoriaEdit
            // 
            this.kategoriaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kategoriaEdit.Properties.Appearance.Options.UseFont = true;
            this.kategoriaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Ubuntu", 12F);
            this.kategoriaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            // 
            // ewidencjaEdit
            // 
            this.ewidencjaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.ewidencjaEdit.Properties.Appearance.Options.UseFont = true;
            this.ewidencjaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.ewidencjaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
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
            // 
            // dataWystawieniaEdit
            // 
            this.dataWystawieniaEdit.EditValue = null;
            this.dataWystawieniaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.dataWystawieniaEdit.Properties.Appearance.Options.UseFont = true;
            this.dataWystawieniaEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dataWystawieniaEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
            this.dataWystawieniaEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            this.dataWystawieniaEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            // 
            // dataZakupuEdit
            // 
            this.dataZakupuEdit.EditValue = null;
            this.dataZakupuEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.dataZakupuEdit.Properties.Appearance.Options.UseFont = true;
            this.dataZakupuEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dataZakupuEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
            this.dataZakupuEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            this.dataZakupuEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            // 
            // odliczajPoZaplaceniuEdit
            // 
            this.odliczajPoZaplaceniuEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.odliczajPoZaplaceniuEdit.Properties.Appearance.Options.UseFont = true;
            // 
            // miesiacRozlEdit
            // 
            this.miesiacRozlEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.miesiacRozlEdit.Properties.Appearance.Options.UseFont = true;
            this.miesiacRozlEdit.Properties.MaskSettings.Set("mask", "N00");
            // 
            // rokRozlEdit
            // 
            this.rokRozlEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.rokRozlEdit.Properties.Appearance.Options.UseFont = true;
            this.rokRozlEdit.Properties.MaskSettings.Set("mask", "f0");
            this.rokRozlEdit.Properties.MaskSettings.Set("showPlaceholders", false);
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
            // 
            // terminEdit
            // 
            this.terminEdit.EditValue = null;
            this.terminEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.terminEdit.Properties.Appearance.Options.UseFont = true;
            this.terminEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.terminEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
            this.terminEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            this.terminEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            // 
            // terminCheck
            // 
            this.terminCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.terminCheck.Properties.Appearance.Options.UseFont = true;
            // 
            // dniEdit
            // 
            this.dniEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.dniEdit.Properties.Appearance.Options.UseFont = true;
            this.dniEdit.Properties.MaskSettings.Set("mask", "f0");
            // 
            // uwagiEdit
            // 
            this.uwagiEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.uwagiEdit.Properties.Appearance.Options.UseFont = true;
            // 
            // kursLabel
            // 
            this.kursLabel.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kursLabel.Appearance.Options.UseFont = true;
            this.kursLabel.Appearance.Options.UseTextOptions = true;
            this.kursLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            // 
            // dataKursyEdit
            // 
            this.dataKursyEdit.EditValue = null;
            this.dataKursyEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.dataKursyEdit.Properties.Appearance.Options.UseFont = true;
            this.dataKursyEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dataKursyEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
            this.dataKursyEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            this.dataKursyEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            // 
            // walutaEdit
            // 
            this.walutaEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.walutaEdit.Properties.Appearance.Options.UseFont = true;
            this.walutaEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.walutaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            // 
            // layoutControlItem32
            // 
            this.layoutControlItem32.Location = new System.Drawing.Point(0, 114);
            this.layoutControlItem32.Size = new System.Drawing.Size(360, 38);
            // 
            // vatRozlPrzezUslugobiorceCheck
            // 
            this.vatRozlPrzezUslugobiorceCheck.Location = new System.Drawing.Point(5, 124);
            this.vatRozlPrzezUslugobiorceCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.vatRozlPrzezUslugobiorceCheck.Properties.Appearance.Options.UseFont = true;
            this.vatRozlPrzezUslugobiorceCheck.Size = new System.Drawing.Size(354, 22);
            // 
            // kontrahentInput
            // 
            this.kontrahentInput.Appearance.Font = new System.Drawing.Font("Ubuntu", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kontrahentInput.Appearance.Options.UseFont = true;
            // 
            // kodyJpkInput
            // 
            this.kodyJpkInput.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.kodyJpkInput.Appearance.Options.UseFont = true;
            // 
            // oznaczenieLookUpEdit
            // 
            this.oznaczenieLookUpEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.oznaczenieLookUpEdit.Properties.Appearance.Options.UseFont = true;
            this.oznaczenieLookUpEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.oznaczenieLookUpEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.oznaczenieLookUpEdit.Properties.AppearanceDropDownHeader.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.oznaczenieLookUpEdit.Properties.AppearanceDropDownHeader.Options.UseFont = true;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("xtraTabPage2.ImageOptions.Image")));
            // 
            // dataDekretacjiEdit
            // 
            this.dataDekretacjiEdit.EditValue = null;
            this.dataDekretacjiEdit.Location = new System.Drawing.Point(431, 74);
            this.dataDekretacjiEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.dataDekretacjiEdit.Properties.Appearance.Options.UseFont = true;
            this.dataDekretacjiEdit.Size = new System.Drawing.Size(125, 32);
            // 
            // transakcjaVatEdit
            // 
            this.transakcjaVatEdit.Location = new System.Drawing.Point(503, 119);
            this.transakcjaVatEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.transakcjaVatEdit.Properties.Appearance.Options.UseFont = true;
            this.transakcjaVatEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.transakcjaVatEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.transakcjaVatEdit.Size = new System.Drawing.Size(219, 32);
            // 
            // repositoryItemLookUpEdit2
            // 
            this.repositoryItemLookUpEdit2.Name = "repositoryItemLookUpEdit2";
            // 
            // layoutControl2
            // 
            this.layoutControl2.Location = new System.Drawing.Point(0, 0);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.layoutControlGroup2;
            this.layoutControl2.Size = new System.Drawing.Size(180, 120);
            this.layoutControl2.TabIndex = 0;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(180, 120);
            // 
            // proporcjaBazowaCheck
            // 
            this.proporcjaBazowaCheck.Location = new System.Drawing.Point(368, 1);
            this.proporcjaBazowaCheck.Name = "proporcjaBazowaCheck";
            this.proporcjaBazowaCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.proporcjaBazowaCheck.Properties.Appearance.Options.UseFont = true;
            this.proporcjaBazowaCheck.Properties.Caption = "Nie wlicza się do proporcji bazowej";
            this.proporcjaBazowaCheck.Size = new System.Drawing.Size(265, 22);
            this.proporcjaBazowaCheck.StyleController = this.layoutControl2;
            this.proporcjaBazowaCheck.TabIndex = 4;
            // 
            // layoutControlGroup11
            // 
            this.layoutControlGroup11.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup11.GroupBordersVisible = false;
            this.layoutControlGroup11.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup11.Name = "layoutControlGroup1";
            this.layoutControlGroup11.Size = new System.Drawing.Size(341, 27);
            this.layoutControlGroup11.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.proporcjaBazowaCheck;
            this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 24);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(250, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(341, 27);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.TrimClientAreaToControl = false;
            // 
            // vatZwroconyPodroznymCheck
            // 
            this.vatZwroconyPodroznymCheck.Location = new System.Drawing.Point(4, 1);
            this.vatZwroconyPodroznymCheck.Name = "vatZwroconyPodroznymCheck";
            this.vatZwroconyPodroznymCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.vatZwroconyPodroznymCheck.Properties.Appearance.Options.UseFont = true;
            this.vatZwroconyPodroznymCheck.Properties.Caption = "VAT zwrócony podróżnym";
            this.vatZwroconyPodroznymCheck.Size = new System.Drawing.Size(191, 22);
            this.vatZwroconyPodroznymCheck.TabIndex = 5;
            // 
            // InsertSprzedazControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "InsertSprzedazControl";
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
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.proporcjaBazowaCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vatZwroconyPodroznymCheck.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup11;
        private DevExpress.XtraEditors.CheckEdit proporcjaBazowaCheck;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.CheckEdit vatZwroconyPodroznymCheck;
    }
}
