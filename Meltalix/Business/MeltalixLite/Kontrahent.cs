namespace Meltalix.Business.MeltalixLite
{
    /// <summary>
    /// The contractor of an invoice sent in through the web.
    /// </summary>
    public class Kontrahent
    {
        /// <summary>
        /// Every field starts as an empty string rather than null, so an unset field reads as empty
        /// text.
        /// </summary>
        public string NIP { get; set; } = string.Empty;
        public string Nazwa { get; set; } = string.Empty;
        public string Ulica { get; set; } = string.Empty;
        public string NrDomu { get; set; } = string.Empty;
        public string NrLokalu { get; set; } = string.Empty;
        public string KodPocztowy { get; set; } = string.Empty;
        public string Miejscowosc { get; set; } = string.Empty;
        public string Poczta { get; set; } = string.Empty;
        public string Gmina { get; set; } = string.Empty;
        public string Powiat { get; set; } = string.Empty;
    }
}
