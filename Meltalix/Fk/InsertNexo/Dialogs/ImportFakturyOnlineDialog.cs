using Common.UI.Dialogs;
using Fk.InsertNexo.ApiItems;
using Fk.InsertNexoV2;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Fk.InsertNexo.Dialogs
{
    /// <summary>
    /// Options of an import of online invoices into nexo (either connector): the sales VAT
    /// register and transaction, the description, the acronym of buyers who are persons and
    /// whether all listed or only the selected invoices go.
    /// </summary>
    public class ImportFakturyOnlineDialog : BaseOkCancelDialog
    {
        private readonly ComboBox rejestrEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Nazwa" };
        private readonly ComboBox transakcjaEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Nazwa" };
        private readonly TextBox opisEdit = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox akronimEdit = new TextBox { Dock = DockStyle.Top };
        private readonly ComboBox rodzajEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public ImportParams ImportParams { get; private set; }

        public ImportFakturyOnlineDialog(IProgramFKClass program)
        {
            Text = "Import faktur do nexo";
            ClientSize = new System.Drawing.Size(360, 300);
            // Either nexo connector supplies the lists. Any other program leaves both combos
            // empty, and then both ids go out as null.
            var v1 = program as InsertNexoClass;
            var v2 = program as InsertNexoV2Class;
            rejestrEdit.Items.AddRange((v1?.RejestryVatSprzedazy ?? v2?.RejestryVatSprzedazy ?? new List<RejestrVatNexoItem>()).ToArray());
            transakcjaEdit.Items.AddRange((v1?.TransakcjeSprzedazy ?? v2?.TransakcjeSprzedazy ?? new List<TransakcjaVatNexoItem>()).ToArray());
            // Index 0 means all listed invoices and index 1 only the selected ones; the index
            // itself goes out as RodzajZanzacznia.
            rodzajEdit.Items.AddRange(new object[] { "Wszystkie", "Zaznaczone" });
            rodzajEdit.SelectedIndex = 0;
            // Each label is added after its control, so with top docking it shows above it. The
            // pairs are listed bottom-up, which leaves Rejestr VAT at the top.
            foreach (var c in new (string, Control)[] { ("Faktury:", rodzajEdit), ("Akronim osoby fizycznej:", akronimEdit), ("Opis:", opisEdit), ("Transakcja:", transakcjaEdit), ("Rejestr VAT:", rejestrEdit) })
            {
                mainPanel.Controls.Add(c.Item2);
                mainPanel.Controls.Add(new Label { Text = c.Item1, Dock = DockStyle.Top, Height = 18 });
            }
        }

        protected override void OnOkClick()
        {
            ImportParams = new ImportParams
            {
                RejestrId = (rejestrEdit.SelectedItem as RejestrVatNexoItem)?.ID,
                KategoriaId = (transakcjaEdit.SelectedItem as TransakcjaVatNexoItem)?.ID,
                Opis = opisEdit.Text,
                AkronimOsFizyczna = akronimEdit.Text,
                RodzajZanzacznia = rodzajEdit.SelectedIndex
            };
            // No field is required here; a register or transaction left unselected goes out as
            // null.
            DialogResult = DialogResult.OK;
        }
    }
}
