using Common.Enums;
using Common.UI.Dialogs;
using Fk.Enova;
using Fk.Optima;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Common.Konektor.View.Dialogs
{
    /// <summary>
    /// Options of an import of online invoices into Optima or enova: the register (Optima's sales
    /// register, enova's sales document definition), Optima's category, the description, the
    /// acronym of buyers who are persons and whether all listed or only the selected invoices go.
    /// </summary>
    public class ImportWebDialog : BaseOkCancelDialog
    {
        private readonly ComboBox rejestrEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Nazwa" };
        private readonly ComboBox kategoriaEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Kod" };
        private readonly TextBox opisEdit = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox akronimEdit = new TextBox { Dock = DockStyle.Top };
        private readonly ComboBox rodzajEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public ImportParams ImportParams { get; private set; }

        public ImportWebDialog(TypTransakcji typ, IProgramFKClass program)
        {
            // The transaction type appears in the title through its ToString text.
            Text = "Import faktur (" + typ + ")";
            ClientSize = new System.Drawing.Size(360, 300);
            var optima = program as OptimaClass;
            // For Optima each register name is wrapped with its position i in the list. For enova
            // the sales definitions are used, and any other program gets an empty list.
            var rejestry = optima != null ? optima.RejestrySprzedazy.Select((r, i) => new DaneIdKodClass(i, r, r, null)).ToList()
                : (program as EnovaClass)?.GetDefinicjeDok(TypDefinicjiDok.Sprzedaz) ?? new List<DaneIdKodClass>();
            rejestrEdit.Items.AddRange(rejestry.ToArray());
            // Categories are listed only for Optima. Otherwise the box stays empty and KategoriaId
            // is null.
            if (optima != null) kategoriaEdit.Items.AddRange(optima.KategorieListSprzedaz.ToArray());
            rodzajEdit.Items.AddRange(new object[] { "Wszystkie", "Zaznaczone" });
            // Defaults to all invoices; index 1 means only the selected ones.
            rodzajEdit.SelectedIndex = 0;
            // The pairs are listed bottom to top, and each label, added after its field, sits
            // above it.
            foreach (var c in new (string, Control)[] { ("Faktury:", rodzajEdit), ("Akronim osoby fizycznej:", akronimEdit), ("Opis:", opisEdit), ("Kategoria:", kategoriaEdit), ("Rejestr:", rejestrEdit) })
            {
                mainPanel.Controls.Add(c.Item2);
                mainPanel.Controls.Add(new Label { Text = c.Item1, Dock = DockStyle.Top, Height = 18 });
            }
        }

        protected override void OnOkClick()
        {
            ImportParams = new ImportParams
            {
                RejestrId = (rejestrEdit.SelectedItem as DaneIdKodClass)?.ID,
                KategoriaId = (kategoriaEdit.SelectedItem as KategoriaKodOpisClass)?.ID,
                Opis = opisEdit.Text,
                AkronimOsFizyczna = akronimEdit.Text,
                RodzajZanzacznia = rodzajEdit.SelectedIndex
            };
            DialogResult = DialogResult.OK;
        }
    }
}
