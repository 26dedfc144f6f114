// Stands in for the OCR library's (MeltalixOCR) named value kept with an invoice.
namespace MeltalixOCR.DaneFaktury
{
    public class ValuesItems
    {
        public string Name { get; set; } = string.Empty;
        public object Item { get; set; }
    }
}
