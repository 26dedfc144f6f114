/*
 * Backs an invoice-entry view whose fields are filled from an accounting program's data:
 * registers, VAT rates, payment forms, currencies and a contractor list. The constructors build
 * the designer controls and call Init, which wires the contractor input and the category popup and
 * registers fields for analysis markers and focus events. LoadDataSources then fills the lookups
 * from the Optima object. Choosing a contractor copies its bank account, payer, split-payment and
 * cash-method flags, JPK codes, transaction kind and default category into the form. Date edits
 * update one another, from the invoice date down to the VAT period.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using Common.Functions;

using Common.Types;


using Common.Enums;
using Common.FK.Items;
using Common.Scan.Classes;
using Common.Scan.ViewControl;
using Fk.Optima;

using MeltalixOCR.DaneFaktury;
using Meltalix.Data.ProgramFkItems;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data;
using CDNRVAT;
using Meltalix.Lang;

using Meltalix.Business;
using System.IO;



using Meltalix.App;

using Common.Scan.View.Dialogs;


namespace Common.Scan.View.ViewControl
{
    public partial class BaseOptimaControl : CoreView,ICoreControl
    {
        /// <summary>
        /// Set by the contractor-change handler and reset to null when the selection is cleared.
        /// CalcDataObowPodatkowego reads it to choose the source of the tax-obligation date.
        /// </summary>
        protected IKontrahentItem kontrahentOptima;
        protected bool odwzorowanie_kategorii;
        protected IVAT rejestrVat_Edit;
        protected bool edit;

        bool loading;
        protected bool odwrotne_obciazenie;

        protected DateTime data_dokumentu;
        /// <summary>
        /// Created empty in both constructors and never reassigned, because it is readonly.
        /// </summary>
        private readonly Dictionary<Common.Enums.AtrybutOptima, List<AttributeOptimaClass>>  atrybuty_optima;
        protected object kategoria_old;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.TextEdit rachunekEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        protected DevExpress.XtraLayout.LayoutControl mainLayout;
        private DevExpress.XtraEditors.GroupControl dokumentGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControl documentLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.TextEdit fvatNrEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraLayout.LayoutControl datyLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraEditors.DateEdit dataFvatEdit;
        private DevExpress.XtraEditors.DateEdit dataZakupuEdit;
        private DevExpress.XtraEditors.DateEdit dataWystEdit;
        private DevExpress.XtraEditors.DateEdit obowPodatEdit;
        private DevExpress.XtraEditors.DateEdit prawoDoOdlEdit;
        private DevExpress.XtraEditors.CheckEdit rozlDekVatCheck;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraLayout.LayoutControl platnosciLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraEditors.ComboBoxEdit formaPlatnosciEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraEditors.TextEdit dniEdit;
        private DevExpress.XtraEditors.DateEdit terminEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit zaplaconoCheck;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        protected DevExpress.XtraEditors.GroupControl groupControl5;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit stawkaVatItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit cenaNettoItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit cenaVatItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit cenaBruttoEdit;
        protected DevExpress.XtraGrid.GridControl pozycjeGrid;
        protected DevExpress.XtraGrid.Views.Grid.GridView pozycjeView;
        private DevExpress.XtraEditors.SimpleButton deletePozButton;
        private DevExpress.XtraEditors.SimpleButton dodajPozButton;
        private DevExpress.XtraEditors.SimpleButton podzielButton;
        protected DevExpress.XtraEditors.LookUpEdit kategoriaEdit;
        protected DevExpress.XtraEditors.ComboBoxEdit rejestrEdit;
        protected DevExpress.XtraEditors.Repository.RepositoryItemComboBox kategoriaItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit odliczeniaItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rodzajItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit kolumnaItem;
        protected DevExpress.XtraEditors.TextEdit kategoriaOpisEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.Utils.ImageCollection imageCollection1;
        protected DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        protected DevExpress.XtraLayout.LayoutControl kontrahentLayout;
        private DevExpress.XtraEditors.TextEdit korektaEdit;
        private DevExpress.XtraEditors.CheckEdit korektaCheck;
        private DevExpress.XtraEditors.TextEdit nrRejEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraEditors.DateEdit dataKursuEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.LabelControl kwotaKursuLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        protected DevExpress.XtraLayout.LayoutControlItem dataWplywuItem;
        protected DevExpress.XtraLayout.LayoutControlItem dataZakSprzedItem;
        protected DevExpress.XtraLayout.LayoutControlItem dataWystawieniaItem;
        protected DevExpress.XtraLayout.LayoutControlItem obowPodatItem;
        protected DevExpress.XtraLayout.LayoutControlItem prawoDoOdlItem;
        protected DevExpress.XtraEditors.LookUpEdit rodzajTransEdit;
        protected DevExpress.XtraEditors.LookUpEdit walutaEdit;
        private Common.Types.YearMonthControl okresVatEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraEditors.SearchLookUpEdit platnikEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView searchLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn Kod;
        private DevExpress.XtraGrid.Columns.GridColumn nazwa;
        private DevExpress.XtraEditors.CheckEdit jpkCheck;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraEditors.CheckEdit metodaKasowaCheck;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraEditors.CheckEdit odwObcCheck;
        protected DevExpress.XtraLayout.LayoutControlItem layoutControlItemOO;
        private DevExpress.XtraEditors.SimpleButton attrButton;
        private DevExpress.XtraEditors.CheckEdit platnoscVatwPlnCheck;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.SimpleButton dzielKatButton;
        private Common.Scan.View.Inputs.KontrahentInput kontrahentInput;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
        protected DevExpress.XtraEditors.PopupContainerEdit kategoriaPodpowiedzEdit;
        private DevExpress.XtraLayout.LayoutControlItem kategoriaPodpowiedzLayoutItem;
        private DevExpress.XtraEditors.CheckEdit podzielnaPlatnoscCheck;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        protected DevExpress.XtraTab.XtraTabPage basicTabPage1;
        protected DevExpress.XtraTab.XtraTabPage pozycjeTabPage2;
        protected DevExpress.XtraLayout.LayoutControl pozycjeLayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        protected BasePozycjeControl pozycjeFakturyControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        protected DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
        private DevExpress.Utils.FlyoutPanel flyoutPanel1;
        private DevExpress.Utils.FlyoutPanelControl flyoutPanelControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
        private DevExpress.XtraEditors.MemoEdit tmpNazwaKntEdit;
        private DevExpress.XtraEditors.TextEdit tmpNipKntEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem40;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem41;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem42;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem43;
        protected Common.Scan.View.Inputs.KodyJpkInput kodyJpkInput;
        private Common.Scan.View.Inputs.ZapisyKBInput zapisyKBInput;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem44;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit kategoria2Item;
        /// <summary>
        /// LoadDataSources fills it from Optima.Waluty, and walutaEdit resolves the selected
        /// currency through it.
        /// </summary>
        private System.Windows.Forms.BindingSource walutyBindingSource;
        /// <summary>
        /// RazemBrutto sums its items, so it must hold only PozycjaClass objects.
        /// </summary>
        protected System.Windows.Forms.BindingSource pozycjaClassBindingSource;

        /// <summary>
        /// Casts the base-class program object. If program is not an OptimaClass, any access throws
        /// InvalidCastException.
        /// </summary>
        protected OptimaClass Optima
        {
            get
            {
                return (OptimaClass)program;
            }
        }

        public string DefaultRejestr
        {
            get
            {
                return rejestrEdit.Text;
            }
            // The value is applied only when it matches the text of an existing register item and
            // the document status is NoAnaylized. For example, "ZAK" is ignored if no item has
            // that text, or if the invoice has already been analysed.
            set
            {
               
                 if (CheckRejestrLoad(value) && DaneFaktury.Status == DaneFakturyStatus.NoAnaylized)
                     rejestrEdit.Text = value;
            }
        }

        public string NumerFaktury
        {
            get
            {
                return fvatNrEdit.Text;
            }
        }

        public bool RozliczajVAT
        {
            get
            {
                return rozlDekVatCheck.Checked;
            }
        }

        public string KontrahentNIP
        {
            get
            {
                return kontrahentInput.SelectedKnt.NIP;
            }
        }

        public bool JPK
        {
            get
            {
                return jpkCheck.Checked;
            }
        }

        public bool OdwrotneObciazenie
        {
            get
            {
                
                return odwrotne_obciazenie;
            }
        }

        public DateTime OkresVat
        {
            get
            {
                return this.okresVatEdit.DataValue;
            }
        }

        public override bool RozliczenieGotowka
        {
            // Compares the raw combo text with the literal exactly, so any other spelling or case
            // counts as non-cash.
            get { return this.FormaPlatnosci == "gotówka"; }
        }

        protected DateTime DataKursu
        {
            get
            {
                return dataKursuEdit.DateTime;
            }
        }

        public int Export
        {
            get
            {
                // Returns the Wartosc of the selected row. It gives 0 when nothing is selected or
                // the row is not a DaneClass.
                var data = rodzajTransEdit.GetSelectedDataRow() as DaneClass;

                if (data != null)
                    return data.Wartosc;
                else
                    return 0;
            }
        }

        protected ValueItem Waluta
        {
            get
            {
                return walutaEdit.GetSelectedDataRow() as ValueItem;
            }
        }

        public DateTime DataFaktury
        {
            get
            {
                return this.data_dokumentu;
            }
        }

        public string FormaPlatnosci
        {
            get
            {
                return this.formaPlatnosciEdit.Text;
            }
        }

        public decimal RazemBrutto
        {
            get
            {
                // Sums Brutto over every bound item. An empty list gives 0, and the cast throws if
                // an item is of another type.
                return this.pozycjaClassBindingSource.Cast<PozycjaClass>().Sum(a => a.Brutto);
            }
        }


        /// <summary>
        /// Here the dictionary and Init come after InitializeComponent, because Init subscribes to
        /// and registers designer-created controls.
        /// </summary>
        public BaseOptimaControl()
        {
            InitializeComponent();
            atrybuty_optima = new Dictionary<Common.Enums.AtrybutOptima, List<AttributeOptimaClass>>();
            Init();
           
        }
        protected override void OnContextSet()
        {
            // The base runs first, and the context it sets is then handed to the positions
            // control, the contractor input and the JPK input. The positions tab is shown only
            // when the licensed company NIP equals the fixed literal. The saved column layout is
            // applied to pozycjeGrid last.
            base.OnContextSet();
            this.pozycjeFakturyControl1.InitView(new  Common.Scan.Items.ScanViewParams() { Context = this.context_app, DaneFaktury = DaneFaktury  });
            this.kontrahentInput.Context = context_app;
            
            this.kodyJpkInput.Context = context_app;
            this.pozycjeTabPage2.PageVisible = this.Context.Licencja.DaneFirmy.Nip == "0000000000";

            Common.Core.View.GridTools.LoadGridLayout(pozycjeGrid, pozycjeGridFileName);
        }

        /// <summary>
        /// Both constructors call this after InitializeComponent. The popup wiring is skipped when
        /// popup is null. The ControlWithMarkers entries map each analysed data type to the control
        /// that shows its result. The listed controls get enter and leave handlers, and PozycjeView
        /// is exposed to the base class.
        /// </summary>
        protected void Init()
        {
             kontrahentInput.KontrahentChangeEventHandler += KontrahentInput_KontrahentChangeEventHandler;
            if (popup != null)
            {
                
                kategoriaPodpowiedzEdit.Properties.PopupControl = popup.KategoriaContainer;
                popup.KategoriaAddBtnClick += new Common.Scan.View.Inputs.KntBtnClickHandler(Popup_KategoriaAddBtnClick);
               
            }

            ControlWithMarkers.Add(AnalizeDataType.FvatNr, fvatNrEdit);
            ControlWithMarkers.Add(AnalizeDataType.Kontrahent, kontrahentInput);


            ControlWithMarkers.Add(AnalizeDataType.FormaPlatnosci, formaPlatnosciEdit);
            ControlWithMarkers.Add(AnalizeDataType.NumerRejestru, nrRejEdit);
            ControlWithMarkers.Add(AnalizeDataType.FvatDate, dataFvatEdit);
            ControlWithMarkers.Add(AnalizeDataType.TerminDate, terminEdit);

            var controls = new Control[] { podzielnaPlatnoscCheck,zaplaconoCheck, terminEdit, prawoDoOdlEdit, obowPodatEdit, dataWystEdit, dataZakupuEdit, dataFvatEdit, 
                
                korektaEdit,korektaCheck, fvatNrEdit, kontrahentInput, kodyJpkInput, pozycjeGrid };

            AddEnterLeaveEvent(controls);

            PozycjeView = pozycjeView;
            
        }

        void Popup_KategoriaAddBtnClick(object sender, EventArgs e)
        {
            // The dialog starts with the code and description typed in the popup. Only an OK
            // result passes the new category's ID to CreateKategoriaAfter.
            var d =  new Common.Optima.Dialogs.UI.KategoriaDialog(Optima);
            d.SetDefaultKodOpis(this.popup.KategoriaKod, this.popup.KategoriaOpis);
            if (d.ShowDialog(this) == DialogResult.OK)
                CreateKategoriaAfter(d.Kategoria.ID);
        }

         /// <summary>
         /// A null contractor only clears kontrahentOptima and leaves the other fields unchanged.
         /// Otherwise it fills account, payer, split payment, cash method (sales or purchase flag,
         /// by register type), JPK codes, bank entries, transaction kind and category. An exception
         /// from any step stops the remaining assignments, while fields already set keep their new
         /// values.
         /// </summary>
         void KontrahentInput_KontrahentChangeEventHandler(Events.KontrahentChangeEvent e)
        {
            if (e.Kontrahent == null)
            {
                kontrahentOptima = null;
                return;
            }

            try
            {

                kontrahentOptima = e.Kontrahent;

                if (kontrahentOptima == null)
                {
                    throw new Exception(MainLang.customer_no_database);
                }

                



                rachunekEdit.Text = kontrahentOptima.KontoBankowe;

                platnikEdit.EditValue = this.kontrahentOptima.Akronim;
                podzielnaPlatnoscCheck.Checked = Convert.ToBoolean(kontrahentOptima.SplitPay);


                // Registers that are neither sales nor purchase leave the cash-method check as it
                // was.
                if (typ_rejestru == TypRejestru.Sprzedaz)
                    metodaKasowaCheck.Checked = this.kontrahentOptima.MetodaKasowaSpr;
                else if (typ_rejestru == TypRejestru.Zakupu)
                    metodaKasowaCheck.Checked = this.kontrahentOptima.MetodaKasowaZak;



                kodyJpkInput.SelectItem(e.Kontrahent.KodyJPKVat);
                zapisyKBInput.SetSource(kontrahentOptima.KontoBankowe, typ_rejestru);
                rodzajTransEdit.EditValue = kontrahentOptima.Export;

                // Purchase registers take the purchase category and all others the sales category.
                // A category is applied only when its Kod is non-empty, so a contractor without
                // one keeps the current category.
                if (typ_rejestru == TypRejestru.Zakupu)
                {
                    if (!string.IsNullOrEmpty(kontrahentOptima.KategoriaZakupu?.Kod))
                        kategoriaEdit.EditValue = kontrahentOptima.KategoriaZakupu.ID;
                }
                else if (!string.IsNullOrEmpty(kontrahentOptima.KategoriaSprzedazy?.Kod))
                    kategoriaEdit.EditValue = kontrahentOptima.KategoriaSprzedazy.ID;

                // When a category has been chosen, the suggestion field is moved to customization
                // so it no longer shows.
                if (kategoriaEdit.EditValue != null)
                    this.kategoriaPodpowiedzLayoutItem.HideToCustomization();

            }
            catch 
            {
            }
        }

        /// <summary>
        /// Compares each item's ToString with the given text, case-sensitively. An empty item list
        /// always returns false.
        /// </summary>
        private bool CheckRejestrLoad(string rejestr)
        {
            foreach (var item in rejestrEdit.Properties.Items)
            {
                if (item.ToString() == rejestr)
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// Settings from p are stored before InitializeComponent, and the dictionary is created
        /// there too. The steps after it need the controls: the grid view load, optional fast
        /// input, date relabelling and the grid layout path. typ_rejestru is read by
        /// CustomizeDates, so it must already be set when that call runs. Init follows, and focus
        /// goes to the contractor input last.
        /// </summary>
        public BaseOptimaControl(FkViewParams p) : base(p)
        {
            odwzorowanie_kategorii = p.OdwzorowanieKategorii;
            this.edit = p.Edit;
            IsFastInput = p.FastInput;
            atrybuty_optima = new Dictionary<Common.Enums.AtrybutOptima, List<AttributeOptimaClass>>();

            InitializeComponent();
            LoadPozycjeView(pozycjeGrid);
            if (IsFastInput)
            {
                FastInput();
            }
            CustomizeDates();

            base.grid_view_file = Path.Combine(MobConstants.GridViewPath, this.pozycjeView.Name + ".xml");

            Init();


            kontrahentInput.Focus();

        }

        /// <summary>
        /// Purchase registers keep the designer labels. Any other register relabels the two date
        /// items and hides the issue-date and deduction-right fields.
        /// </summary>
        private void CustomizeDates()
        {
            if(typ_rejestru == TypRejestru.Zakupu)
            {
                return;
            }

            this.dataWplywuItem.Text = "Data wystaw.:";
            this.dataZakSprzedItem.Text = "Data sprzedaży:";
            this.dataWystawieniaItem.HideToCustomization();
            this.prawoDoOdlItem.HideToCustomization();
        }

        private void GroupControl1_CustomButtonClick(object sender, DevExpress.XtraBars.Docking2010.BaseButtonEventArgs e)
        {
            // Buttons without a Tag are ignored. Only the "KntList" tag opens the modal contractor
            // list.
            if (e.Button.Properties.Tag == null) return;

            if (e.Button.Properties.Tag.ToString() == "KntList")
            {
                var d = new Common.Scan.View.Dialogs.ListaKntDialog(Optima.KontrahenciList);
                d.ShowDialog();
            }
        }
        /// <summary>
        /// The due date is computed from dataWystEdit, not from dataFvatEdit. Issue date plus 14
        /// gives a due date two weeks later, 0 gives the issue date itself, and a negative count
        /// moves it earlier. Text that is not a whole number leaves the due date as it is.
        /// </summary>
        private void DniEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (this.dataWystEdit.EditValue != null && int.TryParse(dniEdit.Text, out int dni))
            {
                DateTime t = Convert.ToDateTime(this.dataWystEdit.EditValue);
                this.terminEdit.EditValue = t.AddDays(dni);
            }

        }

        private void DataFvatEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Runs only in edit mode with a non-null date. It copies the invoice date into the
            // purchase and issue dates, then derives the tax-obligation and deduction-right dates
            // from it.
            if (dataFvatEdit.EditValue != null && edit)
            {
                dataZakupuEdit.DateTime = dataFvatEdit.DateTime;
                dataWystEdit.DateTime = dataFvatEdit.DateTime;
                CalcDataObowPodatkowego(dataFvatEdit.DateTime);
                CalcPrawoDoOdl(dataFvatEdit.DateTime);

            }
        }

        private void DataZakupuEdit_EditValueChanged(object sender, EventArgs e)
        {
            // The issue date always follows the purchase date, and the tax-obligation date is
            // recomputed from it.
            dataWystEdit.DateTime = dataZakupuEdit.DateTime;
            CalcDataObowPodatkowego(dataZakupuEdit.DateTime);

            // The due date is overwritten with the purchase date only while its background is red.
            // Otherwise a due date the user entered stays unchanged.
            if (terminEdit.BackColor == Color.Red)
            {
                terminEdit.DateTime = dataZakupuEdit.DateTime;
            }
            
            CalcPrawoDoOdl(dataZakupuEdit.DateTime);

        }

        private void ObowPodatEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Purchase registers recompute the deduction-right date, which in turn sets the VAT
            // period. Other registers take the VAT period straight from the tax-obligation date.
            if (this.typ_rejestru == TypRejestru.Zakupu)
            {
                CalcPrawoDoOdl(obowPodatEdit.DateTime);
            }
            else
                okresVatEdit.DataValue = obowPodatEdit.DateTime;
            
        }

        private void PrawoDoOdlEdit_EditValueChanged(object sender, EventArgs e)
        {
            // A null EditValue converts to DateTime.MinValue, which then becomes the VAT period.
            var zd = Convert.ToDateTime(prawoDoOdlEdit.EditValue);
            okresVatEdit.DataValue = zd;

        }

        /// <summary>
        /// The invoice date wins when it is later than the issue date. For example, with invoice
        /// date 10 March, issue date 5 March and dt of 5 March, the result is 10 March. With equal
        /// dates, dt is used.
        /// </summary>
        private void CalcPrawoDoOdl(DateTime dt)
        {
            if (dataFvatEdit.DateTime > dataWystEdit.DateTime)
            {
                prawoDoOdlEdit.DateTime = dataFvatEdit.DateTime;
                return;
            }
            prawoDoOdlEdit.DateTime = dt;
        }

        private void CalcDataObowPodatkowego(DateTime dt)
        {
            // For a contractor whose Medialny equals 1, the tax-obligation date is the issue date
            // and dt is ignored. With no contractor or any other value, it is dt.
            if (kontrahentOptima != null && kontrahentOptima.Medialny == 1)
            {
                obowPodatEdit.DateTime = this.dataWystEdit.DateTime;
            }
            else
                obowPodatEdit.DateTime = dt;
        }


        /// <summary>
        /// Fills the lookups in order: VAT rate names, payment forms and currencies. The default
        /// currency is preselected by Id when one exists. The payer lookup and the contractor input
        /// share the same contractor list. The contractor, JPK and bank-entry inputs are then
        /// initialised with program.
        /// </summary>
        public override void LoadDataSources()
        {
            stawkaVatItem.DataSource = Optima.NazwyStawekVat;
            stawkaVatItem.ForceInitialize();

            // AddRange appends to the existing combo items.
            formaPlatnosciEdit.Properties.Items.AddRange(Optima.FormyPlatnosci);
            
            walutyBindingSource.DataSource = this.Optima.Waluty;
            if (this.Optima.WalutaDomyslna != null)
            {
                this.walutaEdit.EditValue = this.Optima.WalutaDomyslna.Id;
            }
            

            platnikEdit.Properties.DataSource = Optima.KontrahenciList;
            platnikEdit.ForceInitialize();

            kontrahentInput.SetKontrahentSource(Optima.KontrahenciList);
            kontrahentInput.Init(program);
            kodyJpkInput.Init(this.program);

            zapisyKBInput.Init(program);
        }

    }
}
