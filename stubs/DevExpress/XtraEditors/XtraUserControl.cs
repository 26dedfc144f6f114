// Stand-in for the DevExpress WinForms suite: XtraUserControl (a WinForms UserControl with an appearance) and XtraForm (a
// WinForms Form with an appearance and icon options it shows).
namespace DevExpress.XtraEditors
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;

    public class XtraUserControl : UserControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        protected override void OnLoad(EventArgs e)
        {
            // The appearance font is copied only once, at load, so later changes go unseen in this
            // stub, unlike DevExpress, which applies them when made.
            if (Appearance.Options.UseFont && Appearance.Font != null) Font = Appearance.Font;
            base.OnLoad(e);
        }
    }

    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormIconOptions IconOptions { get; } = new FormIconOptions();

        protected override void OnLoad(EventArgs e)
        {
            if (Appearance.Options.UseFont && Appearance.Font != null) Font = Appearance.Font;
            if (IconOptions.Icon != null) Icon = IconOptions.Icon;
            else if (IconOptions.Image is Bitmap bitmap) Icon = Icon.FromHandle(bitmap.GetHicon());
            ShowIcon = IconOptions.ShowIcon;
            base.OnLoad(e);
        }
    }

    public class FormIconOptions
    {
        public Icon Icon { get; set; }
        public Image Image { get; set; }
        public bool ShowIcon { get; set; } = true;
    }
}
