namespace Common.Enums
{
    /// <summary>
    /// Whether a document's cash and bank settlement has been worked on.
    /// </summary>
    public enum StatusRozliczeniaKB
    {
        NIEOPRACOWANY
    }
}
