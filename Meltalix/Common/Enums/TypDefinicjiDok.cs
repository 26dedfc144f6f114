namespace Common.Enums
{
    /// <summary>
    /// Kind of document definitions asked of the accounting program.
    /// </summary>
    public enum TypDefinicjiDok
    {
        Sprzedaz,
        Zakup
    }
}
