/*
 * Edits the header of a VAT register entry for the Insert Nexo FK program and hosts a purchase or
 * sales details panel that does the row-level work. Data comes in from a recognised scan through
 * SetScanSource or from an existing FK entry through GetDataFromFK. It goes out as a scan record
 * through NewFaktura or as a new FK entry through NewDocument and CreateRejestrVat. InitView has
 * to run first, because it creates szczegolyView, which most other members call into. The
 * kontrahent field is set only by the counterparty input's change handler, and CheckForm,
 * NewDocument and the settlement list all read it. The chosen settlement is kept in
 * rozliczenieViewEdit: its text, its Tag and its popup.
 */
using Common.Core;
using Common.FK.Core;
using Common.Scan.Classes;
using Common.Scan.Events;
using Common.Scan.Items;
using Common.Scan.View.Inputs;
using Common.Scan.View.Dialogs;
using Common.Scan.View.ViewControl.InsertNexo.Controls;
using Common.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using Fk.InsertNexo.ApiItems;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Lang;
using MeltalixOCR.DaneFaktury;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.Functions;
using Common.UI.Dialogs;
using Common.Enums;
using Meltalix.Data.Items;
using DevDataItem = Meltalix.DB.Model.DaneFaktury;
using NewDataItem = MeltalixOCR.DaneFaktury.Faktura;
using DocumentItem = Meltalix.Data.ProgramFkItems.PreliminarzItem;
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.ButtonsPanelControl;
using Common.Scan.ViewControl;

namespace Common.Scan.View.ViewControl.InsertNexo
{
    /// <summary>
    /// Kontrolka prostego widoku fakturz FK
    /// </summary>
    public class BaseInsertNexoControl : CoreView, ICoreControl
    {
        #region Pola prywatne

        /// <summary>
        /// Kontrahent z fk
        /// </summary>
        protected KontrahentItem kontrahent;

        /// <summary>
        /// Kontrolka szczegółów wartości
        /// </summary>
        protected IInsertNexoSzczegolyControl szczegolyView;

        #endregion Prywatne Pola prywatne

        #region Składniki

        /// <summary>
        /// Wymagane do użycia Designera.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The tab control has one page and its header hidden (ShowTabHeader is False), so it
        /// serves only as a frame for the layout.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage podstawowePage;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        /// <summary>
        /// Holds every header editor, including the complex-entry check box. SetReadOnly locks the
        /// header by passing this whole layout, so editors added here are covered without extra
        /// code.
        /// </summary>
        protected DevExpress.XtraLayout.LayoutControl kontrahentLayout;
        private DevExpress.XtraEditors.TextEdit nrDokumentuEdit;
        private KontrahentInput kontrahentInput;
        protected DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        /// <summary>
        /// Hosts kontrahentInput under the "Podmiot:" caption.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.DateEdit dataOtrzymaniaEdit;
        private DevExpress.XtraEditors.DateEdit dataDokEdit;
        /// <summary>
        /// The lookup uses ValueMember "Wartosc" and DisplayMember "Nazwa", so EditValue holds the
        /// Wartosc value. That value is what NewFaktura and CreateRejestrVat store.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit stosujIdentEdit;
        private DevExpress.XtraEditors.DateEdit dataWystawieniaEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        /// <summary>
        /// Hosts opisEdit. GetDataFromFK hides it for complex entries.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        /// <summary>
        /// Hosts dataDokEdit. The constructor relabels it as delivery date for the sales register.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        /// <summary>
        /// Hosts dataOtrzymaniaEdit. The constructor hides it for the sales register, although the
        /// editor still gets values and is still saved.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        /// <summary>
        /// The settlement-type lookup binds to podtypyRozrachunkowBindingSource with ValueMember
        /// "Id". It has two glyph buttons tagged "delete" and "list", and every change of its value
        /// opens the settlement list.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit rozrachunekEdit;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        /// <summary>
        /// Empty in the designer. InitView docks the purchase or sales details panel into it at run
        /// time.
        /// </summary>
        protected DevExpress.XtraEditors.GroupControl szczegolyGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        /// <summary>
        /// Hosts the settlement group. The designer sets it to LayoutVisibility.Never, and no code
        /// in this control changes that.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.ComboBoxEdit opisEdit;
        /// <summary>
        /// Designed against typeof(ValueItem). LoadDataSources replaces its DataSource with the
        /// program's settlement subtypes.
        /// </summary>
        private System.Windows.Forms.BindingSource podtypyRozrachunkowBindingSource;
        /// <summary>
        /// Shows the chosen settlement number, and its Tag holds that settlement's document id. Its
        /// popup is created on the first choice and dropped by DeleteRozrachunek.
        /// </summary>
        private DevExpress.XtraEditors.PopupContainerEdit rozliczenieViewEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        /// <summary>
        /// Serves here as the MenuManager of rvatZlozonyCheck. The bar dock controls are registered
        /// with it.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// CheckedChanged switches the details panel between the simple and complex views.
        /// GetDataFromFK and SetReadOnluWidokZlozony drive it from code.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit rvatZlozonyCheck;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        /// <summary>
        /// A one-pixel vertical separator between the left column (number, counterparty,
        /// description) and the right column of dates.
        /// </summary>
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;

        #endregion Używane składniki

        #region Wlaściwości

        /// <summary>
        /// Aktualny Program FK Insert Nexo
        /// </summary>
        protected IInsertNexoFkClass InsertNexo
        {
            // The FK program object must implement IInsertNexoFkClass; any other program type
            // makes this cast throw on first use.
            get { return (IInsertNexoFkClass)program; }
        }

        /// <summary>
        /// Wskazuje czy ma być rvat złozony
        /// </summary>
        protected bool widokZlozony = true;

        public string DefaultRejestr { get; set; } = string.Empty;

        #endregion Wlaściwości

        #region Konstruktor

        /// <summary>
        /// The designer layout is built for purchases. For the sales register the date field is
        /// relabelled as delivery date, the receipt date is hidden, and the check box caption
        /// changes.
        /// </summary>
        public BaseInsertNexoControl(FkViewParams p, bool widokZlozony) : base(p)
        {
            // The value is stored before InitializeComponent so that InitView can pass it to the
            // details panel. The parameterless constructor leaves the field initializer's true in
            // place.
            this.widokZlozony = widokZlozony;
            InitializeComponent();
            if (p.TypRejestru == Common.Enums.TypRejestru.Sprzedaz)
            {
                layoutControlItem6.Text = "Data dostawy";
                layoutControlItem7.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                rvatZlozonyCheck.Text = "Sprzedaż złożona";
            }
        }

        /// <summary>
        /// Skips the register-type relabelling and keeps widokZlozony at its default true. The base
        /// part is built without FkViewParams here.
        /// </summary>
        public BaseInsertNexoControl()
        {
            InitializeComponent();
        }

        #endregion Konstruktor

        #region Właściwości

        /// <summary>
        /// These properties read the editors live, so they show whatever the user has typed,
        /// validated or not.
        /// </summary>
        public string NumerFaktury => nrDokumentuEdit.Text;

