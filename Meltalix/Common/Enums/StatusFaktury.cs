namespace Common.Enums
{
    /// <summary>
    /// Status of a document in debt collection.
    /// </summary>
    public enum StatusFaktury
    {
        Otwarty
    }
}
