using Common.Scan.Items;
using DevExpress.XtraEditors;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.Scan.View.ViewControl
{
    /// <summary>
    /// The items tab of a posting control: the document's VAT lines with their categories, for the
    /// contractor shown above them.
    /// </summary>
    public class BasePozycjeControl : XtraUserControl
    {
        private readonly Label kontrahentLabel = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly DataGridView pozycjeGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private ScanViewParams viewParams;

        public BasePozycjeControl()
        {
            // The grid is added before the label because WinForms docks the last-added control
            // first. This way the label takes the top strip and the grid fills what is left; in
            // the other order the grid would cover the label.
            Controls.Add(pozycjeGrid);
            Controls.Add(kontrahentLabel);
        }

        public void InitView(ScanViewParams p)
        {
            viewParams = p;
        }

        public void LoadPosition(DaneFaktury df, List<StawkaVat> stawki, BindingSource pozycje, string kntKodNip)
        {
            kontrahentLabel.Text = kntKodNip;
            pozycjeGrid.DataSource = pozycje;
        }

        public void ChangeCategory(PozycjaClass poz)
        {
            pozycjeGrid.Refresh();
        }

        public void ChangeCategory(string kategoria)
        {
            // Only the text before the first '|' is kept, so repeated calls replace the category
            // instead of appending. For example, "ABC | X" with "Y" becomes "ABC | Y".
            kontrahentLabel.Text = kontrahentLabel.Text.Split('|')[0].Trim() + " | " + kategoria;
        }
    }
}
