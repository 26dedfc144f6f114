// Stand-in for the DevExpress WinForms suite: the settings of a combo box editor (its items, sorted).
namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.Utils;

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        bool sorted;

        public RepositoryItemComboBox()
        {
            Items.Changed += (s, e) => OnChanged();
        }

        public ItemCollection<object> Items { get; } = new ItemCollection<object>();

        public bool Sorted { get => sorted; set { sorted = value; OnChanged(); } }
    }
}
