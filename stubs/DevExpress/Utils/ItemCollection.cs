// Stand-in for the DevExpress WinForms suite: the item collections of its controls (buttons, columns,
// combo items, layout items...): a list with AddRange that tells its owner when it changes.
namespace DevExpress.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class ItemCollection<T> : Collection<T>
    {
        internal event EventHandler Changed;

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items) Items.Add(item);
            OnChanged();
        }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }

        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }
}
