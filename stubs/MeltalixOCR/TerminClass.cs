// Stands in for the OCR library's (MeltalixOCR) due date field: the date as read (text) and as a
// date when the text is one.
namespace MeltalixOCR.DaneFaktury
{
    using System;
    using System.Xml.Serialization;

    public class TerminClass
    {
        public string Name { get; set; } = string.Empty;

        [XmlIgnore]
        public DateTime? DataVal => DateTime.TryParse(Name, out var d) ? d : (DateTime?)null;
    }
}
