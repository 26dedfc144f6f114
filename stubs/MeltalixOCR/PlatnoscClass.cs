// Stands in for the OCR library's (MeltalixOCR) payment method field.
namespace MeltalixOCR.DaneFaktury
{
    public class PlatnoscClass
    {
        public string Platnosc { get; set; } = string.Empty;
        public bool FlagaPlatnosc { get; set; }
    }
}
