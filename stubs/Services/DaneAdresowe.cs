// Stand-in for the company-register (GUS BIR) client library: address and contacts of a
// registered entity.
namespace BIRService.Models
{
    public class DaneAdresowe
    {
        public string Ulica { get; set; } = string.Empty;
        public string NrDomu { get; set; } = string.Empty;
        public string NrLokalu { get; set; } = string.Empty;
        public string KodPocztowyKreska { get; set; } = string.Empty;
        public string Poczta { get; set; } = string.Empty;
        public string Telefon { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string StronaWWW { get; set; } = string.Empty;
    }
}
