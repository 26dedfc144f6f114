using Common.Enums;
using Common.Scan.Classes;
using Common.Scan.Items;
using Common.Scan.View.Inputs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.DB.Model;
using MeltalixOCR.DaneFaktury;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.Scan.ViewControl
{
    /// <summary>
    /// The base of every posting control of the document window: the signed-in program, the scanned
    /// document and its invoice, the kind of register, and the links between the read pieces of the
    /// invoice and the fields showing them. The program's control fills in the rest.
    /// </summary>
    public class CoreView : XtraUserControl
    {
        protected IProgramFKClass program;
        protected ContextApp context_app;
        protected TypRejestru typ_rejestru;
        protected FkViewParams fkViewParams;
        protected DateTime okres_roboczy;
        protected Faktura faktura;
        protected string nr_faktury_old;
        protected bool read_only;
        protected string grid_view_file;
        protected DXErrorProvider errorProvider;
        protected KategoriaPopup popup;
        protected ResLoader resLoader = new ResLoader();
        protected string numer_fvat_unique;
        protected string numer_ksiegowy;

        /// <summary>
        /// The id of the entry saved in the program, once it is saved.
        /// </summary>
        public string id_wpis;

        /// <summary>
        /// The field showing each piece the OCR read.
        /// </summary>
        protected Dictionary<AnalizeDataType, Control> ControlWithMarkers { get; } = new Dictionary<AnalizeDataType, Control>();

        /// <summary>
        /// The piece of the invoice whose field has the focus; null when none has.
        /// </summary>
        public AnalizeDataType? ActiveMarker { get; private set; }

        protected GridView PozycjeView { get; set; }
        protected bool IsFastInput { get; set; }
        public DaneFaktury DaneFaktury { get; set; }
        public string WebKatalog { get; set; }

        protected DaneFakturyStatus StatusDaneFaktury => DaneFaktury?.Status ?? default(DaneFakturyStatus);

        protected string pozycjeGridFileName => grid_view_file;

        public ContextApp Context
        {
            get { return context_app; }
            set
            {
                context_app = value;
                OnContextSet();
            }
        }

        public CoreView()
        {
            errorProvider = new DXErrorProvider(this);
            popup = new KategoriaPopup();
        }

        public CoreView(FkViewParams p) : this()
        {
            fkViewParams = p;
            program = p.ProgramFk;
            typ_rejestru = p.TypRejestru;
            okres_roboczy = p.OkresRoboczy;
        }

        protected virtual void OnContextSet()
        {
            InitLang();
        }

        protected virtual void InitLang()
        {
        }

        /// <summary>
        /// Keeps the marker of the field that has the focus.
        /// </summary>
        protected void AddEnterLeaveEvent(Control[] controls)
        {
            foreach (var c in controls)
            {
                c.Enter += (s, e) => ActiveMarker = Marker((Control)s);
                c.Leave += (s, e) => ActiveMarker = null;
            }
        }

        protected void ControlEnter(object sender, EventArgs e)
        {
            ActiveMarker = Marker((Control)sender);
        }

        protected void ControlLeave(object sender, EventArgs e)
        {
            ActiveMarker = null;
        }

        /// <summary>
        /// Locks the editors of the layout groups and the given lookups, disables the buttons and
        /// group controls and stops editing in the grids; the lists may be null.
        /// </summary>
        protected void SetReadOnly2(LayoutControlGroup[] groups, List<SimpleButton> buttons = null, List<GroupControl> groupControls = null, List<LookUpEdit> luEdits = null, List<GridView> gridViews = null)
        {
            foreach (var group in groups)
                foreach (var item in group.Items)
                    if ((item as LayoutControlItem)?.Control is BaseEdit edit)
                        edit.ReadOnly = true;
            buttons?.ForEach(b => b.Enabled = false);
            groupControls?.ForEach(g => g.Enabled = false);
            luEdits?.ForEach(l => l.ReadOnly = true);
            gridViews?.ForEach(v => v.OptionsBehavior.Editable = false);
        }

        private AnalizeDataType? Marker(Control c)
        {
            foreach (var m in ControlWithMarkers)
                if (m.Value == c) return m.Key;
            return null;
        }

        protected void LoadPozycjeView(GridControl grid)
        {
            PozycjeView = grid.MainView as GridView;
        }

        /// <summary>
        /// Builds the parts of the control that depend on the document; the window calls it before
        /// LoadDataSources.
        /// </summary>
        public virtual void InitView(ScanViewParams p)
        {
        }

        public virtual void LoadDataSources()
        {
        }

        public virtual void SetScanSource(Faktura faktura)
        {
            this.faktura = faktura;
        }

        /// <summary>
        /// The invoice as the form now holds it.
        /// </summary>
        protected virtual Faktura NewFaktura()
        {
            return faktura;
        }

        /// <summary>
        /// The row's commit after the entry is saved: the entry's id on the document and the invoice
        /// as approved.
        /// </summary>
        public CommitFvatItem GetCommitItem(ScanDataClass data)
        {
            data.DaneFaktury.IdDokProgramFK = id_wpis;
            return new CommitFvatItem { Data = data, FaktutaNew = NewFaktura() };
        }

        public virtual bool RozliczenieGotowka => false;

        public virtual void FastInput()
        {
        }

        public virtual void CreateKontrahentAuto()
        {
        }

        public virtual void AutoAddKnt()
        {
        }

        public virtual void AfterShow()
        {
        }
    }
}
