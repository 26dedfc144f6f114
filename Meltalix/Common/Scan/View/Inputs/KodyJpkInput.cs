using DevExpress.XtraEditors;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Common.Scan.View.Inputs
{
    /// <summary>
    /// Marks the JPK_V7 codes (GTU, procedures) of the document from the program's list.
    /// </summary>
    public class KodyJpkInput : XtraUserControl
    {
        /// <summary>
        /// One click toggles a code's mark.
        /// </summary>
        private readonly CheckedListBox kodyEdit = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, MultiColumn = true, ColumnWidth = 110, DisplayMember = "Kod" };

        public ContextApp Context { get; set; }

        public bool ReadOnly
        {
            get { return !kodyEdit.Enabled; }
            // Read-only disables the whole list.
            set { kodyEdit.Enabled = !value; }
        }

        public List<KodJPKVatItem> SelectedKodyJpk => kodyEdit.CheckedItems.Cast<KodJPKVatItem>().ToList();

        public KodyJpkInput()
        {
            Controls.Add(kodyEdit);
        }

        public void Init(IProgramFKClass program)
        {
        }

        public void SetKodyJpkSource(List<KodJPKVatItem> kody)
        {
            // Replacing the items clears every mark.
            kodyEdit.Items.Clear();
            kodyEdit.Items.AddRange(kody.Cast<object>().ToArray());
        }

        /// <summary>
        /// Matched by code, so different instances of the same code are marked.
        /// </summary>
        public void SelectItem(List<KodJPKVatItem> kody)
        {
            SelectItemsByKod(kody.Select(k => k.Kod).ToList());
        }

        /// <summary>
        /// Only adds marks: codes already marked stay marked, and codes not on the list are
        /// ignored.
        /// </summary>
        public void SelectItemsByKod(List<string> kody)
        {
            for (int i = 0; i < kodyEdit.Items.Count; i++)
                if (kody.Contains(((KodJPKVatItem)kodyEdit.Items[i]).Kod))
                    kodyEdit.SetItemChecked(i, true);
        }
    }
}
