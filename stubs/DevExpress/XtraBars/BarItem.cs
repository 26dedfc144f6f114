// Stand-in for the DevExpress WinForms suite: bar items (BarItem, BarButtonItem, BarStaticItem), shown
// by the stand-in bars and ribbon as WinForms ToolStrip items; a click raises ItemClick.
namespace DevExpress.XtraBars
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.Utils;

    public enum BarItemLinkAlignment { Default, Right }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public abstract class BarItem : Component
    {
        string caption;
        bool enabled = true;

        /// <summary>The ToolStrip items that show this item; they follow its caption and state.</summary>
        readonly List<ToolStripItem> shown = new List<ToolStripItem>();

        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public SuperToolTip SuperTip { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();

        public string Caption
        {
            get => caption;
            set { caption = value; Refresh(); }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; Refresh(); }
        }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));

        /// <summary>A new ToolStrip item showing this item; images come from the owner's image list.</summary>
        internal ToolStripItem CreateToolStripItem(ImageList images)
        {
            var item = CreateItem();
            item.Tag = this;
            item.Click += (s, e) => PerformClick();
            // ImageIndex and Alignment are read only when the item is created, so later changes do
            // not reach shown items, unlike DevExpress, which redraws its links.
            if (images != null && ImageIndex >= 0 && ImageIndex < images.Images.Count) item.Image = images.Images[ImageIndex];
            if (Alignment == BarItemLinkAlignment.Right) item.Alignment = ToolStripItemAlignment.Right;
            shown.Add(item);
            Show(item);
            return item;
        }

        protected virtual ToolStripItem CreateItem() => new ToolStripButton { TextImageRelation = TextImageRelation.ImageAboveText };

        void Refresh()
        {
            foreach (var item in shown) Show(item);
        }

        void Show(ToolStripItem item)
        {
            item.Text = caption;
            item.Enabled = enabled;
            item.ToolTipText = SuperTip?.Text;
            if (ItemAppearance.Normal.Options.UseForeColor) item.ForeColor = ItemAppearance.Normal.ForeColor;
        }
    }

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarStaticItem : BarItem
    {
        protected override ToolStripItem CreateItem() => new ToolStripLabel();
    }
}
