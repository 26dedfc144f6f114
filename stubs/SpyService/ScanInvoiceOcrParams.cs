// Stand-in for the OCR Windows service's client library (SpyService.Wrapper): what an OCR run on
// demand is for. Built into the program, as it takes the program's types.
namespace SpyService.Wrapper.Property
{
    using Meltalix.DB.Model;

    public class ScanInvoiceOcrParams
    {
        public Kontrahenci Klient { get; set; }
    }
}
