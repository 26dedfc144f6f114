// Stand-in for the DevExpress WinForms suite: editor option enums of DevExpress.XtraEditors.
namespace DevExpress.XtraEditors
{
    public enum PopupFilterMode { Default, Contains }

    public enum VistaCalendarViewStyle { Default, YearView }

    public enum WaitAnimationOptions { Default, Panel }
}
