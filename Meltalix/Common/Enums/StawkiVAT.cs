namespace Common.Enums
{
    /// <summary>
    /// VAT rate symbols.
    /// </summary>
    public enum StawkiVAT
    {
        Vat_23
    }
}
