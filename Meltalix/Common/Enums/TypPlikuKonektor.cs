namespace Common.Enums
{
    /// <summary>
    /// Kind of file imported by the connector.
    /// </summary>
    public enum TypPlikuKonektor
    {
    }
}
