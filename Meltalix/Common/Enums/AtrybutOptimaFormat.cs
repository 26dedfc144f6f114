namespace Common.Enums
{
    /// <summary>
    /// Display format of an accounting-program attribute.
    /// </summary>
    public enum AtrybutOptimaFormat
    {
    }
}
