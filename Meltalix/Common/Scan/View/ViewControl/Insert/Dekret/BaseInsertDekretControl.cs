using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;

namespace Common.Scan.View.ViewControl.Insert.Dekret
{
    /// <summary>
    /// The base of InsERT GT's posting controls that post the entry with its decree: a "Dekret" tab
    /// with the posting check, the decree type and the grid of account lines (KontoItem).
    /// </summary>
    public class BaseInsertDekretControl : BaseInsertControl
    {
        protected LayoutControl layoutControl7;
        protected ComboBoxEdit typDekretuComboBoxEdit1;
        protected CheckEdit dekretCheckEdit;
        protected BindingSource kontoItemBindingSource;
        protected DevExpress.XtraGrid.GridControl kontaGrid;
        protected DevExpress.XtraGrid.Views.Grid.GridView kontaView;

        /// <summary>
        /// The exchange rate of the document's currency; 0: none.
        /// </summary>
        protected decimal kurs;

        /// <summary>
        /// Whether the program is to check that the decree balances.
        /// </summary>
        protected bool KontrolaBilansowania { get; } = true;

        public BaseInsertDekretControl(FkViewParams p) : base(p)
        {
            layoutControl7 = new LayoutControl();
            typDekretuComboBoxEdit1 = new ComboBoxEdit();
            dekretCheckEdit = new CheckEdit();
            kontoItemBindingSource = new BindingSource { DataSource = typeof(Fk.Insert.Classes.KontoItem) };
            kontaGrid = new DevExpress.XtraGrid.GridControl();
            kontaView = new DevExpress.XtraGrid.Views.Grid.GridView();
            dekretCheckEdit.Properties.Caption = "Dekretuj";
            foreach (var c in new[] { ("Konto", "Konto"), ("KwotaPln", "Kwota PLN"), ("KwotaWaluta", "Kwota waluta"), ("Opis", "Opis") })
                kontaView.Columns.Add(new GridColumn { FieldName = c.Item1, Caption = c.Item2, Visible = true });
            kontaGrid.MainView = kontaView;
            kontaView.GridControl = kontaGrid;
            kontaGrid.DataSource = kontoItemBindingSource;
            var root = new LayoutControlGroup { GroupBordersVisible = false, Size = new Size(700, 260) };
            root.Items.Add(new LayoutControlItem { Control = kontaGrid, TextVisible = false, Location = new Point(0, 0), Size = new Size(700, 215) });
            root.Items.Add(new LayoutControlItem { Control = dekretCheckEdit, TextVisible = false, Location = new Point(0, 220), Size = new Size(200, 30) });
            root.Items.Add(new LayoutControlItem { Control = typDekretuComboBoxEdit1, Text = "Typ dekretu:", Location = new Point(200, 220), Size = new Size(300, 30) });
            layoutControl7.Controls.AddRange(new Control[] { kontaGrid, dekretCheckEdit, typDekretuComboBoxEdit1 });
            layoutControl7.Dock = DockStyle.Fill;
            layoutControl7.Root = root;
            var page = new DevExpress.XtraTab.XtraTabPage { Text = "Dekret" };
            page.Controls.Add(layoutControl7);
            xtraTabControl2.TabPages.Add(page);
        }

        /// <summary>
        /// Offers the symbols of the decree types of the register kind typEwidencji.
        /// </summary>
        protected void GetTypDekretu(int typEwidencji)
        {
            typDekretuComboBoxEdit1.Properties.Items.Clear();
            foreach (var t in Insert.TypyDekretow.Where(t => t.TypEwidencji.GetValueOrDefault() == typEwidencji))
                typDekretuComboBoxEdit1.Properties.Items.Add(t.Symbol);
        }
    }
}
