// Stands in for the OCR library's (MeltalixOCR) vehicle registration number field.
namespace MeltalixOCR.DaneFaktury
{
    public class NumerRejestracyjnyClass
    {
        public string Text { get; set; } = string.Empty;
    }
}
