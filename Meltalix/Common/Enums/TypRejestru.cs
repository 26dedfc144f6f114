namespace Common.Enums
{
    /// <summary>
    /// Kind of VAT register.
    /// </summary>
    public enum TypRejestru
    {
        Zakupu,
        Sprzedaz,
        Sprzedaz2
    }
}
