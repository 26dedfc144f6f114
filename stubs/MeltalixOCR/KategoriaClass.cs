// Stands in for the OCR library's (MeltalixOCR) category of an invoice: its code and name and, once
// chosen, its id in the accounting program.
namespace MeltalixOCR.DaneFaktury
{
    public class KategoriaClass
    {
        public string Kod { get; set; } = string.Empty;
        public string Nazwa { get; set; } = string.Empty;
        public string IdFk { get; set; } = string.Empty;
        public bool IsNew { get; set; }
    }
}
