// Stand-in for the DevExpress WinForms suite: PanelControl (a WinForms Panel) and GroupControl (a panel
// with a caption bar showing its text, caption image and custom header buttons raising CustomButtonClick).
namespace DevExpress.XtraEditors
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraBars.Docking2010;
    using DevExpress.XtraEditors.ButtonPanel;

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class GroupControl : PanelControl
    {
        readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 26 };
        readonly Label caption = new Label { Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft };
        readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };

        public GroupControl()
        {
            header.Controls.Add(buttons);
            header.Controls.Add(caption);
            Controls.Add(header);
            CustomHeaderButtons.Changed += (s, e) => ShowHeader();
        }

        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public CaptionImageOptionsSettings CaptionImageOptions { get; } = new CaptionImageOptionsSettings();
        public ItemCollection<IBaseButton> CustomHeaderButtons { get; } = new ItemCollection<IBaseButton>();
        /// <summary>
        /// This value is only kept. The buttons always sit after the caption, unlike DevExpress,
        /// where it sets where in the header they appear.
        /// </summary>
        public GroupElementLocation CustomHeaderButtonsLocation { get; set; }

        public event BaseButtonEventHandler CustomButtonClick;

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The caption bar is docked first, so content docked Fill stays below it.
            if (e.Control != header) header.SendToBack();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            caption.Text = Text;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ShowHeader();
        }

        void ShowHeader()
        {
            caption.Text = Text;
            if (AppearanceCaption.Font != null) caption.Font = AppearanceCaption.Font;
            caption.Image = CaptionImageOptions.Image;
            if (caption.Image != null) caption.Padding = new Padding(caption.Image.Width + 2, 0, 0, 0);
            buttons.Controls.Clear();
            foreach (var b in CustomHeaderButtons)
            {
                var button = b;
                if (b is BaseButton bb) { bb.Changed -= ButtonChanged; bb.Changed += ButtonChanged; }
                var p = b.Properties;
                if (!p.Visible) continue;
                var wf = new Button { Text = p.Caption, Image = p.Image, Enabled = p.Enabled, AutoSize = true, TextImageRelation = TextImageRelation.ImageBeforeText };
                wf.Click += (s, e) => CustomButtonClick?.Invoke(this, new BaseButtonEventArgs(button));
                buttons.Controls.Add(wf);
            }
        }

        void ButtonChanged(object sender, EventArgs e) => ShowHeader();
    }

    public class CaptionImageOptionsSettings
    {
        public Image Image { get; set; }
    }
}
