using CDNBase;
using CDNHeal;
using Common.UI.Dialogs;
using Fk.Optima;
using Meltalix.Data.Items;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Common.Optima.Dialogs.UI
{
    /// <summary>
    /// A new category of the accounting host: code, description and whether it is a purchase or a
    /// sales one. OK saves it in the host and reloads the program's lists; Kategoria is then the new
    /// category.
    /// </summary>
    public class KategoriaDialog : BaseOkCancelDialog
    {
        private readonly OptimaClass optima;
        private readonly TextBox kodEdit = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox opisEdit = new TextBox { Dock = DockStyle.Top };
        private readonly ComboBox typEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public KategoriaKodOpisClass Kategoria { get; private set; }

        public KategoriaDialog(OptimaClass optima)
        {
            this.optima = optima;
            Text = "Nowa kategoria";
            typEdit.Items.AddRange(new object[] { "Zakup", "Sprzedaż" });
            typEdit.SelectedIndex = 0;
            mainPanel.Controls.Add(typEdit);
            mainPanel.Controls.Add(new Label { Text = "Rodzaj", Dock = DockStyle.Top });
            mainPanel.Controls.Add(opisEdit);
            mainPanel.Controls.Add(new Label { Text = "Opis", Dock = DockStyle.Top });
            mainPanel.Controls.Add(kodEdit);
            mainPanel.Controls.Add(new Label { Text = "Kod", Dock = DockStyle.Top });
            Height = 260;
        }

        public void SetDefaultKodOpis(string kod, string opis)
        {
            kodEdit.Text = kod;
            opisEdit.Text = opis;
        }

        protected override void OnOkClick()
        {
            // A blank or whitespace-only code is rejected by throwing, so DialogResult is not set.
            if (string.IsNullOrWhiteSpace(kodEdit.Text))
                throw new Exception("Podaj kod kategorii");
            // The check ignores case and the typed code's surrounding spaces. It runs against all
            // categories, purchase and sales alike.
            if (optima.KategorieAll.Any(k => string.Equals(k.Kod, kodEdit.Text.Trim(), StringComparison.OrdinalIgnoreCase)))
                throw new Exception($"Kategoria {kodEdit.Text.Trim()} już istnieje");
            var sesja = optima.CreateAdoSession();
            var kat = (Kategoria)((IAdoCollection)sesja.CreateObject("CDN.Kategorie", null)).AddNew(null);
            // The code is saved trimmed, the description as typed.
            kat.Kod = kodEdit.Text.Trim();
            kat.Opis = opisEdit.Text;
            // Zakup at index 0 gives Typ 1, and Sprzedaż gives 2.
            kat.Typ = typEdit.SelectedIndex + 1;
            sesja.Save();
            // Reloaded so the new category is in KategorieAll. First throws if the reloaded list
            // lacks kat's ID.
            optima.LoadParameters();
            Kategoria = optima.KategorieAll.First(k => k.ID == kat.ID);
            DialogResult = DialogResult.OK;
        }
    }
}
