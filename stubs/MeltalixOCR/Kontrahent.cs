// Stands in for the OCR library's (MeltalixOCR) contractor field: the other party of the invoice
// and, once chosen, its id in the accounting program.
namespace MeltalixOCR.DaneFaktury
{
    public class Kontrahent
    {
        public string NIP { get; set; } = string.Empty;
        public string Nazwa { get; set; } = string.Empty;
        public bool FlagaNip { get; set; }
        public string IdFk { get; set; } = string.Empty;
        public string Kod { get; set; } = string.Empty;
        /// <summary>The contractor is not in the accounting program yet.</summary>
        public bool IsNew { get; set; }
    }
}
