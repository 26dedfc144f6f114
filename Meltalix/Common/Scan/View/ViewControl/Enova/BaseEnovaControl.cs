/*
 * Edits or displays one VAT register entry in the Enova accounting program. Choosing a customer
 * looks it up in Enova, stores it in the kontrahent field and fills the entity kind and JPK codes.
 * The user then builds VAT rows and payments in two binding sources. CheckForm reports every
 * invalid field in one dialog, and should run before NewDocument, which reads kontrahent.ID.
 * NewDocument asks about the period and about duplicates, then OnNewDocument builds a
 * RejestrVatEnovaItem with RejestrVAT, hands it to the creator and stores the returned numbers.
 * GetDataFromFK works the other way, loading an existing entry into a read-only form.
 */
using Common.Core.View;
using Common.Enums;
using Common.Scan.Events;
using Common.Scan.View.Inputs;
using Common.Functions;
using Common.Scan.ViewControl;
using Common.UI;
using DevExpress.XtraEditors;
using Fk.Enova;
using Fk.Enova.Classes;
using Fk.Enova.Creators;
using Meltalix.Lang;
using Meltalix.Data.Items;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Meltalix.Data.ProgramFkItems;

namespace Common.Scan.View.ViewControl.Enova
{
    public partial class BaseEnovaControl: CoreView, ICoreControl
    {
		#region public proeprties

		/// <summary>
		/// Issue date as currently entered in dataWystawieniaEdit.
		/// </summary>
		public DateTime DataFaktury
		{
			get { return this.dataWystawieniaEdit.DateTime; }
		}
		/// <summary>
		/// Always reads as an empty string, and the setter discards the value it is given.
		/// </summary>
		public string DefaultRejestr
		{
			get { return string.Empty; }
			set { }
		}

		/// <summary>
		/// NIP of the customer currently selected in kontrahentInput, not of the resolved
		/// kontrahent field.
		/// </summary>
		public string KontrahentNIP
		{
			get { return this.kontrahentInput.SelectedKnt.NIP; }
		}

		/// <summary>
		/// Holds the document number returned by a successful OnNewDocument; before that it has
		/// whatever value the field started with.
		/// </summary>
		public string NumerFaktury
		{
			get { return numer_fvat_unique; }
		}

		/// <summary>
		/// Always today's date, whatever dates the form holds.
		/// </summary>
		public DateTime OkresVat
		{
			get { return DateTime.Today; }
		}

		/// <summary>
		/// Views the program object as EnovaClass; every Enova lookup and the creator depend on
		/// this cast succeeding.
		/// </summary>
		protected Fk.Enova.EnovaClass Enova
		{
			get { return (EnovaClass)program; }
		}

		/// <summary>
		/// Always an empty string.
		/// </summary>
		public string FormaPlatnosci 
		{ 
			get { return ""; }
		}

		/// <summary>
		/// Parses the total typed in wartoscEdit and falls back to 0 when the text does not parse.
		/// RejestrVAT throws on the same failure instead.
		/// </summary>
		public decimal RazemBrutto
		{
			get {
				if (Common.Functions.Converters.DecimalTryParse(wartoscEdit.Text, out decimal res))
					return res;
				else
					return 0;
			}
		}
		#endregion


		/// <summary>
		/// Customer resolved from Enova for the current selection. Null means none, or that the
		/// lookup failed; CheckForm rejects null and NewDocument reads its ID.
		/// </summary>
		protected KontrahentEnovaItem kontrahent = null;
        /// <summary>
        /// Passed unchanged as KorektaDo by RejestrVAT; it stays null unless something assigns it.
        /// </summary>
        protected RejestrVatEnovaItem korekta_doc = null;

        /// <summary>
        /// InitializeComponent must run before Init, because Init subscribes to controls that
        /// InitializeComponent creates.
        /// </summary>
        public BaseEnovaControl(FkViewParams p)
			: base(p)
		{
			InitializeComponent();

			this.Init();
		}

		public BaseEnovaControl()
		{
			InitializeComponent();

			this.Init();
		}

		/// <summary>
		/// Wires the customer-change handler, then the shared enter/leave handlers. Only these six
		/// editors get ControlEnter and ControlLeave.
		/// </summary>
		protected void Init()
		{ 
            kontrahentInput.KontrahentChangeEventHandler += KontrahentInput_KontrahentChangeEventHandler;

            foreach (Control c in new Control[] { definicjaEdit, dataWplywuEdit, nrFvatEdit, dataWystawieniaEdit, kontrahentInput, kodyJpkInput })
            {
                c.Enter += new EventHandler(this.ControlEnter);
                c.Leave += new EventHandler(this.ControlLeave);                
            };            
        }
        
