namespace Common.Enums
{
    /// <summary>
    /// Side of the transactions an import takes in.
    /// </summary>
    public enum TypTransakcji
    {
        SPRZEDAZ
    }
}
