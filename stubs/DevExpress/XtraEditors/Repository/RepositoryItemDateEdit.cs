// Stand-in for the DevExpress WinForms suite: the settings of a date editor (its calendar's time
// settings, calendar view); the date format comes from the mask ("dd-MM-yyyy").
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemButtonEdit CalendarTimeProperties { get; } = new RepositoryItemButtonEdit();
        public VistaCalendarViewStyle VistaCalendarViewStyle { get; set; }

        internal string DateFormat => MaskFormat ?? (string.IsNullOrEmpty(DisplayFormat.FormatString) ? null : DisplayFormat.FormatString);
    }
}