        /// <summary>
        /// Resolves the picked customer against Enova. A null pick clears kontrahent and returns
        /// early, leaving the JPK codes and entity kind as they were.
        /// </summary>
        private void KontrahentInput_KontrahentChangeEventHandler(Common.Scan.Events.KontrahentChangeEvent e)
        {
            if (e.Kontrahent == null)
            {
                kontrahent = null;
                return;
            }

            // Runs before the lookup, so the customer's JPK codes are selected even if the Enova
            // lookup then fails.
            this.kodyJpkInput.SelectItem(e.Kontrahent.KodyJPKVat);

            try
            {              
                // A missing acronym is turned into an exception so it falls into the catch below
                // and shows up as an error next to kontrahentInput.
                kontrahent = this.Enova.GetKontrahentByAkronim(e.Kontrahent.Akronim);
                if (kontrahent == null)
                {
                    throw new Exception(MainLang.customer_no_database);
                }

				// A purchase register takes the customer's purchase-side entity kind; any other
				// register type takes the general one.
				if (this.typ_rejestru == TypRejestru.Zakupu)
				{
                    rodzajPodmiotuEdit.EditValue = kontrahent.RodzajPodmiotuZakup;
                }
				else
				{
                    rodzajPodmiotuEdit.EditValue = kontrahent.RodzajPodmiotu;
				}
            }
            catch (Exception ex)
            {
                // On any failure the customer is left unresolved, so a later CheckForm still
                // blocks saving.
                this.kontrahent = null;
                this.errorProvider.SetError(this.kontrahentInput, ex.Message);
            }
        }

        

        /// <summary>
        /// Does nothing for this control.
        /// </summary>
        public void AddAttributes()
        {
            return;
        }

        /// <summary>
        /// Appends an empty VAT row whose rate choices come from the Enova VAT rate names.
        /// </summary>
        public void AddPozycja()
        {
            var poz = new PozycjaVatEnova(this.Enova.NazwyStawekVat);
            this.pozycjaVatEnovaBindingSource.Add(poz);
        }

        /// <summary>
        /// Every check runs, so all problems are gathered before one dialog is shown. Returns true
        /// only when no control carries an error.
        /// </summary>
        public bool CheckForm()
        {

            this.errorProvider.ClearErrors();
            if (kontrahent == null)
            {
                this.errorProvider.SetError(kontrahentInput, MainLang.customer_check);
            }

            if (string.IsNullOrEmpty(nrFvatEdit.Text))
            {
                this.errorProvider.SetError(nrFvatEdit, MainLang.invoice_number_empty);
            }

            // Either no definition is selected, or the selected row has an empty Kod; both give
            // the same message.
            if (definicjaEdit.EditValue == null)
            {
                this.errorProvider.SetError(definicjaEdit, MainLang.select_doc_definition);
            }
			else if (string.IsNullOrEmpty((definicjaEdit.GetSelectedDataRow() as DaneIdKodClass).Kod))
			{
                this.errorProvider.SetError(definicjaEdit, MainLang.select_doc_definition);
            }

			if (rodzajPodmiotuEdit.EditValue == null)
			{
                this.errorProvider.SetError(rodzajPodmiotuEdit, MainLang.select_typ_entity);
            }

			if (statusPomiotuEdit.EditValue == null)
			{
                this.errorProvider.SetError(statusPomiotuEdit, MainLang.select_status_entity);
            }

            // An empty list also sums to zero, so both payment checks fire for it.
            if (platnoscItemBindingSource.List.Count == 0)
            {
                this.errorProvider.SetError(platnosciGrid, MainLang.enter_payment);
            }

            // Only a total of exactly zero is rejected here; the sign of the total is not checked.
            if (platnoscItemBindingSource.List.Cast<Fk.Enova.Classes.PlatnoscItem>().Sum(m => m.Kwota) == 0)
            {
                this.errorProvider.SetError(platnosciGrid, MainLang.amount_gt_0);
            }

            // Joins the message of each control that has an error, one per line, and trims the
            // last newline before showing them.
            if (this.errorProvider.HasErrors)
            {
                var controls = this.errorProvider.GetControlsWithError();
                var error = string.Empty;
                foreach (Control c in controls)
                {
                    error += this.errorProvider.GetError(c) + "\n";
                }
                CommonDialogs.MessageBoxError(MainLang.error + ":\n" + error.TrimEnd('\n'));
            }

            return !this.errorProvider.HasErrors;
        }