        public DateTime DataFaktury => dataDokEdit.DateTime;

        /// <summary>
        /// Comes from the input's own selection, not from the reloaded kontrahent field. After a
        /// failed reload in the change handler the two can therefore differ.
        /// </summary>
        public string KontrahentNIP => kontrahentInput.SelectedKnt.NIP;

        /// <summary>
        /// Delegates to the details panel, so it needs InitView to have run.
        /// </summary>
        public DateTime OkresVat => szczegolyView.OkresVat;

        /// <summary>
        /// This control has no payment form editor, so the value is always an empty string.
        /// </summary>
        public string FormaPlatnosci => string.Empty;

        /// <summary>
        /// The gross total is computed by the details panel, not by the header.
        /// </summary>
        public decimal RazemBrutto => szczegolyView.RazemBrutto;

        #endregion Właściwości

        #region Metody

        /// <summary>
        /// The application context reaches the counterparty input only after the base has stored
        /// it. KontrahentInput has a null context until this override runs.
        /// </summary>
        protected override void OnContextSet()
        {
            base.OnContextSet();
            kontrahentInput.Context = context_app;
        }

        /// <summary>
        /// Runs after InitView, since it calls szczegolyView. The counterparty source is set before
        /// Init(program). ForceInitialize makes the identifier lookup load its data now, so an
        /// EditValue set right afterwards can be resolved to its display text.
        /// </summary>
        public override void LoadDataSources()
        {
            base.LoadDataSources();
            kontrahentInput.SetKontrahentSource(InsertNexo.KontrahenciList);
            kontrahentInput.Init(program);
            LoadOpisySource();
            stosujIdentEdit.Properties.DataSource = InsertNexo.RodzajeIdentyfikatorowPodatkowegoPodmiotu;
            stosujIdentEdit.Properties.ForceInitialize();
            szczegolyView.LoadDataSources();
            podtypyRozrachunkowBindingSource.DataSource = InsertNexo.PodtypyRozrachunkow;
        }

        /// <summary>
        /// Clearing first keeps the list free of duplicates when it is rebuilt after CreateOpis.
        /// Codes are sorted with the default string comparer, so for example "ZAK" and "KOSZT" come
        /// out as "KOSZT", "ZAK".
        /// </summary>
        private void LoadOpisySource()
        {
            opisEdit.Properties.Items.Clear();
            opisEdit.Properties.Items.AddRange(InsertNexo.Opisy.Select(a => a.Kod).OrderBy(a => a).ToList());
        }

        /// <summary>
        /// Fills the form from a recognised scan. nr_faktury_old keeps the number as it was read,
        /// so later edits can be compared with it.
        /// </summary>
        public override void SetScanSource(Faktura faktura)
        {
            this.nr_faktury_old = faktura.NrFaktury.NrFaktury;
            nrDokumentuEdit.Text = faktura.NrFaktury.NrFaktury;
            // A red background marks a number the recognition step did not flag as reliable. The
            // value is still shown so the user can correct it.
            if (!faktura.NrFaktury.FlagaNrFaktury) nrDokumentuEdit.BackColor = Color.Red;

            DateTime data_dok;
            // If the issue date cannot be parsed, the field is marked red but still receives
            // whatever the parse produced. The two dates below then fall back to that same value.
            if (!faktura.Data.Data.ParseDateFirstMonthDay(out data_dok))
            {
                dataWystawieniaEdit.BackColor = Color.Red;
            }
            dataWystawieniaEdit.DateTime = data_dok;

            // The purchase and receipt dates default to the issue date when the scan gave no text
            // for them.
            dataDokEdit.EditValue = !string.IsNullOrEmpty(faktura.DataZakupu) ? faktura.DataZakupu.StringToDate() : data_dok;
            // Example: a scan with empty DataZakupu and DataOperacji fills both editors with the
            // parsed issue date. A non-empty DataOperacji is converted with StringToDate instead.
            dataOtrzymaniaEdit.EditValue = !string.IsNullOrEmpty(faktura.DataOperacji) ? faktura.DataOperacji.StringToDate() : data_dok;
            // A delivery date with a value overrides the purchase date set just above, so this
            // step must stay after it.
            if (faktura.DataDostawy != null)
                if (faktura.DataDostawy.DataVal.HasValue)
                {
                    dataDokEdit.DateTime = faktura.DataDostawy.DataVal.Value;
                }

            // An empty scan description leaves the current description text as it is, rather than
            // clearing it.
            if (!string.IsNullOrEmpty(faktura.Opis))
                opisEdit.Text = faktura.Opis;

            // Identifier kind and settlement type are restored from the scan's named value items,
            // matched by the editor names. NewFaktura writes them back under the same names, so
            // renaming either editor breaks the round trip.
            stosujIdentEdit.SetScanSource(faktura, stosujIdentEdit.Name, 0);
            rozrachunekEdit.SetScanSource(faktura, rozrachunekEdit.Name);

            // The details panel reads its own values from the same scan record. This happens
            // before the counterparty is looked up.
            szczegolyView.SetScanSource(faktura);

            // Counterparty lookup by NIP takes priority. The return skips the code lookup, so the
            // code is used only when no NIP was read.
            if (!string.IsNullOrEmpty(faktura.Kontrahent.NIP))
            {
                kontrahentInput.SetSelectedKontahentByNip(faktura.Kontrahent.NIP);
                return;
            }
            if (!string.IsNullOrEmpty(faktura.Kontrahent.Kod))
                kontrahentInput.SetSelectedKontahentByKod(faktura.Kontrahent.Kod);
        }

        /// <summary>
        /// Builds a scan record from the current form, the reverse of SetScanSource. Dates are
        /// stored as short date strings in the current culture and parsed back on load, so both
        /// directions must use the same culture.
        /// </summary>
        protected override NewDataItem NewFaktura()
        {
            var faktura = new NewDataItem
            {
                Opis = opisEdit.Text
            };
            // The NIP and Akronim are taken from the input's selection, mirroring the
            // NIP-then-code lookup order used in SetScanSource.
            faktura.Kontrahent.NIP = kontrahentInput.SelectedKnt.NIP;
            faktura.Kontrahent.Kod = kontrahentInput.SelectedKnt.Akronim;
            faktura.NrFaktury.NrFaktury = nrDokumentuEdit.Text;
            faktura.Data.Data = dataWystawieniaEdit.DateTime.ToShortDateString();
            faktura.DataZakupu = dataDokEdit.DateTime.ToShortDateString();
            faktura.DataOperacji = dataOtrzymaniaEdit.DateTime.ToShortDateString();

            faktura.Items.Add(new ValuesItems()
            {
                Name = stosujIdentEdit.Name,
                Item = stosujIdentEdit.EditValue
            });
            faktura.Items.Add(new ValuesItems()
            {
                Name = rozrachunekEdit.Name,
                Item = rozrachunekEdit.EditValue
            });
            // The details panel adds its part to the same record last, after every header value
            // and named item.
            szczegolyView.NewFaktura(faktura);
            return faktura;
        }

