using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popups;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.ViewInfo;
using DevExpress.XtraTab;

namespace Common.Scan.View.ViewControl.Insert.Dekret {
    public class InsertDekretSprzedazControl: BaseInsertDekretControl {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.CheckEdit proporcjaBazowaCheck;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private CheckEdit vatZwroconyPodroznymCheck;

        #region Controls Main
        private RepositoryItemLookUpEdit kontaLookUpEdit;
        private RepositoryItemTextEdit kwotaPlnTextEdit;
        private RepositoryItemTextEdit kwotaWalutaTextEdit;
        private RepositoryItemTextEdit opisTextEdit;
        #endregion

        public InsertDekretSprzedazControl( FkViewParams p) : base(p) {
            InitializeComponent();
            DataOtrzymaniaLayoutItemText = "Data wystawienia:";
            DataWystawieniaLayoutControlText = "Data magazynowa:";
            odliczajPoZaplaceniuEdit.Text = "Naliczaj VAT po otrzymaniu zapłaty";
        }
        public override void LoadDataSources() {
            base.LoadDataSources();
            ewidencjaEdit.Properties.DataSource = Insert.EwidencjeSprzedaz;
            ewidencjaEdit.Properties.ForceInitialize();
            ewidencjaEdit.EditValue = 1;
            var kodyJpk = Insert.GetKodyJpkByType(Common.Enums.JpkKodRodzaj.Zakup_WNT_Import, Common.Enums.TypRejestru.Zakupu);
            kodyJpk.AddRange(Insert.GetKodyJpkByType(Common.Enums.JpkKodRodzaj.Sprzedaz_WNT_Import, Common.Enums.TypRejestru.Zakupu));
            kodyJpkInput.SetKodyJpkSource(kodyJpk);
            oznaczenieLookUpEdit.Properties.DataSource = Insert.GetKodyJpkByType(Common.Enums.JpkKodRodzaj.Oznaczenie, Common.Enums.TypRejestru.Zakupu);
            SetRodzajItemSource(Insert.RodzajPozycjeSprzedaz);
            SetRodzajColumnReadOnly(true);
        }
        protected override bool OnNewDocument(Fk.Insert.Classes.EwidencjaItem ewidencja) {
            var v = new Fk.Insert.Creators.DekretInsertCretor(Insert, context_app);
            Fk.Insert.Classes.RejestrVatInsertItem doc = new Fk.Insert.Classes.RejestrVatInsertItem {
                EwidencjaID = ewidencja.ID,
                TransakcjaVat = ewidencja.TransakcjaVat,
                TypRejestru = Common.Enums.TypRejestru.Zakupu,
                NumerDokumentu = fvatNrEdit.Text,
                Opis = opisEdit.Text,
                Uwagi = uwagiEdit.Text,
                DataWystawienia = dataWystawieniaEdit.DateTime,
                Podmiot = GetKontrahent(),
                Kategoria = kategoriaEdit.GetSelectedDataRow() as Meltalix.Data.Items.KategoriaKodOpisClass,
                OdliczajVatPoZaplaceniu = odliczajPoZaplaceniuEdit.Checked,
                DataOtrzymania = dataOtrzymaniaEdit.DateTime,
                RokVat = Convert.ToInt32(rokRozlEdit.Text),
                MiesiacVat = Convert.ToInt32(miesiacRozlEdit.Text),
                DataZaplaty = dataZaplatyEdit.DateTime,
                DataZakDostawy = dataZakupuEdit.DateTime,
                DataKursu = dataKursyEdit.DateTime,
                KursWaluty = kurs,
                Termin = terminEdit.DateTime,
                TerminCheck = terminCheck.Checked,
                NiePodlegaKsiegowaniu = niePodlegaKsiegowaniuCheck.Checked,
                VatZwroconyPodroznym = vatZwroconyPodroznymCheck.Checked,
                Waluta = new Meltalix.Data.Items.ValueItem(walutaEdit.Text, walutaEdit.Text),
                Pozycje = pozycjaVatBindingSource.List.Cast<Fk.Insert.Classes.PozycjaVat>().ToList(),
                KodyJpkVat = kodyJpkInput.SelectedKodyJpk,
                OznaczenieDokumentu = oznaczenieLookUpEdit.EditValue?.ToString(),
                Dekretuj = dekretCheckEdit.Checked
            };
            if (doc.Dekretuj) {
                doc.PozycjeKontowe = kontoItemBindingSource.List.Cast<Fk.Insert.Classes.KontoItem>().ToList();
                Fk.Insert.Classes.TypDekretu ty = this.Insert.TypyDekretow.First(x => x.Symbol.Equals(typDekretuComboBoxEdit1.SelectedItem));
                doc.DekretTyp = ty;
                doc.KontrolaBilansowania = KontrolaBilansowania;
                doc.DataDekretacji = dataDekretacjiEdit.DateTime;
            }
            if(!DocumentValid(doc)) {
                return false;
            }
            KorektaVoid(doc);
            if(v.Create(doc)) {
                id_wpis = doc.ID.ToString();
                data_faktury = dataWystawieniaEdit.DateTime;
                if(ewidencja.ID == 9) {
                    Fk.Insert.Classes.RejestrVatInsertItem doc3 = (Fk.Insert.Classes.RejestrVatInsertItem)doc.Clone();
                    Fk.Insert.Classes.EwidencjaItem ewidencja3 = ((Fk.Insert.InsertClass)program).EwidencjeSprzedaz.FirstOrDefault(q => q.ID == 13) ?? throw new Exception(Meltalix.Lang.MainLang.error_no_get_sales_retrieve);
                    doc3.EwidencjaID = ewidencja3.ID;
                    doc3.TransakcjaVat = ewidencja3.TransakcjaVat;
                    doc3.TypRejestru = Common.Enums.TypRejestru.Sprzedaz;
                    doc3.Dekretuj = false;
                    if(v.Create(doc3)) {
                        var inv_id = doc3.ID.ToString();
                        v.DodajPowiazania(id_wpis, inv_id);
                        v.DodajPowiazania(inv_id, id_wpis);
                    } else {
                        Common.UI.CommonDialogs.MessageBoxError(v.Error);
                    }
                }
                return true;
            } else {
                if(string.IsNullOrEmpty(v.ErrorSource)) {
                    Common.UI.CommonDialogs.MessageBoxError(v.Error);
                } else {
                    Common.UI.CommonDialogs.MessageBoxError(new Exception(v.ErrorSource), v.Error);
                }
                return false;
            }
        }
        protected override void OnSetScanSourcePoz(Fk.Insert.Classes.PozycjaVat poz) {
            poz.RodzajID = 0;
        }

