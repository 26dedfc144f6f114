namespace Common.Enums
{
    /// <summary>
    /// Kind of tax declaration read from the accounting program.
    /// </summary>
    public enum TypDeklaracji
    {
        VAT7,
        VAT9M,
        CIT8,
        CIT8B,
        PIT5
    }
}
