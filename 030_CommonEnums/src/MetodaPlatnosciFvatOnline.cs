namespace Common.Enums
{
    /// <summary>
    /// Payment method of an online invoice, as the module's grid shows it.
    /// </summary>
    public enum MetodaPlatnosciFvatOnline
    {
    }
}
