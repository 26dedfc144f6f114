// Stand-in for the DevExpress WinForms suite: DevExpress.XtraBars.Docking2010 button style and the
// arguments of a panel button's click (the clicked button).
namespace DevExpress.XtraBars.Docking2010
{
    using System;
    using DevExpress.XtraEditors.ButtonPanel;

    public enum ButtonStyle { PushButton }

    public class BaseButtonEventArgs : EventArgs
    {
        public BaseButtonEventArgs(IBaseButton button) { Button = button; }
        public IBaseButton Button { get; }
    }

    public delegate void BaseButtonEventHandler(object sender, BaseButtonEventArgs e);
}
