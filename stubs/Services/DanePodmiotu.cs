// Stand-in for the company-register (GUS BIR) client library: the data of one registered entity
// as the register answers it.
namespace BIRService.Models
{
    public class DanePodmiotu
    {
        public string Nip { get; set; } = string.Empty;
        public string Regon { get; set; } = string.Empty;
        public string Wojewodztwo { get; set; } = string.Empty;
        public string Powiat { get; set; } = string.Empty;
        public string Gmina { get; set; } = string.Empty;
        public string Miejscowosc { get; set; } = string.Empty;
        public DaneAdresowe Dane { get; set; } = new DaneAdresowe();
    }
}
