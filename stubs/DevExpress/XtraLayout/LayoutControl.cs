// Stand-in for the DevExpress WinForms suite: LayoutControl, a WinForms Panel that places the controls
// of its Root group's items at their item's place (widths scaled to its own width), each with a
// caption label, and hides the controls of hidden items.
namespace DevExpress.XtraLayout
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraLayout.Utils;

    public class LayoutControl : Panel, ISupportInitialize
    {
        LayoutControlGroup root;
        bool placing;

        public LayoutControlGroup Root
        {
            get => root;
            set { root = value; PerformLayout(); }
        }

        public OptionsCustomizationFormSettings OptionsCustomizationForm { get; } = new OptionsCustomizationFormSettings();
        public OptionsFocusSettings OptionsFocus { get; } = new OptionsFocusSettings();

        public void BeginInit() { }
        public void EndInit() => PerformLayout();

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (root == null || placing) return;
            placing = true;
            try
            {
                // Widths scale to the control's width but heights never scale, unlike DevExpress,
                // which also fits the layout to the control's height.
                float scale = root.Size.Width > 0 && ClientSize.Width > 0 && !AutoScroll ? (float)ClientSize.Width / root.Size.Width : 1f;
                Place(root, Point.Empty, scale, root.Visibility != LayoutVisibility.Never, root);
            }
            finally { placing = false; }
        }

        /// <summary>Places a group's items; item locations are relative to the group's area inside its padding.</summary>
        void Place(LayoutControlGroup group, Point origin, float scale, bool visible, LayoutControlGroup parent)
        {
            group.Owner = this;
            int captionHeight = group.GroupBordersVisible && group.TextVisible && group != root ? 22 : 0;
            var inner = new Point(origin.X + group.Padding.Left, origin.Y + group.Padding.Top + captionHeight);
            foreach (var item in group.Items)
            {
                item.Owner = this;
                bool shown = visible && item.Visibility != LayoutVisibility.Never;
                var location = new Point(inner.X + (int)(item.Location.X * scale), inner.Y + item.Location.Y);
                var size = new Size((int)(item.Size.Width * scale), item.Size.Height);
                if (item is LayoutControlGroup sub) Place(sub, location, scale, shown, group);
                else if (item is LayoutControlItem ci) PlaceItem(ci, new Rectangle(location, size), shown, group);
            }
        }

        void PlaceItem(LayoutControlItem item, Rectangle bounds, bool shown, LayoutControlGroup group)
        {
            bounds = new Rectangle(bounds.X + item.Padding.Left, bounds.Y + item.Padding.Top,
                Math.Max(0, bounds.Width - item.Padding.Left - item.Padding.Right), Math.Max(0, bounds.Height - item.Padding.Top - item.Padding.Bottom));
            bool hasText = item.Control != null && item.TextVisible && !string.IsNullOrEmpty(item.Text);
            int textWidth = hasText ? (item.TextSize.Width > 0 ? item.TextSize.Width : TextRenderer.MeasureText(item.Text, Font).Width) + item.TextToControlDistance : 0;
            if (hasText)
            {
                if (item.Label == null)
                {
                    item.Label = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
                    Controls.Add(item.Label);
                }
                item.Label.Text = item.Text;
                if (group.AppearanceItemCaption.Font != null) item.Label.Font = group.AppearanceItemCaption.Font;
                item.Label.Bounds = new Rectangle(bounds.X, bounds.Y, textWidth - item.TextToControlDistance, bounds.Height);
                item.Label.Visible = shown;
            }
            else if (item.Label != null) item.Label.Visible = false;
            if (item.Control == null) return;
            if (item.Control.Parent != this) Controls.Add(item.Control);
            var height = item.Control is TextBoxBase box && !box.Multiline ? Math.Min(bounds.Height, item.Control.Height) : bounds.Height;
            item.Control.Bounds = new Rectangle(bounds.X + textWidth, bounds.Y + (bounds.Height - height) / 2, Math.Max(0, bounds.Width - textWidth), height);
            item.Control.Visible = shown;
        }
    }

    public class OptionsCustomizationFormSettings
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public class OptionsFocusSettings
    {
        public bool EnableAutoTabOrder { get; set; } = true;
    }
}
