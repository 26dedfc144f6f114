namespace Common.Enums
{
    /// <summary>
    /// What a statistics row counts.
    /// </summary>
    public enum TypStatystyk
    {
        Wprowadzanie
    }
}
