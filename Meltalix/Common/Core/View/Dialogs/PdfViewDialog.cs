using DevExpress.XtraEditors;
using PdfSharp.Pdf.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace Common.Core.View.Dialogs
{
    /// <summary>
    /// Shows a PDF file: its name and page count, and opens it in the system's PDF viewer.
    /// </summary>
    public class PdfViewDialog : XtraForm
    {
        public PdfViewDialog(string file)
        {
            Text = "Podgląd dokumentu";
            ClientSize = new System.Drawing.Size(420, 120);
            StartPosition = FormStartPosition.CenterParent;
            int strony;
            using (var doc = PdfReader.Open(file, PdfDocumentOpenMode.ReadOnly))
                strony = doc.PageCount;
            var open = new Button { Text = "Otwórz", Dock = DockStyle.Bottom };
            open.Click += (s, e) => Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
            Controls.Add(new Label { Text = $"{file}\nStron: {strony}", Dock = DockStyle.Fill });
            Controls.Add(open);
        }
    }
}
