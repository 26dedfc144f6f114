namespace Common.Enums
{
    /// <summary>
    /// Which month's documents the automatic invoice counts for a client.
    /// </summary>
    public enum FaktobotZliczajFakturyZ
    {
        Poprzedni_miesiac,
        Biezacy_miesiac
    }
}
