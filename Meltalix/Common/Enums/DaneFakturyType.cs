namespace Common.Enums
{
    /// <summary>
    /// Kind of a scanned document: a purchase or sale read on this machine, or one taken from the
    /// web scan service.
    /// </summary>
    public enum DaneFakturyType
    {
        Zakupowa,
        Sprzedazowa,
        WWW
    }
}
