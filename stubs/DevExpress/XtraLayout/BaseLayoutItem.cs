// Stand-in for the DevExpress WinForms suite: layout items: BaseLayoutItem (name, text, place in its
// group, visibility), LayoutControlItem (a control with its caption), EmptySpaceItem and SimpleSeparator
// (items without a control), and LayoutControlGroup (a group of items). The LayoutControl places them.
namespace DevExpress.XtraLayout
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraLayout.Utils;

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        LayoutVisibility visibility;

        public string Name { get; set; }
        public string Text { get; set; }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Utils.Padding Padding { get; set; } = new Utils.Padding(2, 2, 2, 2);
        public bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        public bool AllowHotTrack { get; set; }

        public LayoutVisibility Visibility
        {
            get => visibility;
            set { visibility = value; Owner?.PerformLayout(); }
        }

        /// <summary>The layout control placing this item.</summary>
        internal LayoutControl Owner { get; set; }

        /// <summary>Takes the item out of the layout (to the customization list): it is no longer shown.</summary>
        public void HideToCustomization() => Visibility = LayoutVisibility.Never;

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public VertAlignment ContentVertAlignment { get; set; }
        public ContentAlignment ControlAlignment { get; set; }
        public bool TrimClientAreaToControl { get; set; } = true;

        /// <summary>The caption label the layout control shows for this item.</summary>
        internal Label Label { get; set; }
    }

    public class EmptySpaceItem : LayoutControlItem
    {
    }

    public class SimpleSeparator : LayoutControlItem
    {
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutControlGroup()
        {
            Items.Changed += (s, e) => Owner?.PerformLayout();
        }

        public ItemCollection<BaseLayoutItem> Items { get; } = new ItemCollection<BaseLayoutItem>();
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
    }
}