        public override void SetReadOnly() {
            base.SetReadOnly();
            vatZwroconyPodroznymCheck.Properties.ReadOnly = true;
            proporcjaBazowaCheck.Properties.ReadOnly = true;
        }

        protected override void OnData1Changed() {

        }

        protected override MeltalixOCR.DaneFaktury.Faktura NewFaktura() {
            var doc = base.NewFaktura();
            doc.Items = new List<MeltalixOCR.DaneFaktury.ValuesItems>() {
                new MeltalixOCR.DaneFaktury.ValuesItems() {
                    Name = vatZwroconyPodroznymCheck.Name,
                    Item = vatZwroconyPodroznymCheck.Checked
                }
            };
            return doc;
        }
        protected override void OnSetScanSource(MeltalixOCR.DaneFaktury.Faktura f) {
            base.OnSetScanSource(f);
            if( f.Items != null) {
                var item = f.Items.FirstOrDefault(q => q.Name == vatZwroconyPodroznymCheck.Name);
                if(item != null) {
                    vatZwroconyPodroznymCheck.Checked = (bool)item.Item;
                }
            }
            typDekretuComboBoxEdit1.Properties.Items.Clear();
            foreach(var x in this.Insert.TypyDekretow.Where(x=>x.TypEwidencji.GetValueOrDefault() == 1).ToList()) {
                typDekretuComboBoxEdit1.Properties.Items.Add(x.Symbol);
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit kontaLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit kwotaPlnTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit kwotaWalutaTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit opisTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertDekretSprzedazControl));
            kontaLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            kwotaPlnTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            kwotaWalutaTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            opisTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            proporcjaBazowaCheck = new DevExpress.XtraEditors.CheckEdit();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            vatZwroconyPodroznymCheck = new CheckEdit();
            ((ISupportInitialize)layoutControl7).BeginInit();
            layoutControl7.SuspendLayout();
            ((ISupportInitialize)typDekretuComboBoxEdit1.Properties).BeginInit();
            ((ISupportInitialize)dekretCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)kontoItemBindingSource).BeginInit();
            ((ISupportInitialize)kontaGrid).BeginInit();
            ((ISupportInitialize)kontaLookUpEdit1).BeginInit();
            ((ISupportInitialize)kwotaPlnTextEdit1).BeginInit();
            ((ISupportInitialize)kwotaWalutaTextEdit1).BeginInit();
            ((ISupportInitialize)opisTextEdit1).BeginInit();
            ((ISupportInitialize)kontaView).BeginInit();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)pozycjeGroupControl).BeginInit();
            pozycjeGroupControl.SuspendLayout();
            ((ISupportInitialize)pozycjeGrid).BeginInit();
            ((ISupportInitialize)pozycjeView).BeginInit();
            ((ISupportInitialize)currencyItem).BeginInit();
            ((ISupportInitialize)stawkaVatItem).BeginInit();
            ((ISupportInitialize)rodzajItem).BeginInit();
            ((ISupportInitialize)daneGroupControl).BeginInit();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)niePodlegaKsiegowaniuCheck.Properties).BeginInit();
            ((ISupportInitialize)opisEdit.Properties).BeginInit();
            ((ISupportInitialize)fvatNrEdit.Properties).BeginInit();
            ((ISupportInitialize)nrRejEdit.Properties).BeginInit();
            ((ISupportInitialize)kategoriaEdit.Properties).BeginInit();
            ((ISupportInitialize)ewidencjaEdit.Properties).BeginInit();
            ((ISupportInitialize)dataOtrzymaniaEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)dataOtrzymaniaEdit.Properties).BeginInit();
            ((ISupportInitialize)dataWystawieniaEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)dataWystawieniaEdit.Properties).BeginInit();
            ((ISupportInitialize)dataZakupuEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)dataZakupuEdit.Properties).BeginInit();
            ((ISupportInitialize)odliczajPoZaplaceniuEdit.Properties).BeginInit();
            ((ISupportInitialize)miesiacRozlEdit.Properties).BeginInit();
            ((ISupportInitialize)rokRozlEdit.Properties).BeginInit();
            ((ISupportInitialize)dataZaplatyEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)dataZaplatyEdit.Properties).BeginInit();
            ((ISupportInitialize)terminEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)terminEdit.Properties).BeginInit();
            ((ISupportInitialize)terminCheck.Properties).BeginInit();
            ((ISupportInitialize)dniEdit.Properties).BeginInit();
            ((ISupportInitialize)pozycjaVatBindingSource).BeginInit();
            ((ISupportInitialize)panelControl3).BeginInit();
            ((ISupportInitialize)uwagiEdit.Properties).BeginInit();
            ((ISupportInitialize)dataKursyEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)dataKursyEdit.Properties).BeginInit();
            ((ISupportInitialize)walutaEdit.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem32).BeginInit();
            ((ISupportInitialize)vatRozlPrzezUslugobiorceCheck.Properties).BeginInit();
            ((ISupportInitialize)PozycjeVat).BeginInit();
            ((ISupportInitialize)oznaczenieLookUpEdit.Properties).BeginInit();
            ((ISupportInitialize)xtraTabControl2).BeginInit();
            xtraTabControl2.SuspendLayout();
            ((ISupportInitialize)dataDekretacjiEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)dataDekretacjiEdit.Properties).BeginInit();
            ((ISupportInitialize)transakcjaVatEdit.Properties).BeginInit();
            ((ISupportInitialize)errorProvider).BeginInit();
            ((ISupportInitialize)kontaLookUpEdit).BeginInit();
            ((ISupportInitialize)kwotaPlnTextEdit).BeginInit();
            ((ISupportInitialize)kwotaWalutaTextEdit).BeginInit();
            ((ISupportInitialize)opisTextEdit).BeginInit();
            ((ISupportInitialize)proporcjaBazowaCheck.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)vatZwroconyPodroznymCheck.Properties).BeginInit();
            base.SuspendLayout();
            // 
            // layoutControl7
            // 
            layoutControl7.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2383, 101, 1008, 701);
            layoutControl7.Size = new System.Drawing.Size(725, 216);
            layoutControl7.Controls.SetChildIndex(kontaGrid, 0);
            layoutControl7.Controls.SetChildIndex(dekretCheckEdit, 0);
            layoutControl7.Controls.SetChildIndex(typDekretuComboBoxEdit1, 0);
            // 
            // typDekretuComboBoxEdit1
            // 
            typDekretuComboBoxEdit1.Location = new Point(238, 178);
            typDekretuComboBoxEdit1.Properties.Appearance.Font = new Font("Nunito", 8.999998F, FontStyle.Regular, GraphicsUnit.Point, 238);
            typDekretuComboBoxEdit1.Properties.Appearance.Options.UseFont = true;
            typDekretuComboBoxEdit1.Properties.AppearanceDropDown.Font = new Font("Nunito", 8.999998F);
            typDekretuComboBoxEdit1.Properties.AppearanceDropDown.Options.UseFont = true;
            // 
            // dekretCheckEdit
            // 
            dekretCheckEdit.Location = new Point(6, 183);
            dekretCheckEdit.Properties.Appearance.Font = new Font("Nunito", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            dekretCheckEdit.Properties.Appearance.Options.UseFont = true;
            dekretCheckEdit.Size = new Size(170, 24);
            // 
            // kontaLookUpEdit1
            // 
            kontaLookUpEdit1.Appearance.Font = new Font("Nunito", 9.749998F, FontStyle.Regular, GraphicsUnit.Point, 238);
            kontaLookUpEdit1.Appearance.Options.UseFont = true;
            kontaLookUpEdit1.AppearanceDropDown.Font = new Font("Nunito", 9.749998F, FontStyle.Regular, GraphicsUnit.Point, 238);
            kontaLookUpEdit1.AppearanceDropDown.Options.UseFont = true;
            kontaLookUpEdit1.AppearanceDropDownHeader.Font = new Font("Nunito SemiBold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            kontaLookUpEdit1.AppearanceDropDownHeader.Options.UseFont = true;
            kontaLookUpEdit1.AutoHeight = false;
            kontaLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus) });
            kontaLookUpEdit1.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Konto", "Nr konta"), new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa") });
            kontaLookUpEdit1.DisplayMember = "Konto";
            kontaLookUpEdit1.MaxLength = 50;
            kontaLookUpEdit1.Name = "kontaLookUpEdit";
            kontaLookUpEdit1.PopupFilterMode = PopupFilterMode.Contains;
            kontaLookUpEdit1.SearchMode = SearchMode.AutoComplete;
            kontaLookUpEdit1.ValueMember = "Konto";
            // 
            // kwotaPlnTextEdit1
            // 
            kwotaPlnTextEdit1.AutoHeight = false;
            kwotaPlnTextEdit1.DisplayFormat.FormatString = "{0:0.####}";
            kwotaPlnTextEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            kwotaPlnTextEdit1.EditFormat.FormatString = "{0:0.####}";
            kwotaPlnTextEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            kwotaPlnTextEdit1.Name = "kwotaPlnTextEdit";
            // 
            // kwotaWalutaTextEdit1
            // 
            kwotaWalutaTextEdit1.AutoHeight = false;
            kwotaWalutaTextEdit1.DisplayFormat.FormatString = "{0:0.####}";
            kwotaWalutaTextEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            kwotaWalutaTextEdit1.EditFormat.FormatString = "{0:0.####}";
            kwotaWalutaTextEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            kwotaWalutaTextEdit1.Name = "kwotaWalutaTextEdit";
            // 
            // opisTextEdit1
            // 
            opisTextEdit1.AutoHeight = false;
            opisTextEdit1.MaxLength = 255;
            opisTextEdit1.Name = "opisTextEdit";
            // 
            // kontaGrid
            // 
            kontaGrid.RepositoryItems.AddRange(new RepositoryItem[] { kontaLookUpEdit1, kwotaPlnTextEdit1, kwotaWalutaTextEdit1, opisTextEdit1, kontaLookUpEdit, kwotaPlnTextEdit, kwotaWalutaTextEdit, opisTextEdit });
            kontaGrid.Size = new Size(713, 166);
            // 
            // kontaView
            // 
            kontaView.Appearance.FooterPanel.Font = new Font("Nunito SemiBold", 9.749999F, FontStyle.Bold, GraphicsUnit.Point, 238);
            kontaView.Appearance.FooterPanel.Options.UseFont = true;
            kontaView.Appearance.HeaderPanel.Font = new Font("Nunito SemiBold", 9.749998F, FontStyle.Bold, GraphicsUnit.Point, 238);
            kontaView.Appearance.HeaderPanel.Options.UseFont = true;
            kontaView.Appearance.Row.Font = new Font("Nunito", 9.749998F, FontStyle.Regular, GraphicsUnit.Point, 238);
            kontaView.Appearance.Row.Options.UseFont = true;
            kontaView.OptionsDetail.ShowDetailTabs = false;
            kontaView.OptionsView.ShowFooter = true;
            kontaView.OptionsView.ShowGroupPanel = false;
            // 
            // layoutControl1
            // 
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2845, 68, 789, 566);
            layoutControl1.Size = new Size(739, 769);
            layoutControl1.Controls.SetChildIndex(daneGroupControl, 0);
            layoutControl1.Controls.SetChildIndex(xtraTabControl2, 0);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.Size = new Size(739, 769);
            // 
            // pozycjeGroupControl
            // 
            pozycjeGroupControl.AppearanceCaption.Font = new Font("Nunito SemiBold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            pozycjeGroupControl.AppearanceCaption.Options.UseFont = true;
            pozycjeGroupControl.CaptionImageOptions.Image = (Image)resources.GetObject("pozycjeGroupControl.CaptionImageOptions.Image");
            pozycjeGroupControl.Size = new Size(723, 170);
            // 
            // pozycjeGrid
            // 
            gridLevelNode1.RelationName = "PozycjeWaluta";
            pozycjeGrid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1 });
            pozycjeGrid.RepositoryItems.AddRange(new RepositoryItem[] { currencyItem, stawkaVatItem, rodzajItem });
            pozycjeGrid.Size = new Size(719, 166);
            // 
            // pozycjeView
            // 
            pozycjeView.Appearance.FooterPanel.Font = new Font("Nunito SemiBold", 9.749998F, FontStyle.Bold, GraphicsUnit.Point, 238);
            pozycjeView.Appearance.FooterPanel.Options.UseFont = true;
            pozycjeView.Appearance.HeaderPanel.Font = new Font("Nunito SemiBold", 9.749998F, FontStyle.Bold);
            pozycjeView.Appearance.HeaderPanel.Options.UseFont = true;
            pozycjeView.Appearance.Row.Font = new Font("Nunito", 9.749998F, FontStyle.Regular, GraphicsUnit.Point, 238);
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
            stawkaVatItem.Appearance.Font = new Font("Tahoma", 12F);
            stawkaVatItem.Appearance.Options.UseFont = true;
            stawkaVatItem.Appearance.Options.UseTextOptions = true;
            stawkaVatItem.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            stawkaVatItem.AppearanceDropDown.Font = new Font("Tahoma", 12F);
            stawkaVatItem.AppearanceDropDown.Options.UseFont = true;
            stawkaVatItem.AppearanceDropDown.Options.UseTextOptions = true;
            stawkaVatItem.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // 
            // rodzajItem
            // 
            rodzajItem.Appearance.Font = new Font("Nunito", 9.749998F);
            rodzajItem.Appearance.Options.UseFont = true;
            rodzajItem.AppearanceDropDown.Font = new Font("Nunito", 9.749998F);
            rodzajItem.AppearanceDropDown.Options.UseFont = true;
            // 
            // daneGroupControl
            // 
            daneGroupControl.AppearanceCaption.Font = new Font("Nunito SemiBold", 9.749998F, FontStyle.Bold, GraphicsUnit.Point, 238);
            daneGroupControl.AppearanceCaption.Options.UseFont = true;
            daneGroupControl.CaptionImageOptions.Image = (Image)resources.GetObject("daneGroupControl.CaptionImageOptions.Image");
            daneGroupControl.MinimumSize = new Size(0, 175);
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(vatZwroconyPodroznymCheck);
            panelControl1.Controls.Add(proporcjaBazowaCheck);
            panelControl1.Location = new Point(5, 157);
            panelControl1.Size = new Size(717, 50);
            // 
            // niePodlegaKsiegowaniuCheck.Properties
            // 
            niePodlegaKsiegowaniuCheck.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            niePodlegaKsiegowaniuCheck.Properties.Appearance.Options.UseFont = true;
            // 
            // opisEdit.Properties
            // 
            opisEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            opisEdit.Properties.Appearance.Options.UseFont = true;
            opisEdit.Properties.AppearanceDropDown.Font = new Font("Nunito", 9.749998F);
            opisEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            // 
            // fvatNrEdit.Properties
            // 
            fvatNrEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            fvatNrEdit.Properties.Appearance.Options.UseFont = true;
            fvatNrEdit.Size = new Size(325, 32);
            // 
            // nrRejEdit.Properties
            // 
            nrRejEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            nrRejEdit.Properties.Appearance.Options.UseFont = true;
            nrRejEdit.Size = new Size(135, 32);
            // 
            // kategoriaEdit.Properties
            // 
            kategoriaEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            kategoriaEdit.Properties.Appearance.Options.UseFont = true;
            kategoriaEdit.Properties.AppearanceDropDown.Font = new Font("Nunito", 9.749998F);
            kategoriaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            kategoriaEdit.Size = new Size(183, 32);
            // 
            // ewidencjaEdit.Properties
            // 
            ewidencjaEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            ewidencjaEdit.Properties.Appearance.Options.UseFont = true;
            ewidencjaEdit.Properties.AppearanceDropDown.Font = new Font("Nunito", 9.749998F);
            ewidencjaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            ewidencjaEdit.Size = new Size(212, 32);
            // 
            // dataOtrzymaniaEdit.Properties
            // 
            dataOtrzymaniaEdit.EditValue = null;
            dataOtrzymaniaEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            dataOtrzymaniaEdit.Properties.Appearance.Options.UseFont = true;
            dataOtrzymaniaEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            dataOtrzymaniaEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
            dataOtrzymaniaEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            dataOtrzymaniaEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            // 
            // dataWystawieniaEdit.Properties
            // 
            dataWystawieniaEdit.EditValue = null;
            dataWystawieniaEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            dataWystawieniaEdit.Properties.Appearance.Options.UseFont = true;
            dataWystawieniaEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            dataWystawieniaEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
            dataWystawieniaEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            dataWystawieniaEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            // 
            // dataZakupuEdit.Properties
            // 
            dataZakupuEdit.EditValue = null;
            dataZakupuEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            dataZakupuEdit.Properties.Appearance.Options.UseFont = true;
            dataZakupuEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            dataZakupuEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
            dataZakupuEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            dataZakupuEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            // 
            // odliczajPoZaplaceniuEdit.Properties
            // 
            odliczajPoZaplaceniuEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            odliczajPoZaplaceniuEdit.Properties.Appearance.Options.UseFont = true;
            // 
            // miesiacRozlEdit.Properties
            // 
            miesiacRozlEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            miesiacRozlEdit.Properties.Appearance.Options.UseFont = true;
            miesiacRozlEdit.Properties.MaskSettings.Set("mask", "N00");
            // 
            // rokRozlEdit.Properties
            // 
            rokRozlEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            rokRozlEdit.Properties.Appearance.Options.UseFont = true;
            rokRozlEdit.Properties.MaskSettings.Set("mask", "f0");
            rokRozlEdit.Properties.MaskSettings.Set("showPlaceholders", false);
            // 
            // dataZaplatyEdit.Properties
            // 
            dataZaplatyEdit.EditValue = null;
            dataZaplatyEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            dataZaplatyEdit.Properties.Appearance.Options.UseFont = true;
            dataZaplatyEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            dataZaplatyEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
            dataZaplatyEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            dataZaplatyEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            // 
            // terminEdit.Properties
            // 
            terminEdit.EditValue = null;
            terminEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            terminEdit.Properties.Appearance.Options.UseFont = true;
            terminEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            terminEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
            terminEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            terminEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            // 
            // terminCheck.Properties
            // 
            terminCheck.Properties.Appearance.Font = new Font("Nunito SemiBold", 9.749998F, FontStyle.Bold, GraphicsUnit.Point, 238);
            terminCheck.Properties.Appearance.Options.UseFont = true;
            // 
            // dniEdit.Properties
            // 
            dniEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            dniEdit.Properties.Appearance.Options.UseFont = true;
            dniEdit.Properties.MaskSettings.Set("mask", "f0");
            // 
            // uwagiEdit.Properties
            // 
            uwagiEdit.Properties.Appearance.Font = new Font("Nunito", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            uwagiEdit.Properties.Appearance.Options.UseFont = true;
            // 
            // kursLabel
            // 
            kursLabel.Appearance.Font = new Font("Nunito", 9.749998F);
            kursLabel.Appearance.Options.UseFont = true;
            kursLabel.Appearance.Options.UseTextOptions = true;
            kursLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            // 
            // dataKursyEdit.Properties
            // 
            dataKursyEdit.EditValue = null;
            dataKursyEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            dataKursyEdit.Properties.Appearance.Options.UseFont = true;
            dataKursyEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            dataKursyEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
            dataKursyEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            dataKursyEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            dataKursyEdit.Size = new Size(122, 32);
            // 
            // walutaEdit.Properties
            // 
            walutaEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            walutaEdit.Properties.Appearance.Options.UseFont = true;
            walutaEdit.Properties.AppearanceDropDown.Font = new Font("Nunito", 9.749998F);
            walutaEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            walutaEdit.Size = new Size(75, 32);
            // 
            // vatRozlPrzezUslugobiorceCheck.Properties
            // 
            vatRozlPrzezUslugobiorceCheck.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            vatRozlPrzezUslugobiorceCheck.Properties.Appearance.Options.UseFont = true;
            vatRozlPrzezUslugobiorceCheck.Size = new Size(228, 22);
            // 
            // kontrahentInput
            // 
            kontrahentInput.Appearance.Font = new Font("Ubuntu", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            kontrahentInput.Appearance.Options.UseFont = true;
            // 
            // kodyJpkInput
            // 
            kodyJpkInput.Appearance.Font = new Font("Nunito", 9.749998F);
            kodyJpkInput.Appearance.Options.UseFont = true;
            // 
            // PozycjeVat
            // 
            PozycjeVat.Size = new Size(729, 220);
            // 
            // oznaczenieLookUpEdit.Properties
            //
            oznaczenieLookUpEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            oznaczenieLookUpEdit.Properties.Appearance.Options.UseFont = true;
            oznaczenieLookUpEdit.Properties.AppearanceDropDown.Font = new Font("Nunito", 9.749998F);
            oznaczenieLookUpEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            oznaczenieLookUpEdit.Properties.AppearanceDropDownHeader.Font = new Font("Nunito", 9.749998F);
            oznaczenieLookUpEdit.Properties.AppearanceDropDownHeader.Options.UseFont = true;
            oznaczenieLookUpEdit.Size = new Size(110, 32);
            // 
            // xtraTabControl2
            // 
            xtraTabControl2.AppearancePage.Header.Font = new Font("Nunito SemiBold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            xtraTabControl2.AppearancePage.Header.Options.UseFont = true;
            xtraTabControl2.AppearancePage.HeaderActive.Font = new Font("Nunito SemiBold", 11.25F, FontStyle.Bold);
            xtraTabControl2.AppearancePage.HeaderActive.Options.UseFont = true;
            xtraTabControl2.AppearancePage.HeaderDisabled.Font = new Font("Nunito SemiBold", 11.25F, FontStyle.Bold);
            xtraTabControl2.AppearancePage.HeaderDisabled.Options.UseFont = true;
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.ImageOptions.Image = (Image)resources.GetObject("xtraTabPage2.ImageOptions.Image");
            xtraTabPage2.Size = new Size(729, 220);
            // 
            // dataDekretacjiEdit
            // 
            dataDekretacjiEdit.EditValue = null;
            dataDekretacjiEdit.Location = new Point(431, 74);
            dataDekretacjiEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            dataDekretacjiEdit.Properties.Appearance.Options.UseFont = true;
            dataDekretacjiEdit.Size = new Size(125, 32);
            // 
            // transakcjaVatEdit.Properties
            // 
            transakcjaVatEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            transakcjaVatEdit.Properties.Appearance.Options.UseFont = true;
            transakcjaVatEdit.Properties.AppearanceDropDown.Font = new Font("Nunito", 9.749998F);
            transakcjaVatEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            transakcjaVatEdit.Size = new Size(345, 32);
            // 
            // kontaLookUpEdit
            // 
            kontaLookUpEdit.Appearance.Font = new Font("Nunito", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            kontaLookUpEdit.Appearance.Options.UseFont = true;
            kontaLookUpEdit.AppearanceDropDown.Font = new Font("Nunito", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
            kontaLookUpEdit.AppearanceDropDown.Options.UseFont = true;
            kontaLookUpEdit.AppearanceDropDownHeader.Font = new Font("Nunito SemiBold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            kontaLookUpEdit.AppearanceDropDownHeader.Options.UseFont = true;
            kontaLookUpEdit.AutoHeight = false;
            kontaLookUpEdit.AutoSearchColumnIndex = 1;
            kontaLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus) });
            kontaLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Konto", "Nr konta"), new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Nazwa", "Nazwa") });
            kontaLookUpEdit.DisplayMember = "Konto";
            kontaLookUpEdit.MaxLength = 50;
            kontaLookUpEdit.Name = "kontaLookUpEdit";
            kontaLookUpEdit.PopupFilterMode = PopupFilterMode.Contains;
            kontaLookUpEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            kontaLookUpEdit.ValueMember = "Konto";
            // 
            // kwotaPlnTextEdit
            // 
            kwotaPlnTextEdit.AutoHeight = false;
            kwotaPlnTextEdit.DisplayFormat.FormatString = "{0:0.####}";
            kwotaPlnTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            kwotaPlnTextEdit.EditFormat.FormatString = "{0:0.####}";
            kwotaPlnTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            kwotaPlnTextEdit.Name = "kwotaPlnTextEdit";
            // 
            // kwotaWalutaTextEdit
            // 
            kwotaWalutaTextEdit.AutoHeight = false;
            kwotaWalutaTextEdit.DisplayFormat.FormatString = "{0:0.####}";
            kwotaWalutaTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            kwotaWalutaTextEdit.EditFormat.FormatString = "{0:0.####}";
            kwotaWalutaTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            kwotaWalutaTextEdit.Name = "kwotaWalutaTextEdit";
            // 
            // opisTextEdit
            // 
            opisTextEdit.AutoHeight = false;
            opisTextEdit.MaxLength = 255;
            opisTextEdit.Name = "opisTextEdit";
            // 
            // proporcjaBazowaCheck
            // 
            proporcjaBazowaCheck.Location = new Point(359, 2);
            proporcjaBazowaCheck.Name = "proporcjaBazowaCheck";
            proporcjaBazowaCheck.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            proporcjaBazowaCheck.Properties.Appearance.Options.UseFont = true;
            proporcjaBazowaCheck.Properties.Caption = "Nie wlicza się do proporcji bazowej";
            proporcjaBazowaCheck.Properties.GlyphAlignment = HorzAlignment.Default;
            proporcjaBazowaCheck.Size = new Size(286, 22);
            proporcjaBazowaCheck.TabIndex = 4;
            // 
            // layoutControlItem1
            //
            layoutControlItem1.Control = proporcjaBazowaCheck;
            layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.MaxSize = new System.Drawing.Size(0, 24);
            layoutControlItem1.MinSize = new System.Drawing.Size(250, 24);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(250, 29);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            layoutControlItem1.TrimClientAreaToControl = false;
            // 
            // vatZwroconyPodroznymCheck
            //
            vatZwroconyPodroznymCheck.Location = new Point(0, 3);
            vatZwroconyPodroznymCheck.Name = "vatZwroconyPodroznymCheck";
            vatZwroconyPodroznymCheck.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            vatZwroconyPodroznymCheck.Properties.Appearance.Options.UseFont = true;
            vatZwroconyPodroznymCheck.Properties.Caption = "VAT zwrócony podróżnym";
            vatZwroconyPodroznymCheck.Size = new Size(191, 22);
            vatZwroconyPodroznymCheck.TabIndex = 5;
            //
            // InsertDekretSprzedazControl
            //            
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "InsertDekretSprzedazControl";
            ((ISupportInitialize)layoutControl7).EndInit();
            layoutControl7.ResumeLayout(false);
            ((ISupportInitialize)typDekretuComboBoxEdit1.Properties).EndInit();
            ((ISupportInitialize)dekretCheckEdit.Properties).EndInit();
            ((ISupportInitialize)kontoItemBindingSource).EndInit();
            ((ISupportInitialize)kontaLookUpEdit1).EndInit();
            ((ISupportInitialize)kwotaPlnTextEdit1).EndInit();
            ((ISupportInitialize)kwotaWalutaTextEdit1).EndInit();
            ((ISupportInitialize)opisTextEdit1).EndInit();
            ((ISupportInitialize)kontaGrid).EndInit();
            ((ISupportInitialize)kontaView).EndInit();
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)pozycjeGroupControl).EndInit();
            pozycjeGroupControl.ResumeLayout(false);
            ((ISupportInitialize)pozycjeGrid).EndInit();
            ((ISupportInitialize)pozycjeView).EndInit();
            ((ISupportInitialize)currencyItem).EndInit();
            ((ISupportInitialize)stawkaVatItem).EndInit();
            ((ISupportInitialize)rodzajItem).EndInit();
            ((ISupportInitialize)daneGroupControl).EndInit();
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((ISupportInitialize)niePodlegaKsiegowaniuCheck.Properties).EndInit();
            ((ISupportInitialize)opisEdit.Properties).EndInit();
            ((ISupportInitialize)fvatNrEdit.Properties).EndInit();
            ((ISupportInitialize)nrRejEdit.Properties).EndInit();
            ((ISupportInitialize)kategoriaEdit.Properties).EndInit();
            ((ISupportInitialize)ewidencjaEdit.Properties).EndInit();
            ((ISupportInitialize)dataOtrzymaniaEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)dataOtrzymaniaEdit.Properties).EndInit();
            ((ISupportInitialize)dataWystawieniaEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)dataWystawieniaEdit.Properties).EndInit();
            ((ISupportInitialize)dataZakupuEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)dataZakupuEdit.Properties).EndInit();
            ((ISupportInitialize)odliczajPoZaplaceniuEdit.Properties).EndInit();
            ((ISupportInitialize)miesiacRozlEdit.Properties).EndInit();
            ((ISupportInitialize)rokRozlEdit.Properties).EndInit();
            ((ISupportInitialize)dataZaplatyEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)dataZaplatyEdit.Properties).EndInit();
            ((ISupportInitialize)terminEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)terminEdit.Properties).EndInit();
            ((ISupportInitialize)terminCheck.Properties).EndInit();
            ((ISupportInitialize)dniEdit.Properties).EndInit();
            ((ISupportInitialize)pozycjaVatBindingSource).EndInit();
            ((ISupportInitialize)panelControl3).EndInit();
            ((ISupportInitialize)uwagiEdit.Properties).EndInit();
            ((ISupportInitialize)dataKursyEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)dataKursyEdit.Properties).EndInit();
            ((ISupportInitialize)walutaEdit.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem32).EndInit();
            ((ISupportInitialize)vatRozlPrzezUslugobiorceCheck.Properties).EndInit();
            ((ISupportInitialize)PozycjeVat).EndInit();
            ((ISupportInitialize)oznaczenieLookUpEdit.Properties).EndInit();
            ((ISupportInitialize)xtraTabControl2).EndInit();
            xtraTabControl2.ResumeLayout(false);
            ((ISupportInitialize)dataDekretacjiEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)dataDekretacjiEdit.Properties).EndInit();
            ((ISupportInitialize)transakcjaVatEdit.Properties).EndInit();
            ((ISupportInitialize)errorProvider).EndInit();
            ((ISupportInitialize)kontaLookUpEdit).EndInit();
            ((ISupportInitialize)kwotaPlnTextEdit).EndInit();
            ((ISupportInitialize)kwotaWalutaTextEdit).EndInit();
            ((ISupportInitialize)opisTextEdit).EndInit();
            ((ISupportInitialize)proporcjaBazowaCheck.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)vatZwroconyPodroznymCheck.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
