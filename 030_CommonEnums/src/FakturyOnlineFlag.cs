namespace Common.Enums
{
    /// <summary>
    /// Import state of an online invoice.
    /// </summary>
    public enum FakturyOnlineFlag
    {
        NOWY,
        NO_IMPORT,
        IMPORTED,
        ZATWIERDZONY,
        ZAKSIEGOWANY
    }
}