        /// <summary>
        /// Creates the details panel that matches the document type; only purchase and sales are
        /// handled. This has to run before LoadDataSources, AfterShow, CheckForm and the other
        /// members that use szczegolyView.
        /// </summary>
        public override void InitView(ScanViewParams p)
        {
            base.InitView(p);

            // Only purchase and sales registers get a panel. Any other register type leaves
            // szczegolyView unset, and the Control cast and Dock assignment below then fail.
            switch (typ_rejestru)
            {
                case TypRejestru.Zakupu:
                    szczegolyView = new Common.Scan.View.ViewControl.InsertNexo.Controls.ZakupProstyView(Context, fkViewParams, widokZlozony, this);
                    break;

                case TypRejestru.Sprzedaz:
                    szczegolyView = new Common.Scan.View.ViewControl.InsertNexo.Controls.SprzedazProstaView(Context, fkViewParams, widokZlozony, this);
                    break;
            }

            // The details panel is cast to Control here, so every IInsertNexoSzczegolyControl
            // implementation used here must also be a WinForms control.
            Control control = (Control)(object)szczegolyView;
            control.Dock = DockStyle.Fill;
            szczegolyGroup.Controls.Add(control);

            // These editors are tied to recognised data kinds so the matching region can be marked
            // on the scan.
            ControlWithMarkers.Add(AnalizeDataType.FvatNr, nrDokumentuEdit);
            ControlWithMarkers.Add(AnalizeDataType.Kontrahent, kontrahentInput);
            ControlWithMarkers.Add(AnalizeDataType.FvatDate, dataWystawieniaEdit);

            // Only these four left-column editors get enter/leave handling. The right-hand date
            // and identifier editors are not included.
            Control[] control_leave = new Control[] { nrDokumentuEdit, kontrahentInput, dataWystawieniaEdit, opisEdit };
            AddEnterLeaveEvent(control_leave);
            // The grid of the details panel is exposed as the positions view of the base screen.
            PozycjeView = szczegolyView.GridView;
        }

        /// <summary>
        /// An ICoreControl member with no work to do in this control.
        /// </summary>
        public void AddAttributes()
        {
        }

        /// <summary>
        /// Adding a row is delegated to the details panel, which owns the VAT rows.
        /// </summary>
        public void AddPozycja()
        {
            szczegolyView.AddPozycjaVat();
        }

        /// <summary>
        /// Clears previous errors, then checks for a counterparty and a document number. The
        /// non-short-circuit &amp; makes ValidateData run even when header errors exist, so errors
        /// in the details are shown at the same time.
        /// </summary>
        public bool CheckForm()
        {
            // Errors from an earlier check are removed first, so fields the user has since
            // corrected no longer show a mark.
            errorProvider.ClearErrors();
            // Checks the reloaded kontrahent field rather than the input's selection. A selection
            // whose reload failed in the change handler still counts as missing here.
            if (kontrahent == null)
            {
                errorProvider.SetError(kontrahentInput, MainLang.customer_check);
            }

            if (string.IsNullOrEmpty(nrDokumentuEdit.Text))
            {
                errorProvider.SetError(nrDokumentuEdit, MainLang.invoice_number_empty);
            }

            bool row_view = szczegolyView.ValidateData();

            return (!errorProvider.HasErrors & row_view);
        }

        /// <summary>
        /// An ICoreControl member with no work to do in this control.
        /// </summary>
        public void CreateKategoria()
        {
        }

        public void CreateKontrahent()
        {
            // A new counterparty is created only when none is selected.
            if (kontrahent != null) return;

            kontrahentInput.CreateKontrahent();
        }

        /// <summary>
        /// Deleting a row is delegated to the details panel.
        /// </summary>
        public void DeletePozycja()
        {
            szczegolyView.DeletePozycjaVat();
        }

        /// <summary>
        /// An ICoreControl member with no work to do in this control.
        /// </summary>
        public void DivideKategoria()
        {
        }

        /// <summary>
        /// An ICoreControl member with no work to do in this control.
        /// </summary>
        public void DividePozycja()
        {
        }

        /// <summary>
        /// Pobiera dane z programu FK
        /// </summary>
        public void GetDataFromFK(DevDataItem daneFaktury)
        {
            // Outside edit mode the form is made read-only before loading, so the loaded values
            // cannot be changed.
            if (!fkViewParams.Edit)
                SetReadOnly();
            try
            {
                // A complex entry hides the description field. Setting the check box raises
                // CheckedChanged, which switches the details panel to the matching view before
                // GetDataFromFK fills it.
                var rVat = (RejestrVatInsertNexoItem)InsertNexo.GetRVatByID(daneFaktury.IdDokProgramFK);
                // HideToCustomization removes the description item from the layout, and nothing in
                // this control puts it back for later documents.
                if (!rVat.CzyZapisProsty) layoutControlItem5.HideToCustomization();

                rvatZlozonyCheck.Checked = !rVat.CzyZapisProsty;
                nrDokumentuEdit.Text = rVat.NumerDokumentu;
                // An FK entry selects its counterparty by Akronim, while a scan prefers NIP.
                kontrahentInput.SetSelectedKontahentByKod(rVat.Kontrahent.Akronim);
                opisEdit.Text = rVat.Opis;
                // DataWystawienia is read with .Value, so a missing issue date throws here and the
                // fields below stay unfilled. In edit mode this assignment also raises
                // DataWystawieniaEdit_EditValueChanged, which copies the date into the other two
                // date editors. That is why the stored purchase/delivery and receipt dates are
                // written afterwards.
                dataWystawieniaEdit.DateTime = rVat.DataWystawienia.Value;
                stosujIdentEdit.EditValue = rVat.RodzajIdentyfikatoraPodatkowegoPodmiotu;
                if (rVat.DataZakDost != null)
                {
                    dataDokEdit.DateTime = rVat.DataZakDost.Value;
                }
                if (rVat.DataOtrzymania != null)
                {
                    dataOtrzymaniaEdit.DateTime = rVat.DataOtrzymania.Value;
                }

                // The details panel is filled last, from the same register object, after the check
                // box has already chosen its view.
                szczegolyView.GetDataFromFK(rVat);
            }
            catch (Exception ex)
            {
                // A load failure is only logged; the form stays partly filled and the exception is
                // not passed on.
                context_app.AddLogEx("Błąd GetDataFromFK, ID: " + daneFaktury.IdDokProgramFK, ex);
            }
        }

        /// <summary>
        /// Saves the form as a new VAT register entry after two confirmations. A No answer to
        /// either one cancels with false, and any exception is logged, shown and also gives false.
        /// </summary>
        public bool NewDocument()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The period question is asked when the year or the month of the issue date
                // differs from the working period.
                if (this.dataWystawieniaEdit.DateTime.Year != this.okres_roboczy.Year
                    || dataWystawieniaEdit.DateTime.Month != okres_roboczy.Month)
                {
                    if (CommonDialogs.MessageBoxYesNo(MainLang.doc_date_no_period_quest) == DialogResult.No)
                        return false;
                }