        public void CreateKategoria()
        {
            return;
        }

        /// <summary>
        /// Does nothing once a customer is resolved; otherwise kontrahentInput creates one.
        /// </summary>
        public void CreateKontrahent()
        {
			if (kontrahent != null)
			{
				return;
			}

            this.kontrahentInput.CreateKontrahent();
        }

        /// <summary>
        /// Works on the focused row only, and only when it is a PozycjaVatEnova and the user
        /// confirms.
        /// </summary>
        public void DeletePozycja()
        {
            if (!(pozycjeView.GetFocusedRow() is PozycjaVatEnova poz))
            {
                return;
            }

            if (CommonDialogs.MessageBoxYesNo(MainLang.delete_row_quest) == DialogResult.Yes)
            {
                this.pozycjaVatEnovaBindingSource.Remove(poz);
            }
        }

        /// <summary>
        /// The guard checks for a selection, but the focused row is the one divided, always at 50%,
        /// with messages shown.
        /// </summary>
        public void DividePozycja()
        {
            if (pozycjeView.SelectedRowsCount <= 0)
            {
                CommonDialogs.MessageBoxInfo(MainLang.select_position_to_divide);
                return;
            }

            PodzielPozycje(pozycjeView.GetFocusedRow() as PozycjaVatEnova, 50, true);
        }

        /// <summary>
        /// Splits a VAT row into two rows by percent while keeping the original netto and VAT
        /// totals. A null row, or a row already marked Podzielono, is left alone, so a row is never
        /// split twice. show_mgs controls only the already-divided message.
        /// </summary>
        protected void PodzielPozycje(PozycjaVatEnova poz, decimal percent, bool show_mgs)
        {

            if (poz == null)
            {
                return;
            }

            if (poz.Podzielono)
            {
                if (show_mgs)
                {
                    CommonDialogs.MessageBoxInfo(MainLang.position_divided);
                }
                return;
            }

            // Originals are kept so each second share can be taken as a remainder, which keeps the
            // two rows' sum equal to the original.
            var netto_org = poz.Netto;
            var vat_org = poz.VAT;
            // For example, percent 50 gives p = 0.5.
            var p = percent / 100;

            // VAT midpoints round away from zero, while Netto uses the default Math.Round, which
            // rounds midpoints to even. Example: netto 100.01 and VAT 23.01 at 50% give VAT 11.505
            // → 11.51 and Netto 50.005 → 50.00.
            poz.VAT = Math.Round(poz.VAT * p, 2, MidpointRounding.AwayFromZero);
            poz.Netto = Math.Round(poz.Netto * p, 2);
            poz.Podzielono = true;
            // The first part gets OdliczenieID 0 and the second part gets 1.
            poz.OdliczenieID = 0;

            // Cloned after the first row's VAT was rounded, so the second row keeps the rounded
            // VAT share (11.51 in the example). Its netto is the remainder: 100.01 − 50.00 =
            // 50.01.
            var poz2 = (PozycjaVatEnova)poz.Clone();
            poz2.Netto = netto_org - poz.Netto;
            poz2.OdliczenieID = 1;
            // The first row's VAT becomes the remainder, 23.01 − 11.51 = 11.50, so VAT gets its
            // rounded share on the second row and netto on the first.
            poz.VAT = vat_org - poz2.VAT;

            this.pozycjaVatEnovaBindingSource.Add(poz2);
        }

