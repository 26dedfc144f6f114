namespace Common.Enums
{
    /// <summary>
    /// The accounting host's kind of transaction a contractor is marked with, as far as the
    /// posting screens test it: 5, domestic with the buyer paying the tax.
    /// </summary>
    public enum ExportPozycjaSlownik
    {
        EKSPORT_PL = 5
    }
}
