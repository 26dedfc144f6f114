using Common.Enums;
using Common.UI.Dialogs;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.DB.Model;
using System.Linq;
using System.Windows.Forms;

namespace Common.CRM.View.Dialogs
{
    /// <summary>
    /// The client's Faktobot parameters from the program: the sales document definition and the
    /// payment form of its automatic invoices, preset to the client's current ones.
    /// </summary>
    public class FaktobotClientConfigDialog : BaseOkCancelDialog
    {
        private readonly ComboBox defEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox formaEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public string DefDok => defEdit.SelectedItem as string ?? string.Empty;
        public string FormaPlatn => formaEdit.SelectedItem as string ?? string.Empty;

        public FaktobotClientConfigDialog(Kontrahenci knt, IProgramFKClass program)
        {
            Text = "Faktobot: " + knt.OptimaLogin;
            ClientSize = new System.Drawing.Size(320, 160);
            // The items are plain code strings, so the client's stored code can select an item by
            // value below.
            defEdit.Items.AddRange(((ProgramFkBase)program).GetDefinicjeDok(TypDefinicjiDok.Sprzedaz).Select(d => (object)d.Kod).ToArray());
            formaEdit.Items.AddRange(program.FormyPlatnosci.ToArray());
            // A stored value that is not in the list leaves the box unselected, and DefDok or
            // FormaPlatn then returns an empty string.
            defEdit.SelectedItem = knt.DefDokumentuAutoFaktury;
            formaEdit.SelectedItem = knt.FormaPlatnosciAutoFaktury;
            // A top-docked control added later sits above earlier ones, so these are added bottom
            // to top and the definition shows first.
            mainPanel.Controls.Add(formaEdit);
            mainPanel.Controls.Add(new Label { Text = "Forma płatności:", Dock = DockStyle.Top, Height = 18 });
            mainPanel.Controls.Add(defEdit);
            mainPanel.Controls.Add(new Label { Text = "Definicja dokumentu:", Dock = DockStyle.Top, Height = 18 });
        }

        protected override void OnOkClick()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
