namespace Common.Enums
{
    /// <summary>
    /// Outcome of adding a VAT register entry to the accounting program.
    /// </summary>
    public enum StatusDodaniarejestruVAT
    {
        None,
        Zapisano,
        Dodano,
        BladDodania
    }
}
