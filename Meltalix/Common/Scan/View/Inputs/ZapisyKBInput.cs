using Common.Enums;
using DevExpress.XtraEditors;
using Meltalix.Data.Interfaces;
using System.Windows.Forms;

namespace Common.Scan.View.Inputs
{
    /// <summary>
    /// Shows the bank account the document is settled from or to: the contractor's account.
    /// </summary>
    public class ZapisyKBInput : XtraUserControl
    {
        private readonly TextBox kontoEdit = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };

        public bool ReadOnly { get; set; }

        public ZapisyKBInput()
        {
            Height = 24;
            Controls.Add(kontoEdit);
        }

        public void Init(IProgramFKClass program)
        {
        }

        public void SetSource(string konto, TypRejestru typ)
        {
            kontoEdit.Text = (typ == TypRejestru.Zakupu ? "Na rachunek: " : "Z rachunku: ") + konto;
        }
    }
}
