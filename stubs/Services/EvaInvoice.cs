// Stand-in for the EVA API: a checked invoice as EVA gives it back (corrected XML, status, OCR
// and working time in seconds).
namespace Meltalix.Business.ExternalApi
{
    public class EvaInvoice
    {
        public string CorrectXml { get; set; }
        public int Status { get; set; }
        public int OcrTime { get; set; }
        public int WorkingTime { get; set; }
    }
}
