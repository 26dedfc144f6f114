namespace Common.Enums
{
    /// <summary>
    /// VAT rate as read from a scanned document.
    /// </summary>
    public enum StawkaVatMob
    {
        bezVat,
        NP,
        ZW,
        vat00,
        vat05,
        vat08,
        vat23,
        vat07,
        /// <summary>
        /// Another rate, given as text.
        /// </summary>
        Inna
    }
}
