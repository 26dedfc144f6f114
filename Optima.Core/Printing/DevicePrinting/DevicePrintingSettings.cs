/*
 * Holds the settings for printing to a device, set once in the constructor and read-only
 * afterwards.
 */
namespace Optima.Printing.DevicePrinting
{
    public class DevicePrintingSettings
    {
        /// <summary>
        /// Values are stored as passed; page range, copy count and names are not checked.
        /// </summary>
        public DevicePrintingSettings(string deviceName, MarginInfo marginInfo, DuplexInfo duplexInfo, PrintRangeInfo printRangeInfo, int fromPage, int toPage, int copies, bool collate, string paperSourceName, bool? landscape)
        {
            DeviceName = deviceName;
            MarginInfo = marginInfo;
            DuplexInfo = duplexInfo;
            PrintRangeInfo = printRangeInfo;
            FromPage = fromPage;
            ToPage = toPage;
            Copies = copies;
            Collate = collate;
            PaperSourceName = paperSourceName;
            Landscape = landscape;
        }

        public string DeviceName { get; }
        public MarginInfo MarginInfo { get; }
        public DuplexInfo DuplexInfo { get; }
        public PrintRangeInfo PrintRangeInfo { get; }
        public int FromPage { get; }
        public int ToPage { get; }
        public int Copies { get; }
        public bool Collate { get; }
        public string PaperSourceName { get; }
        /// <summary>
        /// Nullable, so null is a third state separate from true and false.
        /// </summary>
        public bool? Landscape { get; }
    }
}
