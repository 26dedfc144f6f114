namespace Common.Enums
{
    /// <summary>
    /// Status of a client in debt collection.
    /// </summary>
    public enum StatusKlienta
    {
        Dozwolony,
        DozwolonyZBlokada
    }
}
