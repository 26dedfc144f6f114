// Stands in for the OCR library's (MeltalixOCR) VAT lines of an invoice.
namespace MeltalixOCR.DaneFaktury
{
    using System.Linq;

    public class PozycjeFvat
    {
        public NrPozycjiClass[] PozycjaNr { get; set; }

        public decimal BruttoRazem => PozycjaNr?.Sum(p => p.KwotaNetto + p.KwotaVat) ?? 0;
    }
}
