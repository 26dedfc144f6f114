// Stands in for the OCR library's (MeltalixOCR) VAT lines of an invoice.
namespace MeltalixOCR.DaneFaktury
{
    using System.Linq;

    public class PozycjeFvat
    {
        /// <summary>The lines read; none for an unrecognised invoice.</summary>
        public NrPozycjiClass[] PozycjaNr { get; set; } = new NrPozycjiClass[0];

        public decimal BruttoRazem => PozycjaNr?.Sum(p => p.KwotaNetto + p.KwotaVat) ?? 0;
    }
}
