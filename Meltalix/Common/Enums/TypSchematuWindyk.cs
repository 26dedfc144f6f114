namespace Common.Enums
{
    /// <summary>
    /// Kind of debt-collection scheme.
    /// </summary>
    public enum TypSchematuWindyk
    {
        Wezwanie,
        Not
    }
}
