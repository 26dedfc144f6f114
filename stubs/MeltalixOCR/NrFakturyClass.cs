// Stands in for the OCR library's (MeltalixOCR) invoice number field.
namespace MeltalixOCR.DaneFaktury
{
    public class NrFakturyClass
    {
        public string NrFaktury { get; set; } = string.Empty;
        public bool FlagaNrFaktury { get; set; }
    }
}
