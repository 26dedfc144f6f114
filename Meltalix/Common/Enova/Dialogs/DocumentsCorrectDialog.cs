using Common.Enums;
using Common.UI.Dialogs;
using Fk.Enova;
using Fk.Enova.Classes;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Common.Enova.Dialogs
{
    /// <summary>
    /// Picks the document a correction corrects: enova's documents of the register's kind issued
    /// up to the date, by their numbers.
    /// </summary>
    public class DocumentsCorrectDialog : BaseOkCancelDialog
    {
        private readonly ListBox documentsList = new ListBox { Dock = DockStyle.Fill, DisplayMember = "NumerDokumentu" };

        /// <summary>
        /// The chosen document, or null.
        /// </summary>
        public RejestrVatEnovaItem Document => documentsList.SelectedItem as RejestrVatEnovaItem;

        public DocumentsCorrectDialog(DateTime data, EnovaClass enova, TypRejestru typ)
        {
            Text = "Dokument korygowany";
            documentsList.DataSource = enova.Baza.Dokumenty
                .Where(d => d.Definicja.Zakup == (typ == TypRejestru.Zakupu) && d.DataWystawienia <= data)
                .Select(d => enova.GetRVatByID(d.ID.ToString())).ToList();
            mainPanel.Controls.Add(documentsList);
        }

        protected override void OnOkClick()
        {
            if (Document != null)
                DialogResult = DialogResult.OK;
        }
    }
}
