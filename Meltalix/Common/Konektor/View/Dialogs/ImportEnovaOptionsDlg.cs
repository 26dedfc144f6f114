using Common.Enums;
using Common.UI.Dialogs;
using Fk.Enova;
using Meltalix.Data.Items;
using System.Windows.Forms;

namespace Common.Konektor.View.Dialogs
{
    /// <summary>
    /// Options of the enova web panel's import: the sales document definition and whether all
    /// listed or only the selected invoices go.
    /// </summary>
    public class ImportEnovaOptionsDlg : BaseOkCancelDialog
    {
        private readonly ComboBox defEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Kod" };
        private readonly ComboBox rodzajEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        /// <summary>
        /// Null when no definition is selected.
        /// </summary>
        public DaneIdKodClass DefDokumentu => defEdit.SelectedItem as DaneIdKodClass;
        /// <summary>
        /// 0 means all listed invoices and 1 only the selected ones, following the item order
        /// below.
        /// </summary>
        public int RodzajZanzacznia => rodzajEdit.SelectedIndex;

        public ImportEnovaOptionsDlg(EnovaClass enova)
        {
            Text = "Import do enova";
            ClientSize = new System.Drawing.Size(360, 180);
            defEdit.Items.AddRange(enova.GetDefinicjeDok(TypDefinicjiDok.Sprzedaz).ToArray());
            rodzajEdit.Items.AddRange(new object[] { "Wszystkie", "Zaznaczone" });
            // Defaults to all invoices.
            rodzajEdit.SelectedIndex = 0;
            // Added bottom to top, because later top-docked controls sit above earlier ones.
            mainPanel.Controls.Add(rodzajEdit);
            mainPanel.Controls.Add(new Label { Text = "Faktury:", Dock = DockStyle.Top, Height = 18 });
            mainPanel.Controls.Add(defEdit);
            mainPanel.Controls.Add(new Label { Text = "Definicja dokumentu:", Dock = DockStyle.Top, Height = 18 });
        }

        protected override void OnOkClick()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
