namespace Meltalix.Business.MeltalixLite
{
    /// <summary>
    /// A VAT line of an invoice sent in through the web; the rate as its name ("23%", "zw", ...).
    /// </summary>
    public class Pozycja
    {
        public string StawkaVat { get; set; } = string.Empty;
        public decimal KwotaNetto { get; set; }
        public decimal KwotaVat { get; set; }
        public decimal KwotaBrutto { get; set; }
    }
}
