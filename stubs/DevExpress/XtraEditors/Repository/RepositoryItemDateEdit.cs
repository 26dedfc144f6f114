// Stand-in for the DevExpress WinForms suite: the settings of a date editor (its calendar's time
// settings, calendar view); the date format comes from the mask ("dd-MM-yyyy"; a one-letter mask
// is the culture's standard pattern of that letter, "y" its year and month).
namespace DevExpress.XtraEditors.Repository
{
    using System.Globalization;

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemButtonEdit CalendarTimeProperties { get; } = new RepositoryItemButtonEdit();
        public VistaCalendarViewStyle VistaCalendarViewStyle { get; set; }

        internal string DateFormat => Pattern(MaskFormat) ?? (string.IsNullOrEmpty(DisplayFormat.FormatString) ? null : DisplayFormat.FormatString);

        static string Pattern(string mask) => mask?.Length == 1 ? CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns(mask[0])[0] : mask;
    }
}
