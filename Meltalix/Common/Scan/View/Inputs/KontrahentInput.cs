using Common.Scan.Events;
using Common.Scan.Workers;
using DevExpress.XtraEditors;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Common.Scan.View.Inputs
{
    /// <summary>
    /// Picks the document's contractor from the program's list (typed code or NIP finds it) and
    /// creates a missing one in the program; a change of the choice is raised as an event.
    /// </summary>
    public class KontrahentInput : XtraUserControl
    {
        private readonly ComboBox kntEdit = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend, AutoCompleteSource = AutoCompleteSource.ListItems };
        private List<IKontrahentItem> kontrahenci = new List<IKontrahentItem>();
        private IProgramFKClass program;
        private IKontrahentItem zgloszony;

        public event KontrahentChangeHandler KontrahentChangeEventHandler;

        public ContextApp Context { get; set; }

        public IKontrahentItem SelectedKnt => kntEdit.SelectedItem as IKontrahentItem;

        /// <summary>
        /// The chosen contractor's code and NIP, or the typed text when none is chosen.
        /// </summary>
        public string KontrahentKodNip => SelectedKnt == null ? kntEdit.Text : SelectedKnt.Akronim + " " + SelectedKnt.NIP;

        public KontrahentInput()
        {
            Height = 24;
            kntEdit.FormattingEnabled = true;
            kntEdit.Format += (s, e) => { if (e.ListItem is IKontrahentItem k) e.Value = Tekst(k); };
            kntEdit.SelectedIndexChanged += (s, e) => Zglos();
            kntEdit.TextChanged += (s, e) => Unselect();
            Controls.Add(kntEdit);
        }

        public void Init(IProgramFKClass program)
        {
            this.program = program;
        }

        public void SetKontrahentSource(List<IKontrahentItem> list)
        {
            kontrahenci = list.ToList();
            kntEdit.Items.Clear();
            kntEdit.Items.AddRange(kontrahenci.Cast<object>().ToArray());
        }

        private static string Tekst(IKontrahentItem k) => k.Akronim + " | " + k.NIP + " | " + k.Nazwa;

        private static string Nip(string nip) => (nip ?? string.Empty).Replace("-", "").Replace(" ", "");

        public void SetSelectedKontahentByNip(string nip)
        {
            var knt = kontrahenci.FirstOrDefault(k => Nip(k.NIP) == Nip(nip));
            // A NIP the program doesn't know stays typed, for creating its contractor.
            if (knt == null) kntEdit.Text = nip;
            Select(knt);
        }

        public void SetSelectedKontahentByKod(string kod)
        {
            Select(kontrahenci.FirstOrDefault(k => k.Akronim == kod));
        }

        public void SetSelectedKontahent(long id)
        {
            Select(kontrahenci.FirstOrDefault(k => k.ID == id));
        }

        private void Zglos()
        {
            zgloszony = SelectedKnt;
            KontrahentChangeEventHandler?.Invoke(new KontrahentChangeEvent { Kontrahent = zgloszony });
        }

        /// <summary>
        /// A text that no longer names the chosen contractor leaves none chosen, and the event
        /// tells so once; the typed text stays.
        /// </summary>
        private void Unselect()
        {
            if (SelectedKnt == null)
            {
                if (zgloszony != null) Zglos();
                return;
            }
            if (kntEdit.Text == Tekst(SelectedKnt)) return;
            var text = kntEdit.Text;
            kntEdit.SelectedIndex = -1;
            kntEdit.Text = text;
            kntEdit.SelectionStart = text.Length;
        }

        private void Select(IKontrahentItem knt)
        {
            if (knt != null) kntEdit.SelectedItem = knt;
        }

        public void AddKontrahent(IKontrahentItem knt)
        {
            kontrahenci.Add(knt);
            kntEdit.Items.Add(knt);
        }

        public void ReadOnly()
        {
            kntEdit.Enabled = false;
        }

        public void SetStartFocus()
        {
            kntEdit.Focus();
        }

        /// <summary>
        /// Creates the contractor of the typed NIP in the program and chooses it.
        /// </summary>
        public void CreateKontrahent()
        {
            CreateKontrahent(new MeltalixOCR.DaneFaktury.Kontrahent { NIP = kntEdit.Text, Nazwa = kntEdit.Text });
        }

        /// <summary>
        /// Creates the invoice's contractor in the program and chooses it; a failure is shown.
        /// </summary>
        public void CreateKontrahent(MeltalixOCR.DaneFaktury.Kontrahent knt)
        {
            var worker = new KntCreatorWorker();
            try
            {
                worker.Create(knt, program, Context);
                AddKontrahent(worker.Kontrahent);
                Select(worker.Kontrahent);
            }
            catch (System.Exception ex)
            {
                Common.UI.CommonDialogs.MessageBoxError(ex);
            }
        }
    }
}
