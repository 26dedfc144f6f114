using Common.Enums;
using Common.UI.Dialogs;
using Fk.Optima;
using Meltalix.Data.ProgramFkItems;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Common.Scan.View.Dialogs
{
    /// <summary>
    /// The attributes of a register entry: each of the host's document, JPK_VAT and JPK_FA attributes
    /// with its value; OK gives the ones given a value. Read-only shows them only.
    /// </summary>
    public class OptimaAttributesDialog : BaseOkCancelDialog
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };

        /// <summary>
        /// Each list is read from the grid at the time of the call.
        /// </summary>
        public List<AttributeOptimaClass> AtrybutyDok => Wybrane(AtrybutOptima.Document);
        public List<AttributeOptimaClass> AtrybutyJPK_VAT => Wybrane(AtrybutOptima.JpkVAT);
        public List<AttributeOptimaClass> AtrybutyJPK_FA => Wybrane(AtrybutOptima.JpkFA);

        public OptimaAttributesDialog(OptimaClass optima, Dictionary<AtrybutOptima, List<AttributeOptimaClass>> atrybuty, bool readOnly)
        {
            Text = "Atrybuty";
            Width = 600;
            Height = 450;
            grid.Columns.Add("Rodzaj", "Rodzaj");
            grid.Columns.Add("Kod", "Kod");
            grid.Columns.Add("Wartosc", "Wartość");
            // Only Wartość can be edited, and not in read-only mode.
            grid.Columns[0].ReadOnly = grid.Columns[1].ReadOnly = true;
            grid.Columns[2].ReadOnly = readOnly;
            Dodaj(AtrybutOptima.Document, optima.AtrybutyDoc, atrybuty);
            Dodaj(AtrybutOptima.JpkVAT, optima.AtrybutyJpkVAT, atrybuty);
            Dodaj(AtrybutOptima.JpkFA, optima.AtrybutyJpkFA, atrybuty);
            mainPanel.Controls.Add(grid);
            // Read-only mode gives no OK, so nothing is returned as chosen.
            okButton.Enabled = !readOnly;
        }

        private void Dodaj(AtrybutOptima rodzaj, List<AttributeOptimaClass> lista, Dictionary<AtrybutOptima, List<AttributeOptimaClass>> atrybuty)
        {
            foreach (var a in lista)
            {
                // A value is shown when the entry already has an attribute of this kind with the
                // same ID; otherwise the cell is empty.
                var ustawiony = atrybuty.TryGetValue(rodzaj, out var l) ? l.FirstOrDefault(x => x.ID == a.ID) : null;
                var i = grid.Rows.Add(rodzaj, a.Kod, ustawiony?.Wartosc);
                // Tag holds the host's attribute, which Wybrane returns.
                grid.Rows[i].Tag = a;
            }
        }

        private List<AttributeOptimaClass> Wybrane(AtrybutOptima rodzaj)
        {
            // Rows with an empty value are left out; Wartosc is set on the object in the row's
            // Tag.
            return grid.Rows.Cast<DataGridViewRow>()
                .Where(r => (AtrybutOptima)r.Cells[0].Value == rodzaj && !string.IsNullOrEmpty(r.Cells[2].Value?.ToString()))
                .Select(r => { var a = (AttributeOptimaClass)r.Tag; a.Wartosc = r.Cells[2].Value; return a; }).ToList();
        }

        protected override void OnOkClick()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
