namespace Common.Enums
{
    /// <summary>
    /// Company section a declaration belongs to.
    /// </summary>
    public enum TypDeklaracjiDzialFirmy
    {
        Rejestr_VAT7,
        Rejestr_PIT4
    }
}
