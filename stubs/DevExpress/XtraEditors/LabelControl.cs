// Stand-in for the DevExpress WinForms suite: LabelControl, a WinForms Label taking its appearance
// (font, colours, horizontal alignment).
namespace DevExpress.XtraEditors
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Appearance.ApplyTo(this);
            if (Appearance.Options.UseTextOptions && Appearance.TextOptions.HAlignment != HorzAlignment.Default)
                TextAlign = Appearance.TextOptions.HAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleRight;
        }
    }
}