        /// <summary>
        /// Makes the form read-only first, then fills it from the Enova entry with id
        /// IdDokProgramFK. If Enova has no such entry, the form stays read-only and unfilled.
        /// </summary>
        public void GetDataFromFK(Meltalix.DB.Model.DaneFaktury dane_fvat)
        {
            this.SetReadOnly();

            var doc = (RejestrVatEnovaItem)this.Enova.GetRVatByID(dane_fvat.IdDokProgramFK);
            if (doc == null)
            {
                return;
            }

            // Selects the customer by the entry's Podmiot ID. This does not set the kontrahent
            // field.
            kontrahentInput.SetSelectedKontahent(doc.Podmiot.ID);
            kontrahentInput.ReadOnly();

            definicjaEdit.EditValue = doc.DefDokumentu.Symbol;
            this.dataWplywuEdit.DateTime = doc.DataWplywu;
            this.dataEwidencjiEdit.DateTime = doc.DataEwidencji;

            this.numerEdit.Text = doc.Dokument;
            this.numerDodatkowyEdit.Text = doc.NumerDodatkowy;
            this.nrFvatEdit.Text = doc.NumerDokumentu;
            // DataWystawienia and DataOperacji are nullable and read with .Value, so the loaded
            // entry must have both set.
            this.dataWystawieniaEdit.DateTime = doc.DataWystawienia.Value;
            this.dataOperacjiEdit.DateTime = doc.DataOperacji.Value;
            this.opisEdit.Text = doc.Opis;
            this.dataZaewidencjonowaniaEdit.DateTime = doc.DataZaewidencjonowania;
            this.statusPomiotuEdit.EditValue = doc.StatusPodmiotu.Wartosc;
            this.rodzajPodmiotuEdit.EditValue = doc.RodzajPodmiotu;
            this.podlegaVatCheck.Checked = doc.PodlegaVAT;
            this.powstanieObowEdit.EditValue = doc.DefinicjaPowstaniaObowiazku.ID;

            // Rows and payments are appended to whatever the two binding sources already hold.
            foreach(var v in doc.Pozycje)
            {
                this.pozycjaVatEnovaBindingSource.Add(v);
            }

            foreach (var p in doc.Platnosci)
            {
                this.platnoscItemBindingSource.Add(p);
            }
        }

        /// <summary>
        /// Shows the wait cursor and returns true only when the entry was created. Any exception,
        /// including those thrown by OnNewDocument or RejestrVAT, is logged, shown and turned into
        /// false.
        /// </summary>
        public bool NewDocument()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The question about a date outside the period is asked when the year or the
                // month of the issue date differs from the working period. If the user
                // answers No, no document is created.
                if (this.dataWystawieniaEdit.DateTime.Year != this.okres_roboczy.Year || this.dataWystawieniaEdit.DateTime.Month != this.okres_roboczy.Month)
                {
                    if (CommonDialogs.MessageBoxYesNo(MainLang.doc_date_no_period_quest) == DialogResult.No)
                    {
                        return false;
                    }
                }

                // Uses kontrahent.ID, so a resolved customer is required; with none, the null
                // access lands in the catch below. The duplicate question is asked only when Enova
                // already has that number for this customer, and No cancels.
                if (this.Enova.DocumentExist(this.nrFvatEdit.Text, this.kontrahent.ID) && CommonDialogs.MessageBoxYesNo(MainLang.doc_name_exist_fk_quest) == DialogResult.No)
                {
                    return false;
                }

