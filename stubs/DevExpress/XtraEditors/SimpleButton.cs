// Stand-in for the DevExpress WinForms suite: SimpleButton (a WinForms Button with appearance and image
// options) and DropDownButton (a button that opens its drop-down menu).
namespace DevExpress.XtraEditors
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraBars;

    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ButtonImageOptionsSettings ImageOptions { get; } = new ButtonImageOptionsSettings();
        public object StyleController { get; set; }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Appearance.ApplyTo(this);
            if (ImageOptions.Image != null)
            {
                Image = ImageOptions.Image;
                ImageAlign = ContentAlignment.MiddleLeft;
                TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }
    }

    public class ButtonImageOptionsSettings
    {
        public Image Image { get; set; }
    }

    public class DropDownButton : SimpleButton
    {
        /// <summary>The menu shown under the button when it is clicked.</summary>
        public PopupMenu DropDownControl { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            DropDownControl?.ShowPopup(this, new Point(0, Height));
        }
    }
}
