// Stand-in for the DevExpress WinForms suite: header/panel buttons (DevExpress.XtraEditors.ButtonPanel,
// DevExpress.XtraEditors.ButtonsPanelControl): IBaseButton, BaseButton with its properties, the group
// header button GroupBoxButton and its image options. The stand-in panels show them as WinForms buttons.
namespace DevExpress.XtraEditors.ButtonPanel
{
    using System.Drawing;

    public enum ImageLocation { Default, BeforeText }

    public interface IBaseButton
    {
        IButtonProperties Properties { get; }
    }

    public interface IButtonProperties
    {
        string Caption { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        Image Image { get; set; }
        object Tag { get; set; }
    }

    /// <summary>A panel button: its settings are its own properties, and it tells its panel when they change.</summary>
    public class BaseButton : IBaseButton, IButtonProperties
    {
        string caption;
        bool enabled = true;
        bool visible = true;
        Image image;

        public BaseButton(string caption) { this.caption = caption; }

        public IButtonProperties Properties => this;
        public string Caption { get => caption; set { caption = value; OnChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public bool Visible { get => visible; set { visible = value; OnChanged(); } }
        public Image Image { get => image; set { image = value; OnChanged(); } }
        public object Tag { get; set; }

        internal event System.EventHandler Changed;
        void OnChanged() => Changed?.Invoke(this, System.EventArgs.Empty);
    }
}

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    using System.Drawing;
    using DevExpress.Utils;
    using DevExpress.XtraBars.Docking2010;
    using DevExpress.XtraEditors.ButtonPanel;

    public class ButtonImageOptions
    {
        public Image Image { get; set; }
        public ImageLocation Location { get; set; }
    }

    public class GroupBoxButton : BaseButton
    {
        public GroupBoxButton(string caption, bool useCaption, ButtonImageOptions imageOptions, ButtonStyle style, string toolTip,
            int width, bool enabled, SuperToolTip superTip, bool visible, bool isChecked, bool useImage, object tag, int groupIndex)
            : base(useCaption ? caption : null)
        {
            Enabled = enabled;
            Visible = visible;
            Image = useImage ? imageOptions?.Image : null;
            Tag = tag;
        }
    }
}
