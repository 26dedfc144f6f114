// Stands in for the OCR library's (MeltalixOCR) date field: the date as read (text) and as a
// date when the text is one.
namespace MeltalixOCR.DaneFaktury
{
    using System;
    using System.Globalization;
    using System.Xml.Serialization;

    public class DataClass
    {
        public string Data { get; set; } = string.Empty;

        [XmlIgnore]
        public DateTime? DataVal
        {
            get
            {
                if (DateTime.TryParseExact(Data, new[] { "dd-MM-yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)
                    || DateTime.TryParse(Data, out d))
                    return d;
                return null;
            }
        }
    }
}
