// Stands in for the OCR library's (MeltalixOCR) JPK_V7 code of an invoice.
namespace MeltalixOCR.DaneFaktury
{
    public class KodJpkVatClass
    {
        public string Text { get; set; } = string.Empty;
    }
}
