using Common.UI.Dialogs;
using Meltalix.Data.ProgramFkItems;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.Scan.View.Dialogs
{
    /// <summary>
    /// Picks one of the contractor's open settlements, by its document number.
    /// </summary>
    public class RozrachunkiListDialog : BaseOkCancelDialog
    {
        private readonly ListBox rozrachunkiList = new ListBox { Dock = DockStyle.Fill, DisplayMember = "NumerFaktury" };

        /// <summary>
        /// The chosen settlement, or null.
        /// </summary>
        public PreliminarzItem Rozrachunek => rozrachunkiList.SelectedItem as PreliminarzItem;

        public RozrachunkiListDialog(List<PreliminarzItem> rozrachunki)
        {
            Text = "Rozrachunki";
            rozrachunkiList.DataSource = rozrachunki;
            mainPanel.Controls.Add(rozrachunkiList);
        }

        protected override void OnOkClick()
        {
            if (Rozrachunek != null)
                DialogResult = DialogResult.OK;
        }
    }
}