                // This dereferences kontrahent, so a counterparty must be selected first, as
                // CheckForm requires. The duplicate check uses the document number together with
                // the counterparty NIP.
                if (InsertNexo.DocumentExist(nrDokumentuEdit.Text, kontrahent.NIP))
                {
                    if (CommonDialogs.MessageBoxYesNo(MainLang.doc_name_exist_fk_quest) == DialogResult.No)
                        return false;
                }

                // Every earlier No answer returns false before this point. The result of the save
                // itself is returned as it is.
                return CreateRejestrVat();
            }
            catch (Exception ex)
            {
                ErrorsLog.AddErrorLog(ex);
                CommonDialogs.MessageBoxError(ex);
                return false;
            }
        }

        private bool CreateRejestrVat()
        {
            // The creator is chosen for the current program and context; on failure its Error text
            // is shown.
            var creatorItem = MainRejestrVatCreator.GetRvatCreator(InsertNexo, Context);

            // The entry uses the reloaded kontrahent object, not the input's selection.
            // CzyZapisProsty is taken from the details panel's WidokZlozony rather than from the
            // check box.
            var newRejestr = new RejestrVatInsertNexoItem()
            {
                NumerDokumentu = nrDokumentuEdit.Text,
                Kontrahent = kontrahent,
                DataOtrzymania = dataOtrzymaniaEdit.DateTime,
                DataWystawienia = dataWystawieniaEdit.DateTime,
                DataZakDost = dataDokEdit.DateTime,
                Opis = opisEdit.Text,
                RodzajIdentyfikatoraPodatkowegoPodmiotu = stosujIdentEdit.EditValue,
                CzyZapisProsty = !szczegolyView.WidokZlozony
            };

            // The Tag holds the settlement document id set in ShowRozliczeniaList. Without a
            // selected settlement, RozrachunekId keeps its default.
            if (rozliczenieViewEdit.Tag != null)
            {
                // Convert.ToInt32 turns the DokumentId stored in Tag into the entry's settlement
                // id.
                newRejestr.RozrachunekId = Convert.ToInt32(rozliczenieViewEdit.Tag);
            }

            // The details are copied into the entry before the subclass hook, so overrides of
            // OnNewDocument see the complete entry.
            szczegolyView.CommitData(newRejestr);

            // Subclasses get the entry here, before Create. Whatever they change is saved.
            OnNewDocument(newRejestr);
            if (creatorItem.Create(newRejestr))
            {
                // The ID is read only after Create succeeds. Both the unique number and the
                // accounting number take the document number.
                this.id_wpis = newRejestr.ID.ToString();
                numer_fvat_unique = newRejestr.NumerDokumentu;
                numer_ksiegowy = newRejestr.NumerDokumentu;

                return true;
            }
            // On failure the creator's Error text is shown, and id_wpis and the numbers keep their
            // earlier values.
            CommonDialogs.MessageBoxError(creatorItem.Error);
            return false;
        }

        /// <summary>
        /// Hook for subclasses to change the entry just before it is saved. It does nothing by
        /// default.
        /// </summary>
        protected virtual void OnNewDocument(RejestrVatInsertNexoItem rVat)
        {
        }

        public void OnClose()
        {
        }

        /// <summary>
        /// Virtual so that subclasses can lock more. The base locks the header layout and the
        /// details panel. The settlement editors are not inside kontrahentLayout, so they are not
        /// covered.
        /// </summary>
        public virtual void SetReadOnly()
        {
            kontrahentLayout.SetReadOnly();
            szczegolyView.SetReadOnly();
        }

        #endregion Metody

        #region Zdarzenia

        /// <summary>
        /// The selected counterparty is reloaded from the FK program by ID. A missing record or any
        /// failure clears kontrahent and shows the message on the input, which blocks CheckForm.
        /// </summary>
        private void KontrahentInput_KontrahentChangeEventHandler(KontrahentChangeEvent e)
        {
            // Clearing the selection in the input sets kontrahent to null without an error mark.
            if (e.Kontrahent != null)
            {
                try
                {
                    // The counterparty is loaded again from the FK program by ID. Later code works
                    // on this fresh object, not on the input's list item.
                    kontrahent = InsertNexo.GetKontrahentById<KontrahentItem>(e.Kontrahent.ID);
                    if (kontrahent == null)
                        throw new Exception(MainLang.customer_no_database);

                    // The counterparty's default description depends on the register type. When
                    // present, it overwrites whatever description was entered.
                    string param_name = this.fkViewParams.TypRejestru == Common.Enums.TypRejestru.Zakupu ? "OpisZakup" : "OpisSprzedaz";
                    // Zakupu uses "OpisZakup", and any other register type uses "OpisSprzedaz". A
                    // present but null parameter makes ToString throw, which the catch turns into
                    // a cleared kontrahent with an error mark.
                    if (kontrahent.Parametry.ContainsKey(param_name))
                        opisEdit.Text = kontrahent.Parametry[param_name].ToString();

                    szczegolyView.KontrahentChange(kontrahent);
                }
                catch (Exception ex)
                {
                    // The error mark stays until the next CheckForm. That check clears it and then
                    // reports the missing counterparty with its own message.
                    kontrahent = null;
                    errorProvider.SetError(kontrahentInput, ex.Message);
                }
            }
            else
            {
                kontrahent = null;
            }
        }

        public override void AfterShow()
        {
            // The base runs first, then focus goes to the document number. The details panel
            // finishes its own setup after that.
            base.AfterShow();
            nrDokumentuEdit.Focus();
            szczegolyView.AfterInit();
        }

        /// <summary>
        /// Only in edit mode: changing the issue date overwrites the purchase/delivery and receipt
        /// dates and passes the new date to the details panel. A cleared date is ignored.
        /// </summary>
        private void DataWystawieniaEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Example: in edit mode, choosing a new issue date overwrites both other dates, so any
            // dates entered by hand are lost. Outside edit mode nothing is copied.
            if (!fkViewParams.Edit || dataWystawieniaEdit.EditValue == null) return;

            dataDokEdit.DateTime = dataWystawieniaEdit.DateTime;
            dataOtrzymaniaEdit.DateTime = dataWystawieniaEdit.DateTime;
            szczegolyView.ChangeDataDokumentu(dataWystawieniaEdit.DateTime);
        }

        #region Opis

        private void OpisEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The Combo button has no Tag, so only the glyph button tagged "add" gets past this
            // check.
            if (e.Button.Tag == null) return;

            string d = e.Button.Tag.ToString();
            switch (d)
            {
                case "add":
                    CreateOpis();
                    break;
            }
        }

        /// <summary>
        /// The create dialog depends on the program version. Cancel or a null result leaves the
        /// list unchanged. Otherwise the descriptions are fetched again, the list is rebuilt, and
        /// the new code is selected.
        /// </summary>
        private void CreateOpis()
        {
            DaneIdKodClass newOp = null;
            // Any other program type creates no dialog. newOp stays null, and the method returns
            // below without changes.
            switch (ContextApp.PROGRAM_TYP)
            {
                case Common.Enums.ProgramFKTyp.InsertNexo:
                        var dialog1 = new Fk.InsertNexo.Dialogs.OpisKsiegowyCreateDialog(program)
                        {
                            Context = context_app
                        };
                        if (dialog1.ShowDialog() != DialogResult.OK) return;
                        newOp = dialog1.Opis;
                    break;

                case Common.Enums.ProgramFKTyp.InsertNexo2:
                        var dialog2 = new Fk.InsertNexoV2.Dialogs.OpisKsiegowyCreateDialog(program)
                        {
                            Context = context_app
                        };
                        if (dialog2.ShowDialog() != DialogResult.OK) return;
                        newOp = dialog2.Opis;
                    break;
            }

            if (newOp == null) return;

            // The description list is fetched again first, so InsertNexo.Opisy contains the new
            // code before LoadOpisySource rebuilds the combo. Selecting the code before the
            // rebuild would point at a missing item.
            InsertNexo.GetOpisy();
            LoadOpisySource();
            opisEdit.EditValue = newOp.Kod;
        }

        #endregion Opis

        #region Vat-Zlozony

        #region Rozliczenia

        /// <summary>
        /// Shows the list of open settlements for the current counterparty. On OK it stores the
        /// number for display, the document id in Tag and the document kind in the type editor, and
        /// returns the choice; on cancel it returns null.
        /// </summary>
        private DocumentItem ShowRozliczeniaList()
        {
            var dialog = new RozrachunkiListDialog(InsertNexo.GetRozrachunki(kontrahent));
            if (dialog.ShowDialog() != DialogResult.OK) return null;

            rozliczenieViewEdit.EditValue = dialog.Rozrachunek.NumerFaktury;
            rozliczenieViewEdit.Tag = dialog.Rozrachunek.DokumentId;
            // Setting the type editor here raises its EditValueChanged again.
            rozrachunekEdit.EditValue = dialog.Rozrachunek.RodzajDokId;

            return dialog.Rozrachunek;
        }

        /// <summary>
        /// Every change of the settlement type opens the list. The popup and its view are built
        /// only once; later selections reuse them through ShowRozlList.
        /// </summary>
        private void RozrachunekEdit_EditValueChanged(object sender, EventArgs e)
        {
            // A cancelled list returns null and leaves both the popup and the earlier settlement
            // as they were.
            var doc = ShowRozliczeniaList();

            if (doc == null) return;

            if (rozliczenieViewEdit.Properties.PopupControl == null)
            {
                // The popup is sized 730 by 400 pixels, and the RozliczenieView fills it.
                rozliczenieViewEdit.Properties.PopupControl = new PopupContainerControl() { Width = 730, Height = 400 };
                var view = new Common.Scan.View.ViewControl.InsertNexo.Controls.RozliczenieView()
                {
                    Dock = DockStyle.Fill
                };
                view.SetRozrachunek(doc, InsertNexo);
                rozliczenieViewEdit.Properties.PopupControl.Controls.Add(view);
            }
        }

        /// <summary>
        /// Runs from the "list" button. It refreshes the existing view in place instead of building
        /// a new one.
        /// </summary>
        private void ShowRozlList()
        {
            // The list button works only after a first settlement has created the popup.
            if (rozliczenieViewEdit.Properties.PopupControl == null)
            {
                CommonDialogs.MessageBoxInfo("Wybierz rozrachunek");
                return;
            }

            var doc = ShowRozliczeniaList();
            if (doc == null) return;

            // The popup always holds exactly one RozliczenieView, added in
            // RozrachunekEdit_EditValueChanged, so index 0 is that view.
            RozliczenieView rozliczenieView = (RozliczenieView)rozliczenieViewEdit.Properties.PopupControl.Controls[0];
            rozliczenieView.SetRozrachunek(doc, InsertNexo);
        }

        /// <summary>
        /// Clears the settlement and removes the popup, so the next choice builds a new view.
        /// </summary>
        private void DeleteRozrachunek()
        {
            rozliczenieViewEdit.EditValue = null;
            rozliczenieViewEdit.Tag = null;
            // The handler is detached while the type is cleared, so clearing does not open the
            // settlement list. It is attached again right after, so later changes open the list as
            // before.
            rozrachunekEdit.EditValueChanged -= RozrachunekEdit_EditValueChanged;
            rozrachunekEdit.EditValue = null;
            rozrachunekEdit.EditValueChanged += RozrachunekEdit_EditValueChanged;
            if (rozliczenieViewEdit.Properties.PopupControl != null)
            {
                // Removing the view and the popup makes the next type change build a fresh view.
                // Until then, ShowRozlList asks the user to choose a settlement first.
                rozliczenieViewEdit.Properties.PopupControl.Controls.Clear();
                rozliczenieViewEdit.Properties.PopupControl = null;
            }
        }

        private void RozrachunekEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The Combo button has no Tag and returns here. Only the "list" and "delete" buttons
            // have actions.
            if (e.Button.Tag == null)
                return;

            string param = e.Button.Tag.ToString();
            switch (param)
            {
                case "list":
                    ShowRozlList();
                    break;

                case "delete":
                    DeleteRozrachunek();
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Unchecked loads the simple view and checked loads the complex view of the details panel.
        /// </summary>
        private void RvarZlozonyCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The switch is decided only by the check box state. Any data already in the panel is
            // handled by LoadWidokProsty and LoadWidokZlozony.
            if (!rvatZlozonyCheck.Checked)
                szczegolyView.LoadWidokProsty();
            else
                szczegolyView.LoadWidokZlozony();
        }

        #endregion Rozliczenia

        /// <summary>
        /// Lets the details panel lock the simple/complex switch.
        /// </summary>
        public void SetReadOnluWidokZlozony(bool readOnly)
        {
            // Changes only whether the user can toggle the check box. The current Checked value
            // and the loaded view stay as they are.
            rvatZlozonyCheck.Properties.ReadOnly = readOnly;
        }

        #endregion Vat-Zlozony

        #endregion Zdarzenia

        #region Składniki

        #region Zarządzanie zasobami

        /// <summary>
        /// Wyczyść wszystkie używane zasoby
        /// </summary>
        /// <param name="disposing">true, jeżeli używane składniki powinny być wyzerowane; w innym przypadku false</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the BindingSource and the BarManager, which InitializeComponent
            // creates with it. Disposing the container releases both before the base disposes the
            // control tree.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Zarządzanie zasobami

        #region Kod generowany przez Projektanta

        /// <summary>
        /// Metoda wymagana do obsługi projektanta -- nie należy modyfikować zawartość tej metody
        /// w edytorze kodu źródłowego.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            podstawowePage = new DevExpress.XtraTab.XtraTabPage();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            groupControl4 = new DevExpress.XtraEditors.GroupControl();
            layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            rozliczenieViewEdit = new PopupContainerEdit();
            rozrachunekEdit = new LookUpEdit();
            podtypyRozrachunkowBindingSource = new BindingSource(components);
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            szczegolyGroup = new DevExpress.XtraEditors.GroupControl();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            kontrahentLayout = new LayoutControl();
            rvatZlozonyCheck = new DevExpress.XtraEditors.CheckEdit();
            barManager1 = new BarManager(components);
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            dataOtrzymaniaEdit = new DevExpress.XtraEditors.DateEdit();
            dataDokEdit = new DevExpress.XtraEditors.DateEdit();
            stosujIdentEdit = new LookUpEdit();
            dataWystawieniaEdit = new DevExpress.XtraEditors.DateEdit();
            nrDokumentuEdit = new DevExpress.XtraEditors.TextEdit();
            kontrahentInput = new KontrahentInput();
            opisEdit = new ComboBoxEdit();
            layoutControlGroup2 = new LayoutControlGroup();
            layoutControlItem38 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            simpleSeparator1 = new SimpleSeparator();
            ((System.ComponentModel.ISupportInitialize)errorProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            podstawowePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl4).BeginInit();
            groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl2).BeginInit();
            layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rozliczenieViewEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)rozrachunekEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)podtypyRozrachunkowBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)szczegolyGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)kontrahentLayout).BeginInit();
            kontrahentLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rvatZlozonyCheck.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataOtrzymaniaEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataOtrzymaniaEdit.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataDokEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataDokEdit.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)stosujIdentEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataWystawieniaEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataWystawieniaEdit.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nrDokumentuEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)opisEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem38).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem15).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator1).BeginInit();
            SuspendLayout();
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.AppearancePage.Header.Font = new Font("Nunito SemiBold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            xtraTabControl1.AppearancePage.Header.Options.UseFont = true;
            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.Location = new Point(0, 0);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = podstawowePage;
            xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            xtraTabControl1.Size = new Size(853, 714);
            xtraTabControl1.TabIndex = 0;
            xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { podstawowePage });
            // 
            // podstawowePage
            // 
            podstawowePage.Controls.Add(layoutControl1);
            podstawowePage.Name = "podstawowePage";
            podstawowePage.Size = new Size(851, 712);
            podstawowePage.Text = "Podstawowe";
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(groupControl4);
            layoutControl1.Controls.Add(szczegolyGroup);
            layoutControl1.Controls.Add(groupControl1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = Root;
            layoutControl1.Size = new Size(851, 712);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // groupControl4
            // 
            groupControl4.AppearanceCaption.Font = new Font("Nunito SemiBold", 9.749998F, FontStyle.Bold);
            groupControl4.AppearanceCaption.Options.UseFont = true;
            groupControl4.CaptionImageOptions.Image = Common.Scan.View.Properties.Resources.podst_dane_faktury_1;
            groupControl4.Controls.Add(layoutControl2);
            groupControl4.CustomHeaderButtonsLocation = GroupElementLocation.AfterText;
            groupControl4.Location = new Point(3, 633);
            groupControl4.Name = "groupControl4";
            groupControl4.Size = new Size(845, 76);
            groupControl4.TabIndex = 7;
            groupControl4.Text = "Rozachunek";
            // 
            // layoutControl2
            // 
            layoutControl2.Controls.Add(rozliczenieViewEdit);
            layoutControl2.Controls.Add(rozrachunekEdit);
            layoutControl2.Dock = DockStyle.Fill;
            layoutControl2.Location = new Point(2, 29);
            layoutControl2.Name = "layoutControl2";
            layoutControl2.Root = layoutControlGroup1;
            layoutControl2.Size = new Size(841, 45);
            layoutControl2.TabIndex = 0;
            layoutControl2.Text = "layoutControl2";
            // 
            // rozliczenieViewEdit
            // 
            rozliczenieViewEdit.EditValue = "";
            rozliczenieViewEdit.Location = new Point(517, 5);
            rozliczenieViewEdit.Name = "rozliczenieViewEdit";
            rozliczenieViewEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            rozliczenieViewEdit.Properties.Appearance.Options.UseFont = true;
            rozliczenieViewEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            rozliczenieViewEdit.Size = new Size(319, 32);
            rozliczenieViewEdit.StyleController = layoutControl2;
            rozliczenieViewEdit.TabIndex = 117;
            // 
            // rozrachunekEdit
            // 
            rozrachunekEdit.Location = new Point(99, 5);
            rozrachunekEdit.Name = "rozrachunekEdit";
            rozrachunekEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F, FontStyle.Regular, GraphicsUnit.Point, 238);
            rozrachunekEdit.Properties.Appearance.Options.UseFont = true;
            rozrachunekEdit.Properties.AppearanceDropDown.Font = new Font("Nunito", 9.749998F);
            rozrachunekEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            editorButtonImageOptions1.Image = Common.Scan.View.Properties.Resources.usuń_wybrane_pozycje_;
            editorButtonImageOptions2.Image = Common.Scan.View.Properties.Resources._16x16_pobieranie_wyciągów;
            rozrachunekEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Usuń", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Usuń", "delete", null, DevExpress.Utils.ToolTipAnchor.Default), new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Lista rozrachunki", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Lista rozrachunki", "list", null, DevExpress.Utils.ToolTipAnchor.Default) });
            rozrachunekEdit.Properties.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("Value", "Nazwa") });
            rozrachunekEdit.Properties.DataSource = podtypyRozrachunkowBindingSource;
            rozrachunekEdit.Properties.DisplayMember = "Value";
            rozrachunekEdit.Properties.ImmediatePopup = true;
            rozrachunekEdit.Properties.NullText = "";
            rozrachunekEdit.Properties.ShowFooter = false;
            rozrachunekEdit.Properties.ShowHeader = false;
            rozrachunekEdit.Properties.ValueMember = "Id";
            rozrachunekEdit.Size = new Size(318, 32);
            rozrachunekEdit.StyleController = layoutControl2;
            rozrachunekEdit.TabIndex = 116;
            rozrachunekEdit.ButtonClick += RozrachunekEdit_ButtonClick;
            rozrachunekEdit.EditValueChanged += RozrachunekEdit_EditValueChanged;
            // 
            // podtypyRozrachunkowBindingSource
            // 
            podtypyRozrachunkowBindingSource.DataSource = typeof(ValueItem);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.AppearanceItemCaption.Font = new Font("Nunito SemiBold", 9.749998F, FontStyle.Bold);
            layoutControlGroup1.AppearanceItemCaption.Options.UseFont = true;
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem10, layoutControlItem8 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup1.Size = new Size(841, 45);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = rozrachunekEdit;
            layoutControlItem10.Location = new Point(0, 0);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new Size(418, 41);
            layoutControlItem10.Text = "Rozrachunek:";
            layoutControlItem10.TextSize = new Size(78, 18);
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = rozliczenieViewEdit;
            layoutControlItem8.Location = new Point(418, 0);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new Size(419, 41);
            layoutControlItem8.Text = "Rozliczenia";
            layoutControlItem8.TextSize = new Size(78, 18);
            // 
            // szczegolyGroup
            // 
            szczegolyGroup.AppearanceCaption.Font = new Font("Nunito SemiBold", 9.749998F, FontStyle.Bold);
            szczegolyGroup.AppearanceCaption.Options.UseFont = true;
            szczegolyGroup.CaptionImageOptions.Image = Common.Scan.View.Properties.Resources.podst_dane_faktury_1;
            szczegolyGroup.CustomHeaderButtonsLocation = GroupElementLocation.AfterText;
            szczegolyGroup.Location = new Point(3, 189);
            szczegolyGroup.Name = "szczegolyGroup";
            szczegolyGroup.Size = new Size(845, 438);
            szczegolyGroup.TabIndex = 5;
            szczegolyGroup.Text = "Szczegóły";
            // 
            // groupControl1
            // 
            groupControl1.AppearanceCaption.Font = new Font("Nunito SemiBold", 9.749998F, FontStyle.Bold, GraphicsUnit.Point, 238);
            groupControl1.AppearanceCaption.Options.UseFont = true;
            groupControl1.CaptionImageOptions.Image = Common.Scan.View.Properties.Resources.podst_dane_faktury_1;
            groupControl1.Controls.Add(kontrahentLayout);
            buttonImageOptions1.Image = Common.Scan.View.Properties.Resources.PLATFORMA_Synchronizuj_Listę_Klientów;
            buttonImageOptions1.Location = DevExpress.XtraEditors.ButtonPanel.ImageLocation.BeforeText;
            groupControl1.CustomHeaderButtons.AddRange(new IBaseButton[] { new GroupBoxButton("Lista kontrahentów", true, buttonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, "KntList", -1) });
            groupControl1.CustomHeaderButtonsLocation = GroupElementLocation.AfterText;
            groupControl1.Location = new Point(3, 3);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new Size(845, 180);
            groupControl1.TabIndex = 4;
            groupControl1.Text = "Zdarzenie";
            // 
            // kontrahentLayout
            // 
            kontrahentLayout.AutoScroll = false;
            kontrahentLayout.Controls.Add(rvatZlozonyCheck);
            kontrahentLayout.Controls.Add(dataOtrzymaniaEdit);
            kontrahentLayout.Controls.Add(dataDokEdit);
            kontrahentLayout.Controls.Add(stosujIdentEdit);
            kontrahentLayout.Controls.Add(dataWystawieniaEdit);
            kontrahentLayout.Controls.Add(nrDokumentuEdit);
            kontrahentLayout.Controls.Add(kontrahentInput);
            kontrahentLayout.Controls.Add(opisEdit);
            kontrahentLayout.Dock = DockStyle.Fill;
            kontrahentLayout.Location = new Point(2, 29);
            kontrahentLayout.Name = "kontrahentLayout";
            kontrahentLayout.Root = layoutControlGroup2;
            kontrahentLayout.Size = new Size(841, 149);
            kontrahentLayout.TabIndex = 0;
            kontrahentLayout.Text = "layoutControl1";
            // 
            // rvatZlozonyCheck
            // 
            rvatZlozonyCheck.Location = new Point(5, 120);
            rvatZlozonyCheck.MenuManager = barManager1;
            rvatZlozonyCheck.Name = "rvatZlozonyCheck";
            rvatZlozonyCheck.Properties.Appearance.Font = new Font("Nunito SemiBold", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            rvatZlozonyCheck.Properties.Appearance.Options.UseFont = true;
            rvatZlozonyCheck.Properties.Caption = "Zakup złożony";
            rvatZlozonyCheck.Size = new Size(538, 24);
            rvatZlozonyCheck.StyleController = kontrahentLayout;
            rvatZlozonyCheck.TabIndex = 118;
            rvatZlozonyCheck.CheckedChanged += RvarZlozonyCheck_CheckedChanged;
            // 
            // barManager1
            // 
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Size = new Size(853, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 714);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Size = new Size(853, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 0);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Size = new Size(0, 714);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(853, 0);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Size = new Size(0, 714);
            // 
            // dataOtrzymaniaEdit
            // 
            dataOtrzymaniaEdit.EditValue = null;
            dataOtrzymaniaEdit.Location = new Point(682, 111);
            dataOtrzymaniaEdit.Name = "dataOtrzymaniaEdit";
            dataOtrzymaniaEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            dataOtrzymaniaEdit.Properties.Appearance.Options.UseFont = true;
            dataOtrzymaniaEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dataOtrzymaniaEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dataOtrzymaniaEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            dataOtrzymaniaEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            dataOtrzymaniaEdit.Properties.UseMaskAsDisplayFormat = true;
            dataOtrzymaniaEdit.Size = new Size(156, 32);
            dataOtrzymaniaEdit.StyleController = kontrahentLayout;
            dataOtrzymaniaEdit.TabIndex = 117;
            // 
            // dataDokEdit
            // 
            dataDokEdit.EditValue = null;
            dataDokEdit.Location = new Point(682, 77);
            dataDokEdit.Name = "dataDokEdit";
            dataDokEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            dataDokEdit.Properties.Appearance.Options.UseFont = true;
            dataDokEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dataDokEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dataDokEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            dataDokEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            dataDokEdit.Properties.UseMaskAsDisplayFormat = true;
            dataDokEdit.Size = new Size(156, 32);
            dataDokEdit.StyleController = kontrahentLayout;
            dataDokEdit.TabIndex = 116;
            // 
            // stosujIdentEdit
            // 
            stosujIdentEdit.Location = new Point(682, 43);
            stosujIdentEdit.Name = "stosujIdentEdit";
            stosujIdentEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            stosujIdentEdit.Properties.Appearance.Options.UseFont = true;
            stosujIdentEdit.Properties.AppearanceDropDown.Font = new Font("Nunito", 11.25F);
            stosujIdentEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            stosujIdentEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            stosujIdentEdit.Properties.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("Nazwa", "Nazwa") });
            stosujIdentEdit.Properties.DisplayMember = "Nazwa";
            stosujIdentEdit.Properties.NullText = "[-------------]";
            stosujIdentEdit.Properties.ShowFooter = false;
            stosujIdentEdit.Properties.ShowHeader = false;
            stosujIdentEdit.Properties.ValueMember = "Wartosc";
            stosujIdentEdit.Size = new Size(156, 32);
            stosujIdentEdit.StyleController = kontrahentLayout;
            stosujIdentEdit.TabIndex = 114;
            // 
            // dataWystawieniaEdit
            // 
            dataWystawieniaEdit.EditValue = null;
            dataWystawieniaEdit.Location = new Point(682, 3);
            dataWystawieniaEdit.Name = "dataWystawieniaEdit";
            dataWystawieniaEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            dataWystawieniaEdit.Properties.Appearance.Options.UseFont = true;
            dataWystawieniaEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dataWystawieniaEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dataWystawieniaEdit.Properties.MaskSettings.Set("mask", "dd-MM-yyyy");
            dataWystawieniaEdit.Properties.MaskSettings.Set("useAdvancingCaret", true);
            dataWystawieniaEdit.Properties.MaskSettings.Set("spinWithCarry", false);
            dataWystawieniaEdit.Properties.UseMaskAsDisplayFormat = true;
            dataWystawieniaEdit.Size = new Size(156, 32);
            dataWystawieniaEdit.StyleController = kontrahentLayout;
            dataWystawieniaEdit.TabIndex = 113;
            dataWystawieniaEdit.EditValueChanged += DataWystawieniaEdit_EditValueChanged;
            // 
            // nrDokumentuEdit
            // 
            nrDokumentuEdit.Location = new Point(78, 3);
            nrDokumentuEdit.Name = "nrDokumentuEdit";
            nrDokumentuEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F, FontStyle.Regular, GraphicsUnit.Point, 238);
            nrDokumentuEdit.Properties.Appearance.Options.UseFont = true;
            nrDokumentuEdit.Size = new Size(467, 32);
            nrDokumentuEdit.StyleController = kontrahentLayout;
            nrDokumentuEdit.TabIndex = 112;
            // 
            // kontrahentInput
            // 
            kontrahentInput.Context = null;
            kontrahentInput.Location = new Point(78, 37);
            kontrahentInput.MinimumSize = new Size(0, 34);
            kontrahentInput.Name = "kontrahentInput";
            kontrahentInput.Size = new Size(467, 45);
            kontrahentInput.TabIndex = 111;
            kontrahentInput.KontrahentChangeEventHandler += KontrahentInput_KontrahentChangeEventHandler;
            // 
            // opisEdit
            // 
            opisEdit.Location = new Point(78, 84);
            opisEdit.Name = "opisEdit";
            opisEdit.Properties.Appearance.Font = new Font("Nunito", 9.749998F);
            opisEdit.Properties.Appearance.Options.UseFont = true;
            opisEdit.Properties.AppearanceDropDown.Font = new Font("Nunito", 9.749998F);
            opisEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            editorButtonImageOptions3.Image = Common.Scan.View.Properties.Resources.dodaj_nową_pozycję_;
            opisEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", "add", null, DevExpress.Utils.ToolTipAnchor.Default) });
            opisEdit.Properties.ImmediatePopup = true;
            opisEdit.Properties.PopupSizeable = true;
            opisEdit.Size = new Size(467, 32);
            opisEdit.StyleController = kontrahentLayout;
            opisEdit.TabIndex = 115;
            opisEdit.ButtonClick += OpisEdit_ButtonClick;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.AppearanceItemCaption.Font = new Font("Nunito SemiBold", 9.749998F, FontStyle.Bold);
            layoutControlGroup2.AppearanceItemCaption.Options.UseFont = true;
            layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem38, layoutControlItem2, layoutControlItem3, layoutControlItem4, layoutControlItem6, layoutControlItem7, layoutControlItem5, layoutControlItem11, simpleSeparator1 });
            layoutControlGroup2.Name = "Root";
            layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup2.Size = new Size(841, 149);
            layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem38
            // 
            layoutControlItem38.Control = kontrahentInput;
            layoutControlItem38.Location = new Point(0, 34);
            layoutControlItem38.MinSize = new Size(82, 37);
            layoutControlItem38.Name = "layoutControlItem38";
            layoutControlItem38.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            layoutControlItem38.Size = new Size(544, 47);
            layoutControlItem38.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem38.Text = "Podmiot:";
            layoutControlItem38.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutControlItem38.TextSize = new Size(70, 0);
            layoutControlItem38.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = nrDokumentuEdit;
            layoutControlItem2.Location = new Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            layoutControlItem2.Size = new Size(544, 34);
            layoutControlItem2.Text = "Dokument:";
            layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutControlItem2.TextSize = new Size(70, 20);
            layoutControlItem2.TextToControlDistance = 5;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = dataWystawieniaEdit;
            layoutControlItem3.Location = new Point(545, 0);
            layoutControlItem3.MaxSize = new Size(292, 40);
            layoutControlItem3.MinSize = new Size(292, 40);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            layoutControlItem3.Size = new Size(292, 40);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.Text = "Data wystawienia:";
            layoutControlItem3.TextSize = new Size(118, 18);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = stosujIdentEdit;
            layoutControlItem4.Location = new Point(545, 40);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            layoutControlItem4.Size = new Size(292, 34);
            layoutControlItem4.Text = "Stosuj identyfikator:";
            layoutControlItem4.TextSize = new Size(118, 18);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = dataDokEdit;
            layoutControlItem6.Location = new Point(545, 74);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            layoutControlItem6.Size = new Size(292, 34);
            layoutControlItem6.Text = "Data zak. dost.:";
            layoutControlItem6.TextSize = new Size(118, 18);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = dataOtrzymaniaEdit;
            layoutControlItem7.Location = new Point(545, 108);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            layoutControlItem7.Size = new Size(292, 37);
            layoutControlItem7.Text = "Data otrzymania:";
            layoutControlItem7.TextSize = new Size(118, 18);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = opisEdit;
            layoutControlItem5.Location = new Point(0, 81);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            layoutControlItem5.Size = new Size(544, 34);
            layoutControlItem5.Text = "Opis:";
            layoutControlItem5.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutControlItem5.TextSize = new Size(70, 19);
            layoutControlItem5.TextToControlDistance = 5;
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = rvatZlozonyCheck;
            layoutControlItem11.Location = new Point(0, 115);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new Size(544, 30);
            layoutControlItem11.TextSize = new Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem15, layoutControlItem9 });
            Root.Name = "Root";
            Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            Root.Size = new Size(851, 712);
            Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = groupControl1;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.MaxSize = new Size(0, 186);
            layoutControlItem1.MinSize = new Size(488, 186);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(851, 186);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            layoutControlItem15.Control = szczegolyGroup;
            layoutControlItem15.Location = new Point(0, 186);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Size = new Size(851, 444);
            layoutControlItem15.TextSize = new Size(0, 0);
            layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = groupControl4;
            layoutControlItem9.Location = new Point(0, 630);
            layoutControlItem9.MaxSize = new Size(0, 82);
            layoutControlItem9.MinSize = new Size(195, 82);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new Size(851, 82);
            layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem9.TextSize = new Size(0, 0);
            layoutControlItem9.TextVisible = false;
            layoutControlItem9.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // simpleSeparator1
            // 
            simpleSeparator1.AllowHotTrack = false;
            simpleSeparator1.Location = new Point(544, 0);
            simpleSeparator1.Name = "simpleSeparator1";
            simpleSeparator1.Size = new Size(1, 145);
            // 
            // BaseInsertNexoControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(xtraTabControl1);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "BaseInsertNexoControl";
            Size = new Size(853, 714);
            ((System.ComponentModel.ISupportInitialize)errorProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            podstawowePage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControl4).EndInit();
            groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl2).EndInit();
            layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rozliczenieViewEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)rozrachunekEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)podtypyRozrachunkowBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
            ((System.ComponentModel.ISupportInitialize)szczegolyGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)kontrahentLayout).EndInit();
            kontrahentLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rvatZlozonyCheck.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataOtrzymaniaEdit.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataOtrzymaniaEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataDokEdit.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataDokEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)stosujIdentEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataWystawieniaEdit.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataWystawieniaEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)nrDokumentuEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)opisEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem38).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem15).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).EndInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Kod generowany przez Projektanta

        #endregion Składniki
    }
}
