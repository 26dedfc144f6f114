namespace Common.Enums
{
    /// <summary>
    /// Kind of printout template asked of the accounting program.
    /// </summary>
    public enum WydrukTyp
    {
        Faktura,
        NotaOdsetkowa
    }
}
