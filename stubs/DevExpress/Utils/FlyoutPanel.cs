// Stand-in for the DevExpress WinForms suite: DevExpress.Utils.FlyoutPanel (a panel that pops up over
// its owner with a row of buttons raising ButtonClick; like the suite's hiding animation, HidePopup
// closes it once the current event is over) and FlyoutPanelControl (its content area).
namespace DevExpress.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.ButtonPanel;

    public class FlyoutPanel : Panel
    {
        readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };

        public FlyoutPanel()
        {
            Visible = false;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(buttonPanel);
        }

        /// <summary>The buttons shown in the panel's button row.</summary>
        public List<BaseButton> Buttons { get; } = new List<BaseButton>();

        public bool IsPopupOpen => Visible;

        public event FlyoutPanelButtonClickEventHandler ButtonClick;

        public void ShowPopup()
        {
            buttonPanel.Controls.Clear();
            foreach (var b in Buttons)
            {
                var button = b;
                var wf = new Button { Text = b.Caption, Image = b.Image, Enabled = b.Enabled, Visible = b.Visible, AutoSize = true };
                wf.Click += (s, e) => ButtonClick?.Invoke(this, new FlyoutPanelButtonClickEventArgs(button));
                buttonPanel.Controls.Add(wf);
            }
            Visible = true;
            BringToFront();
        }

        public void HidePopup()
        {
            if (IsHandleCreated) BeginInvoke((Action)(() => Visible = false));
            else Visible = false;
        }
    }

    public class FlyoutPanelControl : Panel
    {
    }

    public class FlyoutPanelButtonClickEventArgs : EventArgs
    {
        public FlyoutPanelButtonClickEventArgs(BaseButton button) { Button = button; }
        public BaseButton Button { get; }
    }

    public delegate void FlyoutPanelButtonClickEventHandler(object sender, FlyoutPanelButtonClickEventArgs e);
}
