using Common.FK.Items;
using Common.UI.Dialogs;
using Fk.Insert;
using Fk.Insert.Classes;
using Meltalix.Data.Items;
using System.Windows.Forms;

namespace Common.Konektor.View.Dialogs
{
    /// <summary>
    /// Options of an import into InsERT GT: the sales register, the description, the acronym of
    /// buyers who are persons and whether all listed or only the selected invoices go (the
    /// selected ones offered only when rows are selected).
    /// </summary>
    public class ImportInsertOptionsDlg : BaseOkCancelDialog
    {
        private readonly ComboBox rejestrEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox opisEdit = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox akronimEdit = new TextBox { Dock = DockStyle.Top };
        private readonly ComboBox rodzajEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public ImportParams ImportParams { get; private set; }
        public int RodzajZanzacznia => rodzajEdit.SelectedIndex;
        public string Opis => opisEdit.Text;
        public KategoriaKodOpisClass Kategoria => null;
        public DaneClass Rodzaj => null;
        public SposobOdliczenia Odliczenia => default(SposobOdliczenia);

        public ImportInsertOptionsDlg(InsertClass insert, bool zaznaczone)
        {
            Text = "Import do InsERT GT";
            ClientSize = new System.Drawing.Size(360, 240);
            rejestrEdit.Items.AddRange(insert.EwidencjeSprzedaz.ToArray());
            // The first register is preselected when there is one. With none, RejestrId stays
            // null.
            if (rejestrEdit.Items.Count > 0) rejestrEdit.SelectedIndex = 0;
            rodzajEdit.Items.Add("Wszystkie");
            // With no selected rows only "Wszystkie" exists, so RodzajZanzacznia can only be 0.
            if (zaznaczone) rodzajEdit.Items.Add("Zaznaczone");
            rodzajEdit.SelectedIndex = 0;
            // The pairs are listed bottom to top. Each label is added after its field, so it sits
            // above that field.
            foreach (var c in new (string, Control)[] { ("Faktury:", rodzajEdit), ("Akronim osoby fizycznej:", akronimEdit), ("Opis:", opisEdit), ("Ewidencja:", rejestrEdit) })
            {
                mainPanel.Controls.Add(c.Item2);
                mainPanel.Controls.Add(new Label { Text = c.Item1, Dock = DockStyle.Top, Height = 18 });
            }
        }

        protected override void OnOkClick()
        {
            // RejestrId is null when no register is selected or the selection is not an
            // EwidencjaItem.
            ImportParams = new ImportParams
            {
                RejestrId = (rejestrEdit.SelectedItem as EwidencjaItem)?.ID,
                Opis = opisEdit.Text,
                AkronimOsFizyczna = akronimEdit.Text,
                RodzajZanzacznia = rodzajEdit.SelectedIndex
            };
            DialogResult = DialogResult.OK;
        }
    }
}
