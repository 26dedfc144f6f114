namespace Common.Enums
{
    /// <summary>
    /// Import state of an online invoice: new and not yet imported are one state (0), booked and
    /// imported another (1), as the module's filter tags and the service's status "1" have them.
    /// </summary>
    public enum FakturyOnlineFlag
    {
        NOWY = 0,
        NO_IMPORT = 0,
        IMPORTED = 1,
        ZATWIERDZONY = 2,
        ZAKSIEGOWANY = 1
    }
}
