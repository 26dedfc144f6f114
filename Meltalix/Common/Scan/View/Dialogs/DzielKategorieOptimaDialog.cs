using Common.Enums;
using Common.UI.Dialogs;
using Fk.Optima;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using System;
using System.Windows.Forms;

namespace Common.Scan.View.Dialogs
{
    /// <summary>
    /// Splits a line between two categories: the chosen percent of its net and VAT goes to a new
    /// line of the chosen category (Pozycja), the rest stays on the line.
    /// </summary>
    public class DzielKategorieOptimaDialog : BaseOkCancelDialog
    {
        private readonly PozycjaClass pozycja;
        private readonly ComboBox kategoriaEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Kod" };
        /// <summary>
        /// 1 to 99, so neither line is left with the whole amount or nothing.
        /// </summary>
        private readonly NumericUpDown procentEdit = new NumericUpDown { Dock = DockStyle.Top, Minimum = 1, Maximum = 99, Value = 50 };

        public PozycjaClass Pozycja { get; private set; }

        public DzielKategorieOptimaDialog(OptimaClass optima, PozycjaClass pozycja, TypRejestru typ)
        {
            this.pozycja = pozycja;
            Text = "Podział kategorii";
            kategoriaEdit.DataSource = typ == TypRejestru.Zakupu ? optima.KategorieListZakup : optima.KategorieListSprzedaz;
            mainPanel.Controls.Add(procentEdit);
            mainPanel.Controls.Add(new Label { Text = "Procent na nową kategorię", Dock = DockStyle.Top });
            mainPanel.Controls.Add(kategoriaEdit);
            mainPanel.Controls.Add(new Label { Text = "Kategoria", Dock = DockStyle.Top });
            Height = 220;
        }

        protected override void OnOkClick()
        {
            // Without a category OK stops here and the line is unchanged.
            var kat = kategoriaEdit.SelectedItem as KategoriaKodOpisClass ?? throw new Exception("Wybierz kategorię");
            // The percent as a fraction: 50 gives 0.5.
            var pr = procentEdit.Value / 100;
            // The clone keeps all other fields of the line.
            Pozycja = (PozycjaClass)pozycja.Clone();
            Pozycja.Kategoria = kat.Kod;
            Pozycja.KategoriaOpis = kat.Opis;
            // The new line is rounded to 2 places and the line keeps the remainder, so the two
            // still add up: 100.01 at 50% gives 50.00 and 50.01.
            Pozycja.Netto = Math.Round(pozycja.Netto * pr, 2);
            Pozycja.VAT = Math.Round(pozycja.VAT * pr, 2);
            pozycja.Netto -= Pozycja.Netto;
            pozycja.VAT -= Pozycja.VAT;
            DialogResult = DialogResult.OK;
        }
    }
}