                return this.OnNewDocument();
            }
            catch (Exception ex)
            {
                Common.Core.ErrorsLog.AddErrorLog(ex);
                CommonDialogs.MessageBoxError(ex);
                return false;
            }
        }

        /// <summary>
        /// Creates the register entry. On success, the document number, the accounting number and
        /// the entry's id returned by the creator are stored, so NumerFaktury reflects the created
        /// document and the committed row keeps its entry.
        /// </summary>
        protected virtual bool OnNewDocument()
        {
            // The message reaches the user through NewDocument's catch.
            if (definicjaEdit.EditValue == null)
            {
                throw new Exception(MainLang.select_doc_definition);
            }

            var creator = new RejestrVatEnovaCretor(this.Enova, context_app);

            var rvat = this.RejestrVAT();

            if (creator.Create(rvat))
            {
                // The creator's result is read as a CreateResultItem holding the document and
                // accounting numbers. The entry id comes from IdFk.
                var res = creator.ReturnObject as CreateResultItem;

                this.numer_fvat_unique = res.NrDokumentu;
                this.numer_ksiegowy = res.NrKsiegowy;
                this.id_wpis = creator.IdFk;

                return true;
            }
            else
            {
                // On failure the creator's error is shown and none of the stored numbers change.
                CommonDialogs.MessageBoxError(creator.Error);
                return false;
            }
        }

        /// <summary>
        /// Copies the current form state into a new register item. Lookups are read through
        /// GetSelectedDataRow with as-casts, so a missing selection or a row of another type
        /// becomes null rather than an exception.
        /// </summary>
        protected RejestrVatEnovaItem RejestrVAT()
        {
            var rejestrVat = new RejestrVatEnovaItem();
            rejestrVat.TypRejestru = typ_rejestru;
            rejestrVat.DefinicjaDokumentu = definicjaEdit.GetSelectedDataRow() as  DaneIdKodClass;
            rejestrVat.DataWplywu = dataWplywuEdit.DateTime;
            rejestrVat.DataEwidencji = dataEwidencjiEdit.DateTime;
            rejestrVat.NumerDokumentu = nrFvatEdit.Text;
            rejestrVat.NumerDodatkowy = numerDodatkowyEdit.Text;
            rejestrVat.Dokument = numerEdit.Text;
            rejestrVat.DataWystawienia = dataWystawieniaEdit.DateTime;
            rejestrVat.DataOperacji = dataOperacjiEdit.DateTime;
            rejestrVat.Podmiot = kontrahent;
            rejestrVat.Opis = opisEdit.Text;
            rejestrVat.DataZaewidencjonowania = dataZaewidencjonowaniaEdit.DateTime;
            rejestrVat.KorektaDo = korekta_doc;
            rejestrVat.RodzajPodmiotu = rodzajPodmiotuEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass;
            rejestrVat.StatusPodmiotu = statusPomiotuEdit.GetSelectedDataRow() as Common.FK.Items.DaneClass;
            rejestrVat.PodlegaVAT = podlegaVatCheck.Checked;
            rejestrVat.DefinicjaPowstaniaObowiazku = powstanieObowEdit.GetSelectedDataRow() as DaneIdKodClass;

            // ToList gives the item its own lists, but they hold the same row and payment objects
            // as the binding sources.
            rejestrVat.Pozycje = this.pozycjaVatEnovaBindingSource.List.Cast<PozycjaVatEnova>().ToList();
            rejestrVat.Platnosci = this.platnoscItemBindingSource.List.Cast<PlatnoscItem>().ToList();

            rejestrVat.KodyJpkVat = this.kodyJpkInput.SelectedKodyJpk;

            // An unparsable total throws with the entered text in the message, which stops
            // creation.
            if(Functions.Converters.DecimalTryParse(wartoscEdit.Text, out var wartosc))
            {
                rejestrVat.Wartosc = wartosc;
            }
            else
            {
                throw new Exception(String.Format(MainLang.error_convert_amount, wartoscEdit.Text));
            }

            return rejestrVat;
        }

        /// <summary>
        /// Does nothing for this control.
        /// </summary>
        public void OnClose()
        {
            return;
        }

        /// <summary>
        /// Collects the layout groups, buttons, group panels and the two grid views and passes them
        /// to SetReadOnly2; no lookup editors are passed.
        /// </summary>
        public void SetReadOnly()
        {
            LayoutControlGroup[] layoutControlGroups = new LayoutControlGroup[] { this.layoutControlGroup1, this.layoutControlGroup2 , this.layoutControlGroup3 , this.layoutControlGroup4 , this.layoutControlGroup5, this.layoutControlGroup6};

            List<DevExpress.XtraEditors.SimpleButton> buttons = new List<DevExpress.XtraEditors.SimpleButton>() { this.addButton, this.deleteButton, this.deletePlanoscBtn };

            List<DevExpress.XtraEditors.GroupControl> groupControls = new List<DevExpress.XtraEditors.GroupControl>() { this.groupControl1, this.groupControl2 };

            List<LookUpEdit> luEdits = new List<LookUpEdit>() { };

            List<GridView> gridViews = new List<GridView>() { this.pozycjeView, this.platnosciView};

            SetReadOnly2(layoutControlGroups, buttons, groupControls, luEdits, gridViews);            
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControl layoutControl5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControl layoutControl4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControl layoutControl3;
        private DevExpress.XtraEditors.TextEdit numerDodatkowyEdit;
        private DevExpress.XtraEditors.TextEdit numerEdit;
        private DevExpress.XtraEditors.DateEdit dataEwidencjiEdit;
        private DevExpress.XtraEditors.DateEdit dataWplywuEdit;
        private DevExpress.XtraEditors.LookUpEdit seriaEdit;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraEditors.ComboBoxEdit opisEdit;
        private DevExpress.XtraEditors.DateEdit dataOperacjiEdit;
        private DevExpress.XtraEditors.DateEdit dataWystawieniaEdit;
        private DevExpress.XtraEditors.TextEdit nrFvatEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraEditors.TextEdit nrKorygowanegoEdit;
        private DevExpress.XtraEditors.DateEdit dataZaewidencjonowaniaEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        /// <summary>
        /// VAT rows of the entry: AddPozycja, PodzielPozycje and GetDataFromFK add to it,
        /// DeletePozycja removes from it, and RejestrVAT reads it.
        /// </summary>
        private System.Windows.Forms.BindingSource pozycjaVatEnovaBindingSource;
        /// <summary>
        /// Selected document definition. CheckForm and OnNewDocument require a value, and
        /// RejestrVAT reads its row as DaneIdKodClass.
        /// </summary>
        protected DevExpress.XtraEditors.LookUpEdit definicjaEdit;
        protected DevExpress.XtraGrid.GridControl pozycjeGrid;
        /// <summary>
        /// Its focused row is the one DeletePozycja and DividePozycja act on.
        /// </summary>
        protected DevExpress.XtraGrid.Views.Grid.GridView pozycjeView;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit centtoItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit vatItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit bruttoItem;
        protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit stawkaVatItem;
        private DevExpress.XtraGrid.Columns.GridColumn colStawka;
        private DevExpress.XtraGrid.Columns.GridColumn colNetto;
        private DevExpress.XtraGrid.Columns.GridColumn colVat;
        private DevExpress.XtraGrid.Columns.GridColumn colBrutto;
        private DevExpress.XtraGrid.Columns.GridColumn colOdliczenia;
        private DevExpress.XtraGrid.Columns.GridColumn colRodzaj;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit odliczeniaItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rodzajItem;
        private DevExpress.XtraGrid.Columns.GridColumn colNss;
        private DevExpress.XtraGrid.Columns.GridColumn colPsd;
        /// <summary>
        /// Filled from the resolved customer on every customer change, so a manual choice is
        /// replaced when the customer changes.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit rodzajPodmiotuEdit;
        private DevExpress.XtraEditors.LookUpEdit statusPomiotuEdit;
        private DevExpress.XtraLayout.LayoutControl layoutControl6;
        private DevExpress.XtraEditors.CheckEdit podlegaVatCheck;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraEditors.LookUpEdit powstanieObowEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraLayout.LayoutControl layoutControl7;
        private DevExpress.XtraGrid.GridControl platnosciGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView platnosciView;
        private DevExpress.XtraEditors.DropDownButton newPlatnoscBtn;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        /// <summary>
        /// Payments of the entry: GetDataFromFK fills it, CheckForm requires a nonzero total, and
        /// RejestrVAT copies it.
        /// </summary>
        private System.Windows.Forms.BindingSource platnoscItemBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colSposobZaplaty;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit sposobZaplatyItem;
        private DevExpress.XtraGrid.Columns.GridColumn colEwidencjaSP;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit ewidencjaSpItem;
        private DevExpress.XtraGrid.Columns.GridColumn colTerminDni;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit terminDniItem;
        private DevExpress.XtraGrid.Columns.GridColumn colTermin;
        private DevExpress.XtraGrid.Columns.GridColumn colKwota;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit kwotaItem;
        private DevExpress.XtraGrid.Columns.GridColumn colDoRozliczenia;
        private DevExpress.XtraEditors.SimpleButton deletePlanoscBtn;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem zobowiazanieBtn;
        private DevExpress.XtraBars.BarButtonItem naleznoscBtn;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraEditors.SimpleButton deleteButton;
        private DevExpress.XtraEditors.SimpleButton addButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        private DevExpress.XtraEditors.ButtonEdit korekdaDoEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        /// <summary>
        /// Text of the entry's total, parsed by RazemBrutto with a 0 fallback and by RejestrVAT,
        /// which throws on failure.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit wartoscEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.SimpleButton podzielButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraGrid.Columns.GridColumn colGrupa;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit grupaItem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        /// <summary>
        /// Its SelectItem is driven by the customer's JPK codes, and SelectedKodyJpk goes into the
        /// register item.
        /// </summary>
        protected Common.Scan.View.Inputs.KodyJpkInput kodyJpkInput;
        /// <summary>
        /// Source of the customer-change event that sets kontrahent. CheckForm marks it when no
        /// customer is resolved.
        /// </summary>
        private Common.Scan.View.Inputs.KontrahentInput kontrahentInput;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
    }
}
