namespace Common.Enums
{
    /// <summary>
    /// Which amount of a VAT line was changed.
    /// </summary>
    public enum ChangeValueType
    {
        Netto,
        Vat,
        Brutto,
        StawkaVat
    }
}
