using Common.UI.Dialogs;
using Meltalix.Data.Interfaces;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.Scan.View.Dialogs
{
    /// <summary>
    /// The program's contractors: code, NIP and name.
    /// </summary>
    public class ListaKntDialog : BaseOkDialog
    {
        public ListaKntDialog(List<IKontrahentItem> kontrahenci)
        {
            Text = "Kontrahenci";
            Width = 600;
            Height = 450;
            // Columns bind by property name; no others are generated.
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false };
            // Header Kod shows the contractor's Akronim.
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Kod", DataPropertyName = "Akronim" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "NIP", DataPropertyName = "NIP" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Nazwa", DataPropertyName = "Nazwa", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            grid.DataSource = kontrahenci;
            mainPanel.Controls.Add(grid);
            // OK only closes the dialog with OK.
            okButton.DialogResult = DialogResult.OK;
        }
    }
}
